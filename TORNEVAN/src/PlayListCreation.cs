/*
 * Shows and edits a fixed number of playlist slots from the active project's playlist file in a
 * virtual grid, with cut, copy, paste, delete and an edit dialog for each slot. On load the file
 * is read into _playList, one PlayList per slot and blank where a section is missing. Per-column
 * cell templates are then built, and the grid pulls them through GettingCell, so grid row r shows
 * _playList[r - 1] and row 0 is the header. Edits, pastes and deletes change only the in-memory
 * list and set DirtyForm and the main form's HasProjectChanged. Nothing reaches disk until OnSave
 * rewrites every section from _playList. A private _clipBoard list, not the system clipboard,
 * carries copied playlists from copy or cut to paste.
 */
using System;
using System.Windows.Forms;
using ErrorLogger;
using FileManager;
using SourceGrid2;
using SourceGrid2.Cells;
using SourceGrid2.Cells.Virtual;
using SourceGrid2.DataModels;
using SourceGrid2.VisualModels;
using SourceLibrary.ComponentModel.Validator;
using SourceLibrary.Model;
using Framework.Controls;

namespace TORNEVAN
{
    public class PlayListCreation : CommonForm
    {
        #region Constants

        /// <summary>
        /// Default playlist volume. Load uses it when a stored volume is outside
        /// MinPlVolume..MaxPlVolume, and save writes it for a slot whose volume is empty.
        /// </summary>
        public static String DefaultPLVolume = "9";
        /// <summary>
        /// Default step volume for a tune whose stored volume is missing, empty or outside
        /// MinPlStepVolume..MaxPlStepVolume.
        /// </summary>
        public static String DefaultStepVolume = "8";
        /// <summary>
        /// Step volumes allow 0 to 10, one more than the 0 to 9 allowed for playlist volumes.
        /// </summary>
        public static int MaxPlStepVolume = 10;
        public static int MinPlStepVolume = 0;
        /// <summary>
        /// Blank time given to a tune whose stored value is missing or empty, before
        /// ConvertNumToTimeformat turns it into display form.
        /// </summary>
        public static String DefaultBlankTime = "0";
        public static String DefaultBlankTimeClk = "00:00:000";
        public static int MaxCMFiles = 999;
        /// <summary>
        /// Builds a PlayNo from the stored tune number: 12 gives "CM000120". AddPlayListToPlFile
        /// reverses this by reading the three characters at index 4, so "CM000120" is saved back as
        /// "12".
        /// </summary>
        public static String FileNumFmt = "CM00{0:000}0";


        /// <summary>
        /// Playlist volume range checked on load; it matches the "0" to "9" choices offered in the
        /// Volume combo box.
        /// </summary>
        public const int MaxPlVolume = 9;
        public const int MinPlVolume = 0;
        /// <summary>
        /// Size of both template arrays. Every PLFields value used as an index into them (Id, Name,
        /// Volume, EditLnk) must be below it.
        /// </summary>
        private const int PlayListColumnsCount = 4;
        /// <summary>
        /// Default name for an unnamed slot: slot 5 gives "P005".
        /// </summary>
        public const string PlNameFmt = "P{0:000}";

        #endregion

        #region Variables

        public SourceGrid2.GridVirtual grdPlayList;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.ContextMenu mnuPlayList;
        private System.Windows.Forms.MenuItem mnuCut;
        private System.Windows.Forms.MenuItem mnuDelete;

        /// <summary>
        /// One PlayList per slot. Index i is shown on grid row i + 1 and saved as section i + 1.
        /// Delete erases slots in place instead of removing them, so the indexes stay aligned with
        /// rows and sections.
        /// </summary>
        private System.Collections.ArrayList _playList = null;
        private PlFile _playListFile = null;
        /// <summary>
        /// Created on the first edit request and reused for every later one.
        /// </summary>
        private PlayListEdit _playListEditWnd = null;
        /// <summary>
        /// Header template per column, returned by grdPlayList_GettingCell for row 0.
        /// </summary>
        private PlayListColumnHeaderTemplate[] _columnsHeader;
        /// <summary>
        /// Data template per column; one instance serves every data row of its column, reading the
        /// slot for the requested row.
        /// </summary>
        private SourceGrid2.Cells.Virtual.CellVirtual[] _columnsData;
        /// <summary>
        /// Display styles built in the constructor: a shaded row background, plus an underlined
        /// blue link style and a shaded copy of it.
        /// </summary>
        private Common _altRowModel;
        private Common _normalLinkModel;
        private Common _altLinkModel;
        private System.Windows.Forms.MenuItem mnuCopy;
        private System.Windows.Forms.MenuItem mnuPaste;
        private System.Windows.Forms.MenuItem mnuModify;
        /// <summary>
        /// Playlists captured by Copy or Cut. It is replaced by the next Copy or Cut; Paste reads
        /// it without clearing it, so the same content can be pasted more than once.
        /// </summary>
        private System.Collections.ArrayList _clipBoard = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wFrame">Parent frame</param>
        public PlayListCreation(Frame wFrame)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // Add any constructor code after InitializeComponent call
            //
            _playList = new System.Collections.ArrayList(AppUtil.MaxPlayListSections);
            _altRowModel = new Common(false);
            _normalLinkModel = new Common(false);
            _altLinkModel = new Common(false);

