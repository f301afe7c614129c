using System;
using System.Resources;
using Framework.Controls;

namespace TORNEVAN
{
	/// <summary>
	/// The program's messages, the playlist file's names and limits, and the way to the main window
	/// and the project it has open.
	/// </summary>
	public class AppUtil
	{
		public const string ApplicationName = "TORNEVAN";

		/// <summary>
		/// Longest playlist name the device takes.
		/// </summary>
		public const int PlayListNameLen = 16;
		/// <summary>
		/// Playlists are numbered 1 to 999, the numbers offered for a start key.
		/// </summary>
		public const int MaxPlayListSections = 999;
		public const int MaxTunesInOnePlayList = 99;

		/// <summary>
		/// The playlist file has one section a playlist, named by its number ("007"), which is also
		/// what the playlist screen shows as its id. The section holds the name, the volume and for
		/// each tune n its number, volume and blank time.
		/// </summary>
		public const string PlIdFmt = "{0:000}";
		public const string PlNameKey = "Name";
		public const string PlVolumeKey = "Volume";
		public const string PlTuneKeyFmt = "Tune{0}";
		public const string PlTuneVolKeyFmt = "TuneVolume{0}";
		public const string PlTuneBlankKeyFmt = "TuneBlank{0}";

		private static ResourceManager _messages = new ResourceManager(typeof(AppUtil));
		private static Frame _mainForm;

		/// <summary>
		/// Returns the text of the message with the given id from the program's string table.
		/// </summary>
		public static string GetMessage(string id)
		{
			return _messages.GetString(id);
		}

		/// <summary>
		/// True when every character is printable ASCII or half-width katakana, the only characters
		/// the device can show.
		/// </summary>
		public static bool ASCIIHWKatakana(string text)
		{
			foreach (char character in text)
			{
				bool printableAscii = character >= '\u0020' && character <= '\u007E';
				bool halfWidthKatakana = character >= '\uFF61' && character <= '\uFF9F';
				if (!printableAscii && !halfWidthKatakana)
					return false;
			}
			return true;
		}

		public static Frame GetMainForm()
		{
			return _mainForm;
		}

		/// <summary>
		/// The project open in the main window, or null when none is.
		/// </summary>
		public static Project GetActiveProject()
		{
			return _mainForm.ActiveProject;
		}

		/// <summary>
		/// Called by the main window when it is created.
		/// </summary>
		internal static void SetMainForm(Frame mainForm)
		{
			_mainForm = mainForm;
		}
	}
}
