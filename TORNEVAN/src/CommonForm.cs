using System;
using System.Windows.Forms;

namespace TORNEVAN
{
	/// <summary>
	/// Base of the screens shown inside the main window. The main window's menus and toolbar run a
	/// screen's work through the public calls here, which hand on to the protected hooks that each
	/// screen overrides.
	/// </summary>
	public class CommonForm : Form
	{
		private bool _dirtyForm = false;
		private bool _closeAccepted = false;

		/// <summary>
		/// True while the screen holds changes that are not saved.
		/// </summary>
		protected bool DirtyForm
		{
			get { return _dirtyForm; }
			set { _dirtyForm = value; }
		}

		protected virtual bool OnSave()
		{
			return true;
		}

		protected virtual void OnClose()
		{
			Close();
		}

		protected virtual bool OnIsDirty()
		{
			return DirtyForm;
		}

		protected virtual void OnCut()
		{
		}

		protected virtual void OnCopy()
		{
		}

		protected virtual void OnPaste()
		{
		}

		protected virtual void OnModify()
		{
		}

		public bool Save()
		{
			return OnSave();
		}

		public bool IsDirty()
		{
			return OnIsDirty();
		}

		public void Cut()
		{
			OnCut();
		}

		public void Copy()
		{
			OnCopy();
		}

		public void Paste()
		{
			OnPaste();
		}

		public void Modify()
		{
			OnModify();
		}

		/// <summary>
		/// Asks whether unsaved changes are to be saved, then closes the screen through OnClose.
		/// Returns false, leaving the screen open, when the user cancels or the save fails.
		/// </summary>
		public bool CloseScreen()
		{
			if (OnIsDirty())
			{
				DialogResult answer = MessageBox.Show(this, AppUtil.GetMessage("MSG_SAVE_CHANGES"), AppUtil.ApplicationName,
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (answer == DialogResult.Cancel)
					return false;
				if (answer == DialogResult.Yes && !OnSave())
					return false;
			}
			_closeAccepted = true;
			OnClose();
			return true;
		}

		/// <summary>
		/// The window's own close box goes the same way as the Close command, so the screen is asked
		/// about its changes and cleans up in OnClose.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!_closeAccepted && e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				BeginInvoke(new MethodInvoker(delegate { CloseScreen(); }));
				return;
			}
			base.OnFormClosing(e);
		}
	}
}
