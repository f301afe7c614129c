using System;
using System.Drawing;
using System.Windows.Forms;
using ErrorLogger;
using TORNEVAN;

namespace Framework.Controls
{
	/// <summary>
	/// The main window. It opens a project folder and shows the Settings and Playlist screens as
	/// MDI children, from the Tools menu or from the OL bar at its side. Its menus and toolbar run
	/// the active screen's work, and the screens set the state of those commands through the
	/// public calls below.
	/// </summary>
	public class Frame : Form
	{
		private MainMenu mnuMain;
		private MenuItem mnuFile;
		private MenuItem mnuFileOpen;
		private MenuItem mnuFileSave;
		private MenuItem mnuFileClose;
		private MenuItem mnuFileExit;
		private MenuItem mnuEdit;
		private MenuItem mnuEditCut;
		private MenuItem mnuEditCopy;
		private MenuItem mnuEditPaste;
		private MenuItem mnuEditModify;
		private MenuItem mnuTools;
		private MenuItem mnuToolsSettings;
		private MenuItem mnuToolsPlaylists;
		private ToolBar tlbMain;
		private ToolBarButton tbbOpen;
		private ToolBarButton tbbSave;
		private ToolBarButton tbbCut;
		private ToolBarButton tbbCopy;
		private ToolBarButton tbbPaste;
		private StatusBar sbrMain;
		private Panel pnlOLBar;
		private Button btnOLSettings;
		private Button btnOLPlaylists;

		private Project _activeProject = null;
		private bool _hasProjectChanged = false;
		private bool _patternShown = false;

		public Frame()
		{
			InitializeComponent();
			AppUtil.SetMainForm(this);
			DisableEditMenu(true);
			DisablePasteMenu();
			EnableProjectCommands();
		}

		private void InitializeComponent()
		{
			this.mnuFileOpen = new MenuItem("&Open project...", new EventHandler(this.mnuFileOpen_Click), Shortcut.CtrlO);
			this.mnuFileSave = new MenuItem("&Save", new EventHandler(this.mnuFileSave_Click), Shortcut.CtrlS);
			this.mnuFileClose = new MenuItem("&Close", new EventHandler(this.mnuFileClose_Click));
			this.mnuFileExit = new MenuItem("E&xit", new EventHandler(this.mnuFileExit_Click));
			this.mnuFile = new MenuItem("&File", new MenuItem[] { mnuFileOpen, mnuFileSave, mnuFileClose, new MenuItem("-"), mnuFileExit });
			this.mnuEditCut = new MenuItem("Cu&t", new EventHandler(this.mnuEditCut_Click), Shortcut.CtrlX);
			this.mnuEditCopy = new MenuItem("&Copy", new EventHandler(this.mnuEditCopy_Click), Shortcut.CtrlC);
			this.mnuEditPaste = new MenuItem("&Paste", new EventHandler(this.mnuEditPaste_Click), Shortcut.CtrlV);
			this.mnuEditModify = new MenuItem("&Modify...", new EventHandler(this.mnuEditModify_Click), Shortcut.CtrlM);
			this.mnuEdit = new MenuItem("&Edit", new MenuItem[] { mnuEditCut, mnuEditCopy, mnuEditPaste, mnuEditModify });
			this.mnuToolsSettings = new MenuItem("&Settings", new EventHandler(this.ShowSettings_Click));
			this.mnuToolsPlaylists = new MenuItem("&Playlists", new EventHandler(this.ShowPlaylists_Click));
			this.mnuTools = new MenuItem("&Tools", new MenuItem[] { mnuToolsSettings, mnuToolsPlaylists });
			this.mnuMain = new MainMenu(new MenuItem[] { mnuFile, mnuEdit, mnuTools });

			this.tbbOpen = new ToolBarButton("Open");
			this.tbbSave = new ToolBarButton("Save");
			this.tbbCut = new ToolBarButton("Cut");
			this.tbbCopy = new ToolBarButton("Copy");
			this.tbbPaste = new ToolBarButton("Paste");
			this.tlbMain = new ToolBar();
			this.tlbMain.Buttons.AddRange(new ToolBarButton[] { tbbOpen, tbbSave, tbbCut, tbbCopy, tbbPaste });
			this.tlbMain.TextAlign = ToolBarTextAlign.Right;
			this.tlbMain.Appearance = ToolBarAppearance.Flat;
			this.tlbMain.ButtonClick += new ToolBarButtonClickEventHandler(this.tlbMain_ButtonClick);

			this.sbrMain = new StatusBar();

			this.btnOLSettings = new Button();
			this.btnOLSettings.Location = new Point(8, 8);
			this.btnOLSettings.Size = new Size(94, 56);
			this.btnOLSettings.Text = "Settings";
			this.btnOLSettings.Click += new EventHandler(this.ShowSettings_Click);
			this.btnOLPlaylists = new Button();
			this.btnOLPlaylists.Location = new Point(8, 72);
			this.btnOLPlaylists.Size = new Size(94, 56);
			this.btnOLPlaylists.Text = "Playlists";
			this.btnOLPlaylists.Click += new EventHandler(this.ShowPlaylists_Click);
			this.pnlOLBar = new Panel();
			this.pnlOLBar.Dock = DockStyle.Left;
			this.pnlOLBar.Width = 110;
			this.pnlOLBar.BackColor = Color.FromArgb(231, 237, 246);
			this.pnlOLBar.Controls.Add(this.btnOLSettings);
			this.pnlOLBar.Controls.Add(this.btnOLPlaylists);

			this.ClientSize = new Size(1110, 760);
			this.Controls.Add(this.pnlOLBar);
			this.Controls.Add(this.tlbMain);
			this.Controls.Add(this.sbrMain);
			this.IsMdiContainer = true;
			this.Menu = this.mnuMain;
			this.Name = "Frame";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = AppUtil.ApplicationName;
		}

