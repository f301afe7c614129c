using System;
using System.Drawing;
using System.Windows.Forms;

namespace Framework.Controls
{
	/// <summary>
	/// A small modal question box with the answers Yes, Yes to all, No and Cancel. Yes to all
	/// returns DialogResult.OK.
	/// </summary>
	public class MessageBoxEx : Form
	{
		private MessageBoxEx(string text, string caption)
		{
			this.Text = caption;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(376, 96);

			Label lblText = new Label();
			lblText.Location = new Point(12, 12);
			lblText.Size = new Size(352, 40);
			lblText.Text = text;
			this.Controls.Add(lblText);

			Button btnYes = AddButton("&Yes", DialogResult.Yes, 12);
			AddButton("Yes to &all", DialogResult.OK, 102);
			AddButton("&No", DialogResult.No, 192);
			this.CancelButton = AddButton("Cancel", DialogResult.Cancel, 282);
			this.AcceptButton = btnYes;
		}

		private Button AddButton(string text, DialogResult result, int left)
		{
			Button button = new Button();
			button.Location = new Point(left, 60);
			button.Size = new Size(82, 24);
			button.Text = text;
			button.DialogResult = result;
			this.Controls.Add(button);
			return button;
		}

		/// <summary>
		/// Shows the question and returns Yes, OK (yes to all), No or Cancel.
		/// </summary>
		public static DialogResult Show(IWin32Window owner, string text, string caption)
		{
			using (MessageBoxEx box = new MessageBoxEx(text, caption))
			{
				return box.ShowDialog(owner);
			}
		}
	}
}