            _altRowModel.BackColor = System.Drawing.Color.FromArgb(237, 243, 254);
            _normalLinkModel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8F, System.Drawing.FontStyle.Underline);
            _normalLinkModel.ForeColor = System.Drawing.Color.Blue;
            // The clone is taken after the link font and colour are set, so the shaded variant
            // inherits them and differs only in background.
            _altLinkModel = (Common)_normalLinkModel.Clone();
            _altLinkModel.BackColor = System.Drawing.Color.FromArgb(237, 243, 254);
            _clipBoard = new System.Collections.ArrayList();
            _playListEditWnd = null;
            _playListFile = null;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PlayListCreation));
            this.grdPlayList = new SourceGrid2.GridVirtual();
            this.mnuPlayList = new System.Windows.Forms.ContextMenu();
            this.mnuCut = new System.Windows.Forms.MenuItem();
            this.mnuCopy = new System.Windows.Forms.MenuItem();
            this.mnuPaste = new System.Windows.Forms.MenuItem();
            this.mnuDelete = new System.Windows.Forms.MenuItem();
            this.mnuModify = new System.Windows.Forms.MenuItem();
            this.lblTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // grdPlayList
            // 
            this.grdPlayList.AccessibleDescription = resources.GetString("grdPlayList.AccessibleDescription");
            this.grdPlayList.AccessibleName = resources.GetString("grdPlayList.AccessibleName");
            this.grdPlayList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdPlayList.Anchor")));
            this.grdPlayList.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdPlayList.AutoScrollMargin")));
            this.grdPlayList.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdPlayList.AutoScrollMinSize")));
            this.grdPlayList.AutoSizeMinHeight = 10;
            this.grdPlayList.AutoSizeMinWidth = 10;
            this.grdPlayList.AutoStretchColumnsToFitWidth = false;
            this.grdPlayList.AutoStretchRowsToFitHeight = false;
            this.grdPlayList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdPlayList.BackgroundImage")));
            this.grdPlayList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grdPlayList.ContextMenu = this.mnuPlayList;
            this.grdPlayList.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
            this.grdPlayList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdPlayList.Dock")));
            this.grdPlayList.Enabled = ((bool)(resources.GetObject("grdPlayList.Enabled")));
            this.grdPlayList.FocusStyle = SourceGrid2.FocusStyle.None;
            this.grdPlayList.Font = ((System.Drawing.Font)(resources.GetObject("grdPlayList.Font")));
            this.grdPlayList.GridToolTipActive = true;
            this.grdPlayList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdPlayList.ImeMode")));
            this.grdPlayList.Location = ((System.Drawing.Point)(resources.GetObject("grdPlayList.Location")));
            this.grdPlayList.Name = "grdPlayList";
            this.grdPlayList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdPlayList.RightToLeft")));
            this.grdPlayList.Size = ((System.Drawing.Size)(resources.GetObject("grdPlayList.Size")));
            this.grdPlayList.SpecialKeys = ((SourceGrid2.GridSpecialKeys)(511));
            this.grdPlayList.TabIndex = ((int)(resources.GetObject("grdPlayList.TabIndex")));
            this.grdPlayList.Text = resources.GetString("grdPlayList.Text");
            this.grdPlayList.Visible = ((bool)(resources.GetObject("grdPlayList.Visible")));
            this.grdPlayList.GettingCell += new SourceGrid2.PositionEventHandler(this.grdPlayList_GettingCell);
            // 
            // mnuPlayList
            // 
            this.mnuPlayList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.mnuCut,
                                                                                         this.mnuCopy,
                                                                                         this.mnuPaste,
                                                                                         this.mnuDelete,
                                                                                         this.mnuModify});
            this.mnuPlayList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mnuPlayList.RightToLeft")));
            this.mnuPlayList.Popup += new System.EventHandler(this.mnuPlayList_Popup);
            // 
            // mnuCut
            // 
            this.mnuCut.Enabled = ((bool)(resources.GetObject("mnuCut.Enabled")));
            this.mnuCut.Index = 0;
            this.mnuCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCut.Shortcut")));
            this.mnuCut.ShowShortcut = ((bool)(resources.GetObject("mnuCut.ShowShortcut")));
            this.mnuCut.Text = resources.GetString("mnuCut.Text");
            this.mnuCut.Visible = ((bool)(resources.GetObject("mnuCut.Visible")));
            this.mnuCut.Click += new System.EventHandler(this.mnuCut_Click);
            // 
            // mnuCopy
            // 
            this.mnuCopy.Enabled = ((bool)(resources.GetObject("mnuCopy.Enabled")));
            this.mnuCopy.Index = 1;
            this.mnuCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCopy.Shortcut")));
            this.mnuCopy.ShowShortcut = ((bool)(resources.GetObject("mnuCopy.ShowShortcut")));
            this.mnuCopy.Text = resources.GetString("mnuCopy.Text");
            this.mnuCopy.Visible = ((bool)(resources.GetObject("mnuCopy.Visible")));
            this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
            // 
            // mnuPaste
            // 
            this.mnuPaste.Enabled = ((bool)(resources.GetObject("mnuPaste.Enabled")));
            this.mnuPaste.Index = 2;
            this.mnuPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuPaste.Shortcut")));
            this.mnuPaste.ShowShortcut = ((bool)(resources.GetObject("mnuPaste.ShowShortcut")));
            this.mnuPaste.Text = resources.GetString("mnuPaste.Text");
            this.mnuPaste.Visible = ((bool)(resources.GetObject("mnuPaste.Visible")));
            this.mnuPaste.Click += new System.EventHandler(this.mnuPaste_Click);
            // 
            // mnuDelete
            // 
            this.mnuDelete.Enabled = ((bool)(resources.GetObject("mnuDelete.Enabled")));
            this.mnuDelete.Index = 3;
            this.mnuDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuDelete.Shortcut")));
            this.mnuDelete.ShowShortcut = ((bool)(resources.GetObject("mnuDelete.ShowShortcut")));
            this.mnuDelete.Text = resources.GetString("mnuDelete.Text");
            this.mnuDelete.Visible = ((bool)(resources.GetObject("mnuDelete.Visible")));
            this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
            // 
            // mnuModify
            // 
            this.mnuModify.Enabled = ((bool)(resources.GetObject("mnuModify.Enabled")));
            this.mnuModify.Index = 4;
            this.mnuModify.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuModify.Shortcut")));
            this.mnuModify.ShowShortcut = ((bool)(resources.GetObject("mnuModify.ShowShortcut")));
            this.mnuModify.Text = resources.GetString("mnuModify.Text");
            this.mnuModify.Visible = ((bool)(resources.GetObject("mnuModify.Visible")));
            this.mnuModify.Click += new System.EventHandler(this.mnuModify_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AccessibleDescription = resources.GetString("lblTitle.AccessibleDescription");
            this.lblTitle.AccessibleName = resources.GetString("lblTitle.AccessibleName");
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTitle.Anchor")));
            this.lblTitle.AutoSize = ((bool)(resources.GetObject("lblTitle.AutoSize")));
            this.lblTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTitle.Dock")));
            this.lblTitle.Enabled = ((bool)(resources.GetObject("lblTitle.Enabled")));
            this.lblTitle.Font = ((System.Drawing.Font)(resources.GetObject("lblTitle.Font")));
            this.lblTitle.Image = ((System.Drawing.Image)(resources.GetObject("lblTitle.Image")));
            this.lblTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTitle.ImageAlign")));
            this.lblTitle.ImageIndex = ((int)(resources.GetObject("lblTitle.ImageIndex")));
            this.lblTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTitle.ImeMode")));
            this.lblTitle.Location = ((System.Drawing.Point)(resources.GetObject("lblTitle.Location")));
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTitle.RightToLeft")));
            this.lblTitle.Size = ((System.Drawing.Size)(resources.GetObject("lblTitle.Size")));
            this.lblTitle.TabIndex = ((int)(resources.GetObject("lblTitle.TabIndex")));
            this.lblTitle.Text = resources.GetString("lblTitle.Text");
            this.lblTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTitle.TextAlign")));
            this.lblTitle.Visible = ((bool)(resources.GetObject("lblTitle.Visible")));
            // 
            // PlayListCreation
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.grdPlayList);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "PlayListCreation";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.PlayListCreation_Load);
            this.ResumeLayout(false);

        }
        #endregion

        #region PlayList Form Event Handlers
        private void PlayListCreation_Load(object sender, System.EventArgs e)
        {
            // Everything after construction runs inside this try. Any failure while reading or
            // laying out the file is logged and reported as ERR_PL_LOAD, and the finally still
            // resets the cursor and status bar.
            try
            {

                mnuModify.Text = AppUtil.GetMessage("ID_MNU_EDIT");
                mnuCopy.Text = AppUtil.GetMessage("ID_MNU_COPY");
                mnuPaste.Text = AppUtil.GetMessage("ID_MNU_PASTE");
                mnuCut.Text = AppUtil.GetMessage("ID_MNU_CUT");
                mnuDelete.Text = AppUtil.GetMessage("ID_MNU_DELETE");

                // Starts clean; later edits, pastes and deletes set DirtyForm.
                DirtyForm = false;
                this.ImeMode = ImeMode.On;
                this.InputLanguageChanged += new System.Windows.Forms.InputLanguageChangedEventHandler(this.InputLanguageChange);

                grdPlayList.Selection.SelectionChange += new SelectionChangeEventHandler(Selection_SelectionChange);

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                SetStatusBarText("ID_OCM_BUSY");

                lblTitle.BackColor = System.Drawing.Color.FromArgb(231, 237, 246);

                // No playlist file? Close and return
                // Shouldnt enter this code, in case we have no PL File what was the point to reach here
                if (!IsPLFileAvailable())
                {
                    // Close is called inside the try, so the finally still resets the status bar
                    // and cursor on this path.
                    MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_FILENOTFOUND"),
                        AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    this.Close();
                    return;
                }

                // Is PL File Empty
                if (IsPLFileEmpty())
                {
                    // An empty file still yields AppUtil.MaxPlayListSections blank slots, so every
                    // grid row has a backing entry before SetupPlayListView sizes the grid.
                    CreateBlankPlayLists();
                }
                else
                {
                    // We have a valid PLAYLIST file
                    LoadPlayListInfo();
                }

                // Set up Playlist view with Padlayout information
                SetupPlayListView();

                // Setup menu item status
                AppUtil.GetMainForm().IsPatternShow(true);
                // The main form's edit and paste menus start disabled; Selection_SelectionChange
                // and UpdatePasteStatus turn them on as rows are selected and the clipboard fills.
                AppUtil.GetMainForm().DisableEditMenu(true);
                AppUtil.GetMainForm().DisablePasteMenu();
            }
            catch (Exception ex)
            {
                ErrorLog.Write(LogType.FILE, ex.Message);
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_LOAD"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                /* Clear the status bar */
                SetStatusBarText("ID_PL_DEFAULT_SBAR");

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                this.Refresh();
            }
        }

        /// <summary>
        /// The virtual grid asks for a cell at each position. Row 0 gets the column's header
        /// template and every other row gets the shared data template. A position outside the
        /// template arrays is caught and shown in a message box instead of escaping the paint.
        /// </summary>
        private void grdPlayList_GettingCell(object sender, SourceGrid2.PositionEventArgs e)
        {
            try
            {
                if (e.Position.Row == 0)
                    e.Cell = _columnsHeader[e.Position.Column];
                else
                    e.Cell = _columnsData[e.Position.Column];
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        #endregion

        #region Grid and Button Event Handlers

        /// <summary>
        /// Enables the edit items only when at least one selected data row holds a name, a volume
        /// or a tune. Selecting only empty slots, or only the header, leaves them off.
        /// </summary>
        private void Selection_SelectionChange(object sender, SelectionChangeEventArgs e)
        {
            if ((e.Range.RowsCount == 0))
                return;

            /* Check to see if any of the rows selected
             * are valid. i.e any of the row is not empty */
            PlayList pl;
            bool IsAllEmptyPlayLists = true;
            int rowIndex = e.Range.Start.Row;
            while (rowIndex <= e.Range.End.Row)
            {
                // Row 0 is the header and has no slot; row r maps to _playList[r - 1].
                if (rowIndex > 0) // if no slot is chosen
                {
                    pl = (PlayList)_playList[rowIndex - 1];

                    if (!IsEmptyPlayList(pl))
                    {
                        IsAllEmptyPlayLists = false;
                        break;
                    }
                }

                rowIndex = rowIndex + 1;
            }

            if (IsAllEmptyPlayLists)
                EnableEditMenuItems(false);
            else
                EnableEditMenuItems(true);
        }

        private void mnuModify_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (IsSelectedRows())
                {
                    // FocusRow.Index is a grid row index, which SpawnPlayListEdit treats as the
                    // 1-based slot number.
                    SpawnPlayListEdit(grdPlayList.FocusRow.Index);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_MODIFY"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                ErrorLog.Write(LogType.FILE, ex.Message);
            }
        }

        private void mnuDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                SetStatusBarText("ID_BUSY");
                // Returning here still runs the finally, so the status bar, cursor and grid
                // refresh are handled even when nothing is deleted. An open cell editor blocks the
                // delete.
                if (!IsSelectedRows() || !SelectedRowsContainsData() || IsCellEditing())
                    return;
                else
                    if (MessageBox.Show(this, AppUtil.GetMessage("MSG_PL_DELETE_CONFIRM"), AppUtil.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        DeleteSelectedPlayLists();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_CLEAR"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                ErrorLog.Write(LogType.FILE, ex.Message);
            }
            finally
            {
                /* Clear the status bar */
                SetStatusBarText("ID_PL_DEFAULT_SBAR");

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                RefreshPlayListView();
            }
        }

        private void mnuCut_Click(object sender, System.EventArgs e)
        {
            CutSelection();
            RefreshPlayListView();
        }

        private void mnuCopy_Click(object sender, System.EventArgs e)
        {
            CopySelection();
        }

        private void mnuPaste_Click(object sender, System.EventArgs e)
        {
            UpdateSelectedPlayLists();
        }

        /// <summary>
        /// Recomputed each time the menu opens. Paste follows the private clipboard; Cut, Copy and
        /// Delete are first turned off and then on again only when a selected row holds data.
        /// </summary>
        protected void mnuPlayList_Popup(object sender, System.EventArgs e)
        {
            if (IsValidClipboardForPaste())
                mnuPaste.Enabled = true;
            else
                mnuPaste.Enabled = false;

            mnuCut.Enabled = false;
            mnuCopy.Enabled = false;
            mnuDelete.Enabled = false;

            if (IsSelectedRows() && SelectedRowsContainsData())
            {
                mnuCut.Enabled = true;
                mnuCopy.Enabled = true;
                mnuDelete.Enabled = true;
            }
        }
        #endregion

        #region Form Specific Events & Methods
        private void InputLanguageChange(object sender, System.Windows.Forms.InputLanguageChangedEventArgs e)
        {
            // Turns the IME back on whenever the input language switches to Japanese; other
            // languages leave ImeMode as it is.
            if (e.InputLanguage.Culture.TwoLetterISOLanguageName.Equals("ja"))
                this.ImeMode = ImeMode.On;
        }

        #endregion Form Specific Events

        #region Wnd Form Functions

        /// <summary>
        /// Ends any open cell edit first, so the value being typed is in _playList before
        /// SavePlayList writes the file. DirtyForm is cleared only after a successful save; on
        /// failure the form stays dirty and false is returned.
        /// </summary>
        protected override bool OnSave()
        {
            try
            {
                StopEditing();

                SetStatusBarText("ID_BUSY");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                SavePlayList();        // Save playlist DB to playlist.PL file
                DirtyForm = false;
                RefreshPlayListView();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_SAVE"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                ErrorLog.Write(LogType.FILE, ex.Message);
                return false;
            }
            finally
            {
                /* Clear the status bar */
                SetStatusBarText("ID_PL_DEFAULT_SBAR");

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            return true;
        }

        /// <summary>
        /// Drops the in-memory slots and clears DirtyForm without saving. It then reverses the
        /// IsPatternShow(true) and DisablePasteMenu calls made on load before closing.
        /// </summary>
        protected override void OnClose()
        {
            DirtyForm = false;
            _playList.Clear();
            AppUtil.GetMainForm().IsPatternShow(false);
            AppUtil.GetMainForm().EnablePasteMenu();
            this.Close();
        }

        protected override bool OnIsDirty()
        {
            return DirtyForm;
        }
        #endregion

        #region Edit Menu Event Functions

        /// <summary>
        /// Main-menu counterpart of mnuModify_Click, with the same focused-row-to-slot mapping.
        /// </summary>
        protected override void OnModify()
        {
            try
            {
                if (IsSelectedRows())
                {
                    SpawnPlayListEdit(grdPlayList.FocusRow.Index);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_MODIFY"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                ErrorLog.Write(LogType.FILE, ex.Message);
            }
        }

        protected override void OnCopy()
        {
            CopySelection();
        }

        protected override void OnCut()
        {
            CutSelection();
        }

        protected override void OnPaste()
        {
            UpdateSelectedPlayLists();
        }
        #endregion

        #region PlayList Event Functions

        /// <summary>
        /// Keeps the context menu and the main form's edit menu in step. Paste is then re-evaluated
        /// separately, because it depends on the clipboard and not on the selection.
        /// </summary>
        private void EnableEditMenuItems(bool isEnable)
        {
            /* Enable edit menu items */
            EnableContextMenuItems(isEnable);

            /* Delete from the MenuBar */
            AppUtil.GetMainForm().DisableEditMenu(!isEnable);

            // Paste must follow the clipboard even when the edit items are being disabled.
            UpdatePasteStatus();
        }

        private void EnableContextMenuItems(bool isEnable)
        {
            mnuCut.Enabled = isEnable;
            mnuCopy.Enabled = isEnable;
            mnuDelete.Enabled = isEnable;
        }

        /// <summary>
        /// Only the Name and Volume columns carry editors, so those are the only cells checked on
        /// the focused row.
        /// </summary>
        private void StopEditing()
        {
            SourceGrid2.Position cellPosition = grdPlayList.FocusCellPosition;
            /* Stop Editing */
            if (cellPosition.Row > 0 /* ignore the header */)
            {
                /* Get the control */
                /* First Name column */
                SourceGrid2.Cells.ICellVirtual ctrl = this.grdPlayList.GetCell(cellPosition.Row, (int)PLFields.Name);
                if (ctrl.IsEditing(new SourceGrid2.Position(cellPosition.Row, (int)PLFields.Name)))
                    ctrl.EndEdit(false);
                /* Second Volume column */
                ctrl = this.grdPlayList.GetCell(cellPosition.Row, (int)PLFields.Volume);
                if (ctrl.IsEditing(new SourceGrid2.Position(cellPosition.Row, (int)PLFields.Volume)))
                    ctrl.EndEdit(false);
            }
        }

        /// <summary>
        /// Paste needs a non-empty clipboard, a selected row and no open cell editor; otherwise it
        /// does nothing. The grid is refreshed either way.
        /// </summary>
        private void UpdateSelectedPlayLists()
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                SetStatusBarText("ID_BUSY");
                if (IsValidClipboardForPaste() && IsSelectedRows() && !IsCellEditing())
                    PastePlayListsFromClipBoard();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_PASTE"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                ErrorLog.Write(LogType.FILE, ex.Message);
            }
            finally
            {
                /* Clear the status bar */
                SetStatusBarText("ID_PL_DEFAULT_SBAR");

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                RefreshPlayListView();
            }
        }

        private void CutSelection()
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                SetStatusBarText("ID_BUSY");
                // The order matters: DeleteSelectedPlayLists erases the same slots, and
                // CopySelectedPlayListsToClipBoard skips empty slots, so deleting first would
                // leave the clipboard empty.
                if (IsSelectedRows() && SelectedRowsContainsData() && !IsCellEditing())
                {
                    /* Copy and delete */
                    CopySelectedPlayListsToClipBoard();
                    DeleteSelectedPlayLists();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_CUT"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                ErrorLog.Write(LogType.FILE, ex.Message);
            }
            finally
            {
                /* Clear the status bar */
                SetStatusBarText("ID_PL_DEFAULT_SBAR");

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Copies only when a selected row holds data and no editor is open. The finally sets the
        /// main form's paste menu from the clipboard count even when the copy failed or was
        /// skipped.
        /// </summary>
        private void CopySelection()
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                SetStatusBarText("ID_BUSY");
                if (IsSelectedRows() && SelectedRowsContainsData() && !IsCellEditing())
                    CopySelectedPlayListsToClipBoard();
            }
            catch (Exception)
            {
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_COPY"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                if (_clipBoard.Count == 0)
                    AppUtil.GetMainForm().DisablePasteMenu();
                else
                    AppUtil.GetMainForm().EnablePasteMenu();

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                SetStatusBarText("ID_PL_DEFAULT_SBAR");
            }
        }

        /// <summary>
        /// Clears a slot in place, so its index and the grid row showing it stay the same. An
        /// erased slot counts as empty for IsEmptyPlayList and is left out of the file on save.
        /// </summary>
        private void EraseDataFromPlayList(int index)
        {
            PlayList pl = (PlayList)_playList[index];

            pl.Name = string.Empty;
            pl.Volume = string.Empty;
            pl.Tunes.Clear();
        }

        /// <summary>
        /// A slot is empty only when its name and volume are zero-length and it has no tunes; a
        /// null reference counts as empty. Name and Volume are read with no null check, so callers
        /// rely on both being set.
        /// </summary>
        private bool IsEmptyPlayList(PlayList checkPlayList)
        {
            bool IsEmpty = true;

            if (checkPlayList != null)
            {
                if (checkPlayList.Name.Length > 0)
                    IsEmpty = false;
                else
                    if (checkPlayList.Volume.Length > 0)
                    IsEmpty = false;
                else
                    if (checkPlayList.Tunes.Count != 0)
                    IsEmpty = false;
            }
            return IsEmpty;
        }

        /// <summary>
        /// Replaces the clipboard with new PlayList objects built from each non-empty selected
        /// slot. Empty slots inside the selection are skipped, so a later paste fills consecutive
        /// slots with the copied playlists.
        /// </summary>
        private void CopySelectedPlayListsToClipBoard()
        {
            _clipBoard.Clear();
            /* Get the list of selected rows into a range */
            SourceGrid2.Range range = grdPlayList.Selection.GetRange();

            /* Add all the selected data to the clip board */
            PlayList pl;
            PlayList newPlayList;
            for (int row = range.Start.Row; row <= range.End.Row; row++)
                if (row > 0)  /* skip the header */
            {
                pl = (PlayList)_playList[row - 1];
                if (!IsEmptyPlayList(pl))
                {
                    newPlayList = new PlayList(pl);
                    _clipBoard.Add(newPlayList);
                }
            }
        }

        /// <summary>
        /// True when the grid reports at least one selected row, which may be the header row alone.
        /// </summary>
        private bool IsSelectedRows()
        {
            if (grdPlayList.Selection.SelectedRows.Length == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Fills consecutive slots starting at the first selected row, one clipboard entry per
        /// slot, asking before overwriting slots that hold data.
        /// </summary>
        private void PastePlayListsFromClipBoard()
        {
            // Converts the grid row to a slot index; when the header row is selected the paste
            // starts at slot 0.
            int destRowIndex = grdPlayList.Selection.GetRange().Start.Row - 1;
            if (destRowIndex < 0)
                destRowIndex = 0;

            /* If nothing is selected then return */
            if (grdPlayList.Selection.SelectedRows.Length == 0)
                return;

            bool doNotAskMsg = false;

            try
            {
                // Clipboard entries beyond the last slot are dropped, because the loop stops once
                // destRowIndex reaches _playList.Count.
                for (int i = 0; i < _clipBoard.Count; i++)
                {
                    if (_clipBoard[i] == null)
                        continue;

                    /* Get and Set Source Step */
                    PlayList newPlayList = (PlayList)_clipBoard[i];

                    /* Append the data only if we have room between source & dest. */
                    if (destRowIndex >= _playList.Count)
                        break;

                    /* Get and Set Destination Step */
                    PlayList pl = (PlayList)_playList[destRowIndex];

                    /* Focus on the destination row so that the user will
                     * be able to compare what is there and what is going to be pasted. */
                    grdPlayList.Rows[destRowIndex + 1].Focus();
                    // Grid row destRowIndex + 1 because row 0 is the header.
                    grdPlayList.Rows[destRowIndex + 1].Select = true;

                    /* Copy only if yes, on the prompt
                     * or The entry is empty */
                    if (!IsEmptyPlayList(pl) && !doNotAskMsg)
                    {
                        // Asked only when the target slot holds data and OK has not been chosen
                        // earlier. Cancel stops the paste, and No skips both this slot and this
                        // clipboard entry. OK replaces this slot and every later one without
                        // asking again; any other answer replaces only this slot.
                        DialogResult result = MessageBoxEx.Show(this, String.Format(AppUtil.GetMessage("MSG_PL_PASTE_REPLACE"), destRowIndex + 1), AppUtil.ApplicationName);

                        if (result == DialogResult.Cancel)
                            break;

                        if (result == DialogResult.No)
                        {
                            destRowIndex++;
                            continue;
                        }

                        if (result == DialogResult.OK)
                            doNotAskMsg = true;
                    }

                    // Overwrites the slot's name and volume and replaces its tunes; tunes with an
                    // empty PlayNo are not carried over.
                    CopyPlayList(newPlayList, pl);

                    if (!DirtyForm)
                        DirtyForm = true;

                    destRowIndex++;
                }

                // The project is flagged when any slot was written, or when the form was already
                // dirty before the paste.
                if (DirtyForm)
                    AppUtil.GetMainForm().HasProjectChanged = true;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // destRowIndex ends one past the last slot visited, so subtracting one gives that
                // slot. For example, pasting two entries from slot 3 leaves it at 5, and slot 4 is
                // updated. Max keeps the index at 0 when the loop stopped at the first slot.
                UpdateMenuItemStatusOfPlayList(Math.Max(destRowIndex - 1, 0));
                UpdatePasteStatus();
            }
        }

        /// <summary>
        /// The destination keeps its own object and tune list; only their contents change, so the
        /// grid templates still see the same slot.
        /// </summary>
        private void CopyPlayList(PlayList src, PlayList dest)
        {
            dest.Name = src.Name;
            dest.Volume = src.Volume;
            CopySteps(src.Tunes, dest.Tunes);
        }

        /// <summary>
        /// The private clipboard is the only source for paste; the system clipboard is not
        /// consulted.
        /// </summary>
        private bool IsValidClipboardForPaste()
        {
            if (_clipBoard.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Erases every selected slot in place with redraw turned off, then restores drawing and
        /// reselects the first selected data row.
        /// </summary>
        private void DeleteSelectedPlayLists()
        {
            SourceGrid2.Range range = grdPlayList.Selection.GetRange();
            int startRow = range.Start.Row;
            int endRow = range.End.Row;

            try
            {
                grdPlayList.Redraw = false;
                bool isDirty = false;

                for (int row = startRow; row <= endRow; row++)
                    if (row > 0)  // Ignore the Header
                {
                    /* Delete data from the table */
                    EraseDataFromPlayList(row - 1);

                    // Clears the highlight on each erased row before the finally reselects the
                    // first one.
                    grdPlayList.Rows[row].Select = false;

                    if (!isDirty)
                        isDirty = true;
                }

                // Dirty flags change only when at least one data row was erased, so a header-only
                // selection changes nothing. Redim keeps the row count at the slot count plus the
                // header row.
                if (isDirty)
                {
                    if (!DirtyForm)
                        DirtyForm = true;

                    /* Mark the form and main WND */
                    if (!AppUtil.GetMainForm().HasProjectChanged)
                        AppUtil.GetMainForm().HasProjectChanged = true;

                    /* This is required if there is less number of playlist now
                     * and if the last playlist had more number of step thrn the
                     * other Playlist */
                    grdPlayList.Redim(_playList.Count + grdPlayList.FixedRows, PlayListColumnsCount);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                grdPlayList.Redraw = true;
                grdPlayList.Refresh();

                // Row 0 is the header; reselection falls back to the first data row.
                if (startRow <= 0)
                    startRow = 1;

                grdPlayList.Rows[startRow].Select = true;
                grdPlayList.Rows[startRow].Focus();
            }
        }

        /// <summary>
        /// True as soon as one selected data row holds a name, a volume or a tune; the header row
        /// is skipped.
        /// </summary>
        private bool SelectedRowsContainsData()
        {
            bool IsDataPresent = false;
            /* Get the list of selected rows into a range */
            SourceGrid2.Range range = grdPlayList.Selection.GetRange();
            for (int row = range.Start.Row; row <= range.End.Row; row++)
            {
                if (row > 0)
                    if (!IsEmptyPlayList((PlayList)_playList[row - 1]))
                {
                    IsDataPresent = true;
                    break;
                }
            }
            return IsDataPresent;
        }

        /// <summary>
        /// No focused cell means no editor can be open. Otherwise only the Name and Volume cells of
        /// the focused data row are checked, and a focus on the header row returns false.
        /// </summary>
        private bool IsCellEditing()
        {
            bool isEditing = false;

            SourceGrid2.Position cellPosition = grdPlayList.FocusCellPosition;
            if (cellPosition == SourceGrid2.Position.Empty)
                return isEditing;
            if (cellPosition.Row != 0 /* ignore the header */)
            {
                /* Get the control */
                /* First Name column */
                SourceGrid2.Cells.ICellVirtual ctrl = this.grdPlayList.GetCell(cellPosition.Row, (int)PLFields.Name);
                if (ctrl.IsEditing(new SourceGrid2.Position(cellPosition.Row, (int)PLFields.Name)))
                    isEditing = true;
                else
                {
                    /* Second Volume column */
                    ctrl = this.grdPlayList.GetCell(cellPosition.Row, (int)PLFields.Volume);
                    if (ctrl.IsEditing(new SourceGrid2.Position(cellPosition.Row, (int)PLFields.Volume)))
                        isEditing = true;
                }
            }
            return isEditing;
        }

        /// <summary>
        /// Rebuilds the playlist file from scratch. Every section is deleted, then each slot with
        /// tunes, a name or a volume is written as section plIndex + 1, and the file is saved once
        /// at the end. Empty slots therefore vanish from the file and reload as blank slots.
        /// </summary>
        private void SavePlayList()
        {
            /* Get the current Playlist File */
            _playListFile = AppUtil.GetActiveProject().GetPlaylistFile();

            /* Clear the Playlistfile */
            ClearPlayListFile();

            // Reads AppUtil.MaxPlayListSections entries, which both load paths add to _playList.
            for (int plIndex = 0; plIndex < AppUtil.MaxPlayListSections; plIndex++)
            {
                PlayList pl = (PlayList)_playList[plIndex];
                if ((pl.Tunes.Count > 0) || (pl.Name.Length > 0) || (pl.Volume.CompareTo(string.Empty) != 0))
                    AddPlayListToPlFile(plIndex + 1, pl);
            }

            _playListFile.Save();
        }

        /// <summary>
        /// Removes every section, so slots emptied since the last save do not survive in the file.
        /// </summary>
        private void ClearPlayListFile()
        {
            _playListFile.PlayList.DeleteAllCategories();
        }

        /// <summary>
        /// Deletes one slot's section, named with AppUtil.PlIdFmt and the 1-based slot number.
        /// </summary>
        private void RemovePlayListFromPlFile(int plSecNo)
        {
            _playListFile.PlayList.DeleteCategory(String.Format(AppUtil.PlIdFmt, plSecNo));
        }

        /// <summary>
        /// Writes one slot as a new section and also changes the in-memory slot, which is the same
        /// object SavePlayList passes in. An empty name becomes the default name, an empty volume
        /// becomes DefaultPLVolume, and an empty tune volume takes the playlist volume. After a
        /// save these values show in the grid.
        /// </summary>
        private void AddPlayListToPlFile(int plSecNo, PlayList obj)
        {
            /* Create a new Playlist */
            string keyId;

            /* YES! - We are building a new playlist file. */
            keyId = String.Format(AppUtil.PlIdFmt, plSecNo);

            /* Inorder to accomodate "3 Character alpha" we need to create new
             * playlist section always. As the file is create once per save request
             * the slot is free all the time. 0.5Sec performance degration is acceptable
             */
            _playListFile.PlayList.AddCategory(keyId);

            /* Check if it empty copy the default name */
            IsSetDefaultPlaylistNameIfEmpty(plSecNo);
            /* Update play list name */
            _playListFile.PlayList.AddValue(keyId, AppUtil.PlNameKey, obj.Name);

            /* Check if the VOLUME we recieved was NULL */
            if (obj.Volume == null)
                obj.Volume = DefaultPLVolume;

            /* Check whether the Volume we recieved an empty one */
            if (obj.Volume.Length == 0)
                obj.Volume = DefaultPLVolume;

            /* Update play list volume */
            _playListFile.PlayList.AddValue(keyId, AppUtil.PlVolumeKey, obj.Volume);

            // A slot with no tune list still keeps the name and volume written above.
            if (obj.Tunes == null)
                return;

            /* Save all the Steps */
            for (int plStepIndex = 0; plStepIndex < obj.Tunes.Count; plStepIndex++)
            {
                PlayItem tune = (PlayItem)obj.Tunes[plStepIndex];

                // Null entries are skipped without taking a key number, so the step keys still
                // follow list positions.
                if (tune == null)
                    continue;

                /* Build an array of Keys */
                string tuneKey = String.Format(AppUtil.PlTuneKeyFmt, plStepIndex + 1);
                string tuneVolKey = String.Format(AppUtil.PlTuneVolKeyFmt, plStepIndex + 1);
                string tuneBlankKey = String.Format(AppUtil.PlTuneBlankKeyFmt, plStepIndex + 1);

                // PlayNo is in FileNumFmt form, and the three digits at index 4 are the tune
                // number, stored without leading zeros: "CM000120" gives "012" and then "12".
                string val = Convert.ToInt32(tune.PlayNo.Substring(4, 3)).ToString();

                /* Update step Number */
                _playListFile.PlayList.AddValue(keyId, tuneKey, val);

                /* Check if the volume we recieved was NULL */
                if (tune.Volume == null)
                    tune.Volume = obj.Volume;

                /* Check whether the Volume we recieved an empty one */
                if (tune.Volume.Length == 0)
                    tune.Volume = obj.Volume;

                /* Update step volume */
                _playListFile.PlayList.AddValue(keyId, tuneVolKey, tune.Volume);

                /* Calculate Num Blank Time in frames */
                tune.CalculateNumBlankTime();

                /* Update blank time */
                _playListFile.PlayList.AddValue(keyId, tuneBlankKey, tune.NumBlankTime);
            }
        }

        /// <summary>
        /// Takes a message id, not display text; the id is looked up through AppUtil.GetMessage.
        /// </summary>
        private void SetStatusBarText(string msgId)
        {
            AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage(msgId);
        }

        /// <summary>
        /// Must run after _playList is filled, because the data templates are given that list and
        /// the grid is sized to AppUtil.MaxPlayListSections rows plus one header row.
        /// </summary>
        private void SetupPlayListView()
        {
            /* Columns count are fixed */
            _columnsData = new SourceGrid2.Cells.Virtual.CellVirtual[PlayListColumnsCount];
            _columnsHeader = new PlayListColumnHeaderTemplate[PlayListColumnsCount];

            /* Set headers for the grid */
            /* Fixed Rows */
            grdPlayList.FixedRows = 1;
            // There are no fixed columns; the Id column looks like a row header only through the
            // visual model set in SetupGridDataCells.
            grdPlayList.FixedColumns = 0;

            /* Redimension grid */
            grdPlayList.Redim(AppUtil.MaxPlayListSections + grdPlayList.FixedRows, _columnsData.Length);

            /* Setup data template for grid header */
            SetupGridHeader();

            /* Setup data template for Data cells in the Grid */
            SetupGridDataCells();

            /* Set grid specific model properties */
            SetGridProperties();

            /* Bind all the data templates to the grid */
            for (int i = 0; i < _columnsData.Length; i++)
            {
                _columnsData[i].BindToGrid(grdPlayList);
                _columnsHeader[i].BindToGrid(grdPlayList);
            }

            grdPlayList.Refresh();
        }

        /// <summary>
        /// Sets up play list cell template for the data
        /// </summary>
        private void SetupGridDataCells()
        {
            /**************************
             *     Index Column       *   
             **************************/
            _columnsData[(int)PLFields.Id] = new PlayListCellTemplate(this, PLFields.Id, _playList, typeof(string));
            // Id column: centred, read-only, drawn in the row-header style and given a button
            // behaviour.
            _columnsData[(int)PLFields.Id].TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            /* Non-Editable */
            _columnsData[(int)PLFields.Id].EditableMode = EditableMode.None;
            /* Set Model */
            _columnsData[(int)PLFields.Id].VisualModel = SourceGrid2.VisualModels.Header.RowHeader;
            /* Add Button Model */
            _columnsData[(int)PLFields.Id].Behaviors.Add(new SourceGrid2.BehaviorModels.Button());

            /**************************
             *      Name Column       *   
             **************************/
            _columnsData[(int)PLFields.Name] = new PlayListCellTemplate(this, PLFields.Name, _playList, typeof(string));
            _columnsData[(int)PLFields.Name].TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // Name edits open a plain text box on double-click or F2.
            EditorTextBox NameDataModel = new EditorTextBox(typeof(string));
            NameDataModel.EditableMode = EditableMode.DoubleClick | EditableMode.F2Key;
            _columnsData[(int)PLFields.Name].DataModel = NameDataModel;

            /***************************
            *     OP-Level Column      * 
            ****************************/
            _columnsData[(int)PLFields.Volume] = new PlayListCellTemplate(this, PLFields.Volume, _playList, typeof(string));
            _columnsData[(int)PLFields.Volume].TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;

            /* Set velues that will go into combo-box */
            string[] valueList = new string[] {"0","1","2","3","4","5","6","7","8","9"};

            /* Allow only Editor DropDown model - User can not enter values */
            SourceGrid2.DataModels.EditorComboBox anComboValueListString = new SourceGrid2.DataModels.EditorComboBox(typeof(string), valueList, true);
            // Volume edits open on double-click or F2. AllowNull lets the cell be left empty, and
            // an empty volume is saved as DefaultPLVolume.
            anComboValueListString.EditableMode = EditableMode.DoubleClick | EditableMode.F2Key;
            anComboValueListString.AllowNull = true;

            _columnsData[(int)PLFields.Volume].DataModel = anComboValueListString;

            /***************************
            *    EidtDlg Link Column    *   
            ****************************/
            _columnsData[(int)PLFields.EditLnk] = new PlayListCellLinkTemplate(this, PLFields.EditLnk);
            // The link column template is given only the form and its field; unlike the other
            // columns it gets no _playList or data type here.
            _columnsData[(int)PLFields.EditLnk].TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// Sets up play list cell header for header row
        /// </summary>
        private void SetupGridHeader()
        {
            // Header captions come from the message table; the link column has no caption.
            _columnsHeader[(int)PLFields.Id] = new PlayListColumnHeaderTemplate(AppUtil.GetMessage("ID_PL_ID"));
            _columnsHeader[(int)PLFields.Name] = new PlayListColumnHeaderTemplate(AppUtil.GetMessage("ID_PL_NAME"));
            _columnsHeader[(int)PLFields.Volume] = new PlayListColumnHeaderTemplate(AppUtil.GetMessage("ID_PL_OPLEVEL"));
            _columnsHeader[(int)PLFields.EditLnk] = new PlayListColumnHeaderTemplate(string.Empty);
        }

        /// <summary>
        /// Set Properties for Grid
        /// </summary>
        private void SetGridProperties()
        {
            /* This will allow only one row selection at a time */
            grdPlayList.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;
            // With row selection and multi-selection off, a selection range normally spans one
            // row, though the range loops elsewhere handle several.
            grdPlayList.Selection.EnableMultiSelection = false;

            /* Set columnn width */
            grdPlayList.Columns[0].Width = 60;
            // Column 0 is fixed at 60 pixels; the grid width less 80 is split 40/40/20 among the
            // others. For a 580-pixel grid: (580 - 80) * 40 / 100 = 200 for Name and for Volume,
            // and 100 for the link column.
            grdPlayList.Columns[1].Width = (grdPlayList.Width - 80) * 40 / 100;
            grdPlayList.Columns[2].Width = (grdPlayList.Width - 80) * 40 / 100;
            grdPlayList.Columns[3].Width = (grdPlayList.Width - 80) * 20 / 100;

            /* Make sure the column will take what is set */
            grdPlayList.Columns[0].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            grdPlayList.Columns[1].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            grdPlayList.Columns[2].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            grdPlayList.Columns[3].AutoSizeMode = SourceGrid2.AutoSizeMode.None;

            grdPlayList.AutoSizeView(true);
        }

        /// <summary>
        /// Only checks that the active project returns a PlFile object; it does not inspect the
        /// file's contents.
        /// </summary>
        private bool IsPLFileAvailable()
        {
            bool isFilePresent = true;

            /* Get the current Playlist File */
            FileManager.PlFile playListFile = AppUtil.GetActiveProject().GetPlaylistFile();

            /* Playlist file not there */
            if (playListFile == null)
                isFilePresent = false;

            return isFilePresent;
        }

        /// <summary>
        /// Refreshes the file's contents first so the check sees what is currently stored; a file
        /// with no sections counts as empty. It dereferences the PlFile without a null check, so
        /// Load calls it only after IsPLFileAvailable.
        /// </summary>
        private bool IsPLFileEmpty()
        {
            bool isEmptyFile = false;

            /* Get the current Playlist File */
            FileManager.PlFile playListFile = AppUtil.GetActiveProject().GetPlaylistFile();

            /* Refresh Content from the file */
            playListFile.Refresh();

            if (playListFile.PlayList.GetCategories().Length == 0)
                isEmptyFile = true;

            return isEmptyFile;
        }

        /// <summary>
        /// Starting from the empty list, adds exactly one entry for each slot number from 1 to
        /// AppUtil.MaxPlayListSections, blank when the section is missing. The entry just added is
        /// therefore always _playList[playListId - 1], and indexes stay aligned with section
        /// numbers.
        /// </summary>
        private void LoadPlayListInfo()
        {
            /* Get the current Playlist File */
            FileManager.INIFile playList = AppUtil.GetActiveProject().GetPlaylistFile().PlayList;
            string plName = string.Empty;
            string plVolume = string.Empty;
            string section = string.Empty;
            for (int playListId = 1; playListId <= AppUtil.MaxPlayListSections; playListId++)
            {
                /* Try to read section header if that fails
                 * you dont have one so you better crate it */
                section = String.Format(AppUtil.PlIdFmt, playListId);

                if (playList.ContainsCategory(section) == false)
                {
                    CreateBlankPlayList();
                    continue;
                }

                /* Read PlayList Name */
                plName = playList.GetValue(section, AppUtil.PlNameKey);
                // Missing keys come back as null and are kept as empty strings, which
                // IsEmptyPlayList treats as unset.
                if (plName == null)
                    plName = string.Empty;

                /* Read PlayList Volume */
                plVolume = playList.GetValue(section, AppUtil.PlVolumeKey);
                if (plVolume == null)
                    plVolume = string.Empty;
                else
                {
                    // A stored volume outside 0 to 9, for example 12, is replaced with
                    // DefaultPLVolume "9".
                    int volume = Convert.ToInt32(plVolume);
                    if ((volume < MinPlVolume) || (volume > MaxPlVolume))
                    {
                        plVolume = DefaultPLVolume;
                    }
                }

                /* Create a new Playlist class entry and add it to the _playList array list */
                _playList.Add(new PlayList(plName, plVolume));

                /* get all the steps from the PlayList File */
                LoadStepsOfPlayList(((PlayList)_playList[(playListId - 1)]).Tunes, playListId);
            }
        }

        /// <summary>
        /// The parameterless PlayList is what IsEmptyPlayList and the save filter rely on to mark a
        /// slot as unused.
        /// </summary>
        private void CreateBlankPlayList()
        {
            /* Create a new Playlist class entry and add it to the _playList array list */
            _playList.Add(new PlayList());
        }

        /// <summary>
        /// Used when the file has no sections at all; it adds one blank entry per slot.
        /// </summary>
        private void CreateBlankPlayLists()
        {
            for (int playListIndex = 0; playListIndex < AppUtil.MaxPlayListSections; playListIndex++)
            {
                CreateBlankPlayList();
            }
        }

        /// <summary>
        /// Reads tune keys 1 to AppUtil.MaxTunesInOnePlayList, and a missing key is skipped rather
        /// than stored. A section with tunes 1 and 3 therefore loads as a two-item list and is
        /// saved back as tunes 1 and 2.
        /// </summary>
        private void LoadStepsOfPlayList(System.Collections.ArrayList steps, int playListId)
        {
            /* Read PlayList Info */
            string keyId = String.Format(AppUtil.PlIdFmt, playListId);
            FileManager.INIFile playList = AppUtil.GetActiveProject().GetPlaylistFile().PlayList;

            /* Clear Tunes */
            steps.Clear();

            for (int tuneIndex = 1; tuneIndex <= AppUtil.MaxTunesInOnePlayList; tuneIndex++)
            {
                string tuneKey = String.Format(AppUtil.PlTuneKeyFmt, tuneIndex);
                string tune = playList.GetValue(keyId, tuneKey);

                /* Added this validation to not display Sow-Threshhold name. First it was viewing
                 * in patlayout and now TORNEVAN2.5 is using same threshhold key for Startup.exe */
                if (tune != null)
                {
                    /* Create a Tune object */
                    PlayItem tuneObj = new PlayItem();
                    // The stored number becomes a PlayNo, for example "7" gives "CM000070"; a
                    // non-numeric value makes Int32.Parse throw, which ends the load.
                    tuneObj.PlayNo = String.Format(FileNumFmt, Int32.Parse(tune));

                    /* Extract volume */
                    /* Create Tune Key Volume */
                    string tuneVolKey = String.Format(AppUtil.PlTuneVolKeyFmt, tuneIndex);
                    string tuneVol = playList.GetValue(keyId, tuneVolKey);
                    if (tuneVol == null)
                    {
                        tuneVol = DefaultStepVolume;
                    }
                    else if (tuneVol.Length == 0)
                        tuneVol = DefaultStepVolume;


                    else
                    {
                        int tuneVolInt = Convert.ToInt32(tuneVol);
                        // Out-of-range step volumes, for example 11, fall back to
                        // DefaultStepVolume "8"; values 0 to 10 are kept.
                        if ((tuneVolInt < MinPlStepVolume) || (tuneVolInt > MaxPlStepVolume))
                            tuneVol = DefaultStepVolume;
                    }

                    /* Update the 2nd member */
                    tuneObj.Volume = tuneVol;

                    /* Extract Blank time */
                    /* Create Tune Key Volume */
                    string tuneBlankKey = String.Format(AppUtil.PlTuneBlankKeyFmt, tuneIndex);
                    string tuneBlankTime = playList.GetValue(keyId, tuneBlankKey);
                    if (tuneBlankTime == null)
                        tuneBlankTime = DefaultBlankTime;

                    // Null and empty blank times both become DefaultBlankTime before the
                    // conversion below.
                    if (tuneBlankTime.Length == 0)
                        tuneBlankTime = DefaultBlankTime;

                    /* Update the 3rd member */
                    /* Update it in the form of numbers*/
                    tuneObj.NumBlankTime = tuneBlankTime;
                    /* And convert it to form of string*/
                    tuneObj.ConvertNumToTimeformat();

                    /* finally add the entry to the list */
                    steps.Add(tuneObj);
                }
            }
        }

        /// <summary>
        /// Appends to a slot's tune list by 0-based slot index, without the empty-PlayNo filtering
        /// that CopySteps applies.
        /// </summary>
        private void AddStepToPlayList(int playListIndex, PlayItem obj)
        {
            ((PlayList)_playList[playListIndex]).Tunes.Add(obj);
        }

        /// <summary>
        /// Invalidates the whole grid, so every visible cell is fetched again through the templates
        /// and shows the current _playList contents.
        /// </summary>
        private void RefreshPlayListView()
        {
            grdPlayList.InvalidateRange(grdPlayList.CompleteRange);
        }

        /// <summary>
        /// Copies the edit dialog's tunes into the slot, then clears the dialog's list so the
        /// reused dialog does not keep them.
        /// </summary>
        private void AcceptStepsChanges(int playListIndex)
        {
            CopySteps(_playListEditWnd.TunesList, ((PlayList)_playList[playListIndex]).Tunes);
            _playListEditWnd.TunesList.Clear();
        }

        /// <summary>
        /// Clears dest before copying, so dest ends up with only src's tunes. Items with an empty
        /// PlayNo are dropped, and each kept item is added as a new PlayItem built from it.
        /// </summary>
        private void CopySteps(System.Collections.ArrayList src, System.Collections.ArrayList dest)
        {
            dest.Clear();
            if (src.Count == 0)
                return;

            for (int i = 0; i < src.Count; i++)
            {
                PlayItem tune = (PlayItem)src[i];
                if (tune.PlayNo.Length != 0)
                    dest.Add(new PlayItem(tune));
            }
        }
        /// <summary>
        /// Returns true only when it filled in a default name, so callers can later undo or record
        /// that change. plId is 1-based: slot 5 reads _playList[4] and, if unnamed, becomes "P005".
        /// </summary>
        private bool IsSetDefaultPlaylistNameIfEmpty(int plId)
        {
            bool nameSet = false;
            PlayList pl = (PlayList)_playList[plId - 1];

            /* Check if it empty copy the default name */
            if (pl.Name == null)
            {
                pl.Name = string.Format(PlNameFmt, plId);
                nameSet = true;
            }
            else
                if (pl.Name == String.Empty)
            {
                pl.Name = string.Format(PlNameFmt, plId);
                nameSet = true;
            }

            return nameSet;
        }

        /// <summary>
        /// Undoes IsSetDefaultPlaylistNameIfEmpty for a 1-based slot number.
        /// </summary>
        private void SetEmptyPlaylistName(int plId)
        {
            PlayList pl = (PlayList)_playList[plId - 1];
            pl.Name = string.Empty;
        }

        /// <summary>
        /// plId is the 1-based slot number, which equals the grid row index. The dialog works on
        /// its own tune list and copies back to the slot only when it returns OK and reports
        /// changes.
        /// </summary>
        public void SpawnPlayListEdit(int plId)
        {
            try
            {
                int plIndex = plId - 1;
                if (_playListEditWnd == null)
                {
                    _playListEditWnd = new PlayListEdit();
                    _playListEditWnd.PlayListCreationWnd = this;
                }

                // Fills the dialog's own list, so changes made there reach the slot only through
                // AcceptStepsChanges.
                CopySteps(((PlayList)_playList[plIndex]).Tunes, _playListEditWnd.TunesList);
                /* This is an ugly hack but this is the way to do it for the time being */
                bool hasNameNotExisted = IsSetDefaultPlaylistNameIfEmpty(plId);
                _playListEditWnd.PlayListName = ((PlayList)_playList[plIndex]).Name;
                _playListEditWnd.PlayListVolume = ((PlayList)_playList[plIndex]).Volume;
                _playListEditWnd.PlayListIndex = plIndex;

                // On any result other than OK, a default name that was assigned only for display
                // is cleared again, leaving the slot as it was.
                if (_playListEditWnd.ShowDialog(this) != DialogResult.OK)
                {
                    if (hasNameNotExisted)
                    {
                        SetEmptyPlaylistName(plId);
                        RefreshPlayListView();
                    }
                }
                else
                {
                    if (_playListEditWnd.IsDirty)
                    {
                        ((PlayList)_playList[plIndex]).Name = _playListEditWnd.PlayListName;
                        // Re-applies the default in case the dialog returned an empty name.
                        IsSetDefaultPlaylistNameIfEmpty(plId);
                        ((PlayList)_playList[plIndex]).Volume = _playListEditWnd.PlayListVolume;
                        AcceptStepsChanges(plIndex);
                        DirtyForm = true;
                        if (!AppUtil.GetMainForm().HasProjectChanged)
                            AppUtil.GetMainForm().HasProjectChanged = true;
                    }
                    /* Order is very important do this only after the above save was
                     * done. This is required because, if all the operation is carried out and
                     * main animview is not refreshed as the user selected CANCEL then
                     * nodirty check and hence the data will not be saved when the animview is closed */
                    if (hasNameNotExisted)
                    {
                        if (!DirtyForm)
                            DirtyForm = true;

                        if (!AppUtil.GetMainForm().HasProjectChanged)
                            AppUtil.GetMainForm().HasProjectChanged = true;
                    }

                }
            }
            catch (Exception e)
            {
                // Errors are only logged; the finally still refreshes the grid and the menus for
                // this slot.
                ErrorLog.Write(LogType.FILE, e.Message);
            }
            finally
            {
                RefreshPlayListView();
                UpdateMenuItemStatusOfPlayList(plId - 1);
                UpdatePasteStatus();
            }
        }

        /// <summary>
        /// Public so code holding this form can mark it changed without going through the edit
        /// paths here.
        /// </summary>
        public void SetDirty()
        {
            DirtyForm = true;
        }

        /// <summary>
        /// playListIndex is 0-based, unlike the plId used by SpawnPlayListEdit.
        /// </summary>
        public String GetPLVolume(int playListIndex)
        {
            return ((PlayList)_playList[playListIndex]).Volume;
        }

        /// <summary>
        /// Sets Cut, Copy, Delete and the main edit menu from whether the single slot at plIndex
        /// (0-based) is empty.
        /// </summary>
        public void UpdateMenuItemStatusOfPlayList(int plIndex)
        {
            PlayList pl = (PlayList)_playList[plIndex];

            if (IsEmptyPlayList(pl))
            {
                EnableContextMenuItems(false);
                AppUtil.GetMainForm().DisableEditMenu(true);
            }
            else
            {
                EnableContextMenuItems(true);
                AppUtil.GetMainForm().DisableEditMenu(false);
            }
        }

        /// <summary>
        /// Updates the main form's paste menu and the context menu's Paste item from the same
        /// clipboard count.
        /// </summary>
        public void UpdatePasteStatus()
        {
            if (_clipBoard.Count == 0)
                AppUtil.GetMainForm().DisablePasteMenu();
            else
                AppUtil.GetMainForm().EnablePasteMenu();

            /* This is done seperately because this will have to
             * be executed even then the previous block is not run */
            if (_clipBoard.Count == 0)
                mnuPaste.Enabled = false;
            else
                mnuPaste.Enabled = true;
        }
        #endregion

    }
}