		#region Calls made by the screens

		internal Project ActiveProject
		{
			get { return _activeProject; }
		}

		public StatusBar StatusBar
		{
			get { return sbrMain; }
		}

		/// <summary>
		/// True once a screen has changed the project; the title shows it until the changes are
		/// saved.
		/// </summary>
		public bool HasProjectChanged
		{
			get { return _hasProjectChanged; }
			set
			{
				_hasProjectChanged = value;
				EnableProjectCommands();
			}
		}

		/// <summary>
		/// Cut, Copy and Modify act on the active screen's selection.
		/// </summary>
		public void DisableEditMenu(bool disable)
		{
			mnuEditCut.Enabled = !disable;
			mnuEditCopy.Enabled = !disable;
			mnuEditModify.Enabled = !disable;
			tbbCut.Enabled = !disable;
			tbbCopy.Enabled = !disable;
		}

		public void EnablePasteMenu()
		{
			mnuEditPaste.Enabled = true;
			tbbPaste.Enabled = true;
		}

		public void DisablePasteMenu()
		{
			mnuEditPaste.Enabled = false;
			tbbPaste.Enabled = false;
		}

		public void DisableFileMenu(bool disable)
		{
			mnuFile.Enabled = !disable;
		}

		public void DisableToolsMenu(bool disable)
		{
			mnuTools.Enabled = !disable;
		}

		public void DisableToolbar(bool disable)
		{
			tlbMain.Enabled = !disable;
		}

		public void EnableOLBar(bool enable)
		{
			pnlOLBar.Enabled = enable;
		}

		/// <summary>
		/// The playlist screen tells whether it is open, so that its commands bring that one
		/// forward rather than open a second.
		/// </summary>
		public void IsPatternShow(bool show)
		{
			_patternShown = show;
		}

		#endregion

		/// <summary>
		/// Makes the folder the active project, creating its missing files, once every open screen
		/// has been closed. Returns false when a screen stays open or the folder cannot be used.
		/// </summary>
		public bool OpenProject(string folder)
		{
			if (!CloseAllScreens())
				return false;

			try
			{
				_activeProject = new Project(folder);
				sbrMain.Text = folder;
				HasProjectChanged = false;
				return true;
			}
			catch (Exception ex)
			{
				ErrorLog.Write(LogType.FILE, ex);
				ErrorLog.Show(LogType.FILE, ex);
				return false;
			}
		}

		/// <summary>
		/// Opens the Settings screen, or brings forward the one already open.
		/// </summary>
		public void ShowSettings()
		{
			foreach (Form child in this.MdiChildren)
			{
				if (child is Settings)
				{
					child.Activate();
					return;
				}
			}
			ShowScreen(new Settings(this));
		}

