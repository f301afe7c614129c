// Part of a small replacement for the SourceGrid2 grid library, written from this program's callers.
using System;
using System.Windows.Forms;

namespace SourceLibrary.Windows.Forms
{
	/// <summary>
	/// Shows an exception to the user.
	/// </summary>
	public static class ErrorDialog
	{
		/// <summary>
		/// Shows the exception's message in an error message box.
		/// </summary>
		public static void Show(IWin32Window owner, Exception exception, string caption)
		{
			string message = exception == null ? string.Empty : exception.Message;
			MessageBox.Show(owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}

namespace SourceLibrary.ComponentModel.Validator
{
	/// <summary>
	/// Placeholder so that the namespace exists.
	/// </summary>
	internal static class ValidatorNamespace
	{
	}
}

namespace SourceLibrary.Model
{
	/// <summary>
	/// Placeholder so that the namespace exists.
	/// </summary>
	internal static class ModelNamespace
	{
	}
}
