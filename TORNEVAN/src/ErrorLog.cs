using System;
using System.IO;
using System.Windows.Forms;
using TORNEVAN;

namespace ErrorLogger
{
	/// <summary>
	/// Where in the program an error was met: the settings screen (FL), file handling (FILE) or any
	/// other place (Exception).
	/// </summary>
	public enum LogType
	{
		FL,
		FILE,
		Exception
	}

	/// <summary>
	/// Writes errors to the log file beside the program and shows them to the user.
	/// </summary>
	public class ErrorLog
	{
		private const string _logFileName = "TORNEVAN.log";

		/// <summary>
		/// Appends a dated line with the type and the exception, stack trace included, to the log.
		/// </summary>
		public static void Write(LogType type, Exception ex)
		{
			Write(type, ex.ToString());
		}

		/// <summary>
		/// Appends a dated line with the type and the message to the log.
		/// </summary>
		public static void Write(LogType type, string message)
		{
			string logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _logFileName);
			File.AppendAllText(logPath, String.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}{3}", DateTime.Now, type, message, Environment.NewLine));
		}

		/// <summary>
		/// Shows the exception's message in an error box.
		/// </summary>
		public static void Show(LogType type, Exception ex)
		{
			MessageBox.Show(ex.Message, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