		/// <summary>
		/// Opens the Playlist screen, or brings forward the one already open.
		/// </summary>
		public void ShowPlaylists()
		{
			if (_patternShown)
			{
				foreach (Form child in this.MdiChildren)
				{
					if (child is PlayListCreation)
						child.Activate();
				}
				return;
			}
			ShowScreen(new PlayListCreation(this));
		}

		private void ShowScreen(CommonForm screen)
		{
			screen.MdiParent = this;
			screen.FormClosed += new FormClosedEventHandler(Screen_FormClosed);
			screen.Show();
		}

		private void Screen_FormClosed(object sender, FormClosedEventArgs e)
		{
			UpdateFromScreens((Form)sender);
		}

		/// <summary>
		/// Sets the title's mark from the unsaved changes of the screens still open (all but the
		/// one closing); with none left, Cut, Copy and Modify have nothing to act on.
		/// </summary>
		private void UpdateFromScreens(Form closing)
		{
			int open = 0;
			bool unsaved = false;
			foreach (Form child in this.MdiChildren)
			{
				CommonForm screen = child as CommonForm;
				if (screen == null || screen == closing)
					continue;
				open++;
				if (screen.IsDirty())
					unsaved = true;
			}
			if (open == 0)
				DisableEditMenu(true);
			HasProjectChanged = unsaved;
		}

		private CommonForm ActiveScreen
		{
			get { return this.ActiveMdiChild as CommonForm; }
		}

		/// <summary>
		/// Closes every screen, asking about unsaved changes; false when the user cancels.
		/// </summary>
		private bool CloseAllScreens()
		{
			foreach (Form child in this.MdiChildren)
			{
				CommonForm screen = child as CommonForm;
				if (screen != null && !screen.IsDisposed && !screen.CloseScreen())
					return false;
			}
			return true;
		}

		/// <summary>
		/// Save, Tools and the OL bar need an open project; the title shows it and its changes.
		/// </summary>
		private void EnableProjectCommands()
		{
			bool projectOpen = _activeProject != null;
			mnuFileSave.Enabled = projectOpen;
			tbbSave.Enabled = projectOpen;
			mnuTools.Enabled = projectOpen;
			pnlOLBar.Enabled = projectOpen;

			this.Text = AppUtil.ApplicationName;
			if (projectOpen)
				this.Text += " - " + _activeProject.Folder + (_hasProjectChanged ? " *" : "");
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!CloseAllScreens())
			{
				e.Cancel = true;
				return;
			}
			base.OnFormClosing(e);
		}

		#region Menu and toolbar commands

		private void mnuFileOpen_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
					OpenProject(dialog.SelectedPath);
			}
		}

		private void mnuFileSave_Click(object sender, EventArgs e)
		{
			if (ActiveScreen != null)
				ActiveScreen.Save();
			UpdateFromScreens(null);
		}

		private void mnuFileClose_Click(object sender, EventArgs e)
		{
			if (ActiveScreen != null)
				ActiveScreen.CloseScreen();
		}

		private void mnuFileExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void mnuEditCut_Click(object sender, EventArgs e)
		{
			if (ActiveScreen != null)
				ActiveScreen.Cut();
		}

		private void mnuEditCopy_Click(object sender, EventArgs e)
		{
			if (ActiveScreen != null)
				ActiveScreen.Copy();
		}

		private void mnuEditPaste_Click(object sender, EventArgs e)
		{
			if (ActiveScreen != null)
				ActiveScreen.Paste();
		}

		private void mnuEditModify_Click(object sender, EventArgs e)
		{
			if (ActiveScreen != null)
				ActiveScreen.Modify();
		}

		private void ShowSettings_Click(object sender, EventArgs e)
		{
			ShowSettings();
		}

		private void ShowPlaylists_Click(object sender, EventArgs e)
		{
			ShowPlaylists();
		}

		private void tlbMain_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if (e.Button == tbbOpen)
				mnuFileOpen_Click(sender, e);
			else if (e.Button == tbbSave)
				mnuFileSave_Click(sender, e);
			else if (e.Button == tbbCut)
				mnuEditCut_Click(sender, e);
			else if (e.Button == tbbCopy)
				mnuEditCopy_Click(sender, e);
			else if (e.Button == tbbPaste)
				mnuEditPaste_Click(sender, e);
		}

		#endregion
	}
}
