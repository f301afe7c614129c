/*
 * Edits one playlist in a modal dialog: the name box and volume list sit above a virtual grid that
 * keeps no cell objects per row. GettingCell hands out one shared header cell per column for row 0
 * and one shared data cell per column for every other row, and each data cell reads and writes the
 * tune at its grid row less the header row. The owner sets PlayListCreationWnd, PlayListIndex, the
 * name, the volume and TunesList's contents before showing the dialog, and OnVisibleChanged then
 * sizes the grid to the list and clears the changed flag. Add, Remove and cell edits change
 * TunesList in place and set the flag, and OK checks the name before closing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid2;
using SourceGrid2.Cells.Virtual;
using SourceGrid2.DataModels;

namespace TORNEVAN
{
    /// <summary>
    /// Dialog that edits one playlist: its name, its volume and its tunes. PlayListCreation creates
    /// it once, fills it for a slot before each showing, and takes the name, the volume and
    /// TunesList back when it returns OK.
    /// </summary>
    public class PlayListEdit : System.Windows.Forms.Form
    {
        /// <summary>
        /// The header and data arrays are indexed by the PLEditFields values cast to int, so those
        /// values must lie in 0 to 3.
        /// </summary>
        private const int TuneColumnsCount = 4;

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblVolume;
        private System.Windows.Forms.ComboBox cmbVolume;
        private SourceGrid2.GridVirtual grdTunes;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Holds PlayItem objects, as TuneAt casts them; grid row r shows item r - 1.
        /// </summary>
        private System.Collections.ArrayList _tunesList = new System.Collections.ArrayList();
        private PlayListCreation _playListCreationWnd = null;
        private int _playListIndex = 0;
        /// <summary>
        /// Set by the name and volume controls, Add, Remove and any accepted cell edit.
        /// </summary>
        private bool _dirty = false;
        private PlayListColumnHeaderTemplate[] _columnsHeader;
        private CellVirtual[] _columnsData;

        #region Properties

        public PlayListCreation PlayListCreationWnd
        {
            set { _playListCreationWnd = value; }
        }

        /// <summary>
        /// The tunes being edited. The caller fills it with copies before showing the dialog.
        /// </summary>
        public System.Collections.ArrayList TunesList
        {
            get { return _tunesList; }
        }

        public string PlayListName
        {
            get { return txtName.Text; }
            set { txtName.Text = value; }
        }

        /// <summary>
        /// "0" to "9", or empty when the playlist has no volume of its own.
        /// </summary>
        public string PlayListVolume
        {
            get { return cmbVolume.Text; }
            // IndexOf gives -1 for a value that is not in the list, and Math.Max turns that into
            // 0, the empty entry, so an unknown volume such as "12" shows as no volume.
            set { cmbVolume.SelectedIndex = Math.Max(cmbVolume.Items.IndexOf(value), 0); }
        }

        /// <summary>
        /// 0-based slot of the playlist being edited.
        /// </summary>
        public int PlayListIndex
        {
            set { _playListIndex = value; }
        }

        /// <summary>
        /// True when the name, the volume or a tune was changed since the dialog was shown.
        /// </summary>
        public bool IsDirty
        {
            get { return _dirty; }
        }

        #endregion

        public PlayListEdit()
        {
            InitializeComponent();
            SetupTunesView();
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblVolume = new System.Windows.Forms.Label();
            this.cmbVolume = new System.Windows.Forms.ComboBox();
            this.grdTunes = new SourceGrid2.GridVirtual();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();

            this.lblName.Location = new Point(12, 15);
            this.lblName.Size = new Size(60, 20);
            this.lblName.Text = AppUtil.GetMessage("ID_PL_NAME");
            this.txtName.Location = new Point(76, 12);
            this.txtName.Size = new Size(180, 20);
            this.txtName.TextChanged += new EventHandler(this.Value_Changed);
            this.lblVolume.Location = new Point(270, 15);
            this.lblVolume.Size = new Size(60, 20);
            this.lblVolume.Text = AppUtil.GetMessage("ID_PL_OPLEVEL");
            this.cmbVolume.Location = new Point(334, 12);
            this.cmbVolume.Size = new Size(74, 21);
            this.cmbVolume.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbVolume.Items.Add(string.Empty);
            for (int volume = PlayListCreation.MinPlVolume; volume <= PlayListCreation.MaxPlVolume; volume++)
                this.cmbVolume.Items.Add(volume.ToString());
            this.cmbVolume.SelectedIndexChanged += new EventHandler(this.Value_Changed);

            this.grdTunes.Location = new Point(12, 44);
            this.grdTunes.Size = new Size(396, 300);
            this.grdTunes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdTunes.BorderStyle = BorderStyle.FixedSingle;
            this.grdTunes.GettingCell += new SourceGrid2.PositionEventHandler(this.grdTunes_GettingCell);

            this.btnAdd.Location = new Point(12, 356);
            this.btnAdd.Size = new Size(80, 26);
            this.btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnAdd.Text = AppUtil.GetMessage("ID_PLE_ADD");
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnRemove.Location = new Point(98, 356);
            this.btnRemove.Size = new Size(80, 26);
            this.btnRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnRemove.Text = AppUtil.GetMessage("ID_PLE_REMOVE");
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.btnOK.Location = new Point(242, 356);
            this.btnOK.Size = new Size(80, 26);
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Text = AppUtil.GetMessage("ID_PLE_OK");
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(328, 356);
            this.btnCancel.Size = new Size(80, 26);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Text = AppUtil.GetMessage("ID_STG_CANCEL");
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(420, 394);
            this.Controls.AddRange(new Control[] { lblName, txtName, lblVolume, cmbVolume, grdTunes, btnAdd, btnRemove, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlayListEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Sets up the tune grid: a header row, then one row a tune with its number, tune file,
        /// volume and blank time.
        /// </summary>
        private void SetupTunesView()
        {
            _columnsHeader = new PlayListColumnHeaderTemplate[TuneColumnsCount];
            _columnsHeader[(int)PLEditFields.Id] = new PlayListColumnHeaderTemplate(AppUtil.GetMessage("ID_PL_ID"));
            _columnsHeader[(int)PLEditFields.FileNo] = new PlayListColumnHeaderTemplate(AppUtil.GetMessage("ID_PLE_TUNE"));
            _columnsHeader[(int)PLEditFields.Volume] = new PlayListColumnHeaderTemplate(AppUtil.GetMessage("ID_PL_OPLEVEL"));
            _columnsHeader[(int)PLEditFields.Blank] = new PlayListColumnHeaderTemplate(AppUtil.GetMessage("ID_PLE_BLANK"));

            _columnsData = new CellVirtual[TuneColumnsCount];
            // Not editable and drawn as a row header, so the tune number cannot be changed.
            _columnsData[(int)PLEditFields.Id] = new TuneCellTemplate(this, PLEditFields.Id, SourceGrid2.Utility.CreateDataModel(typeof(int)));
            _columnsData[(int)PLEditFields.Id].EditableMode = EditableMode.None;
            _columnsData[(int)PLEditFields.Id].VisualModel = SourceGrid2.VisualModels.Header.RowHeader;
            _columnsData[(int)PLEditFields.Id].Behaviors.Add(new SourceGrid2.BehaviorModels.Button());

            // The tune number is picked from 0 to PlayListCreation.MaxCMFiles in steps of 1.
            _columnsData[(int)PLEditFields.FileNo] = new TuneCellTemplate(this, PLEditFields.FileNo,
                new EditorNumericUpDown(typeof(int), PlayListCreation.MaxCMFiles, 0, 1));

            // Entry i holds MinPlStepVolume + i, so the list runs from the lowest step volume to
            // the highest, both included.
            string[] volumes = new string[PlayListCreation.MaxPlStepVolume - PlayListCreation.MinPlStepVolume + 1];
            for (int volume = PlayListCreation.MinPlStepVolume; volume <= PlayListCreation.MaxPlStepVolume; volume++)
                volumes[volume - PlayListCreation.MinPlStepVolume] = volume.ToString();
            _columnsData[(int)PLEditFields.Volume] = new TuneCellTemplate(this, PLEditFields.Volume,
                new EditorComboBox(typeof(string), volumes, true));

            _columnsData[(int)PLEditFields.Blank] = new TuneCellTemplate(this, PLEditFields.Blank, new EditorTextBox(typeof(string)));

            grdTunes.FixedRows = 1;
            grdTunes.FixedColumns = 0;
            // Only the header row exists until the dialog is shown and RefreshTunesView adds one
            // row per tune.
            grdTunes.Redim(grdTunes.FixedRows, TuneColumnsCount);
            grdTunes.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;
            for (int i = 0; i < TuneColumnsCount; i++)
            {
                if (i != (int)PLEditFields.Id)
                {
                    _columnsData[i].TextAlignment = ContentAlignment.MiddleLeft;
                    _columnsData[i].EditableMode = EditableMode.DoubleClick | EditableMode.F2Key;
                }
                else
                {
                    _columnsData[i].TextAlignment = ContentAlignment.MiddleCenter;
                }
                // Binding gives each template the grid it serves; TuneAt reads the header row
                // count through it.
                _columnsData[i].BindToGrid(grdTunes);
                _columnsHeader[i].BindToGrid(grdTunes);
                grdTunes.Columns[i].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            }
            grdTunes.Columns[(int)PLEditFields.Id].Width = 50;
            grdTunes.Columns[(int)PLEditFields.FileNo].Width = 110;
            grdTunes.Columns[(int)PLEditFields.Volume].Width = 90;
            grdTunes.Columns[(int)PLEditFields.Blank].Width = 120;
        }

        private void grdTunes_GettingCell(object sender, SourceGrid2.PositionEventArgs e)
        {
            // Every data row shares the column's single cell, which is why GetValue and SetValue
            // find the tune from the position they are given.
            if (e.Position.Row == 0)
                e.Cell = _columnsHeader[e.Position.Column];
            else
                e.Cell = _columnsData[e.Position.Column];
        }

        /// <summary>
        /// Each showing starts unchanged, with the grid sized to the tunes it was given.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Hiding the dialog also lands here; returning keeps TunesList and the flag as they
            // are for the owner to read after the dialog closes.
            if (!this.Visible)
                return;

            // The slot is shown 1-based with PlIdFmt, so index 6 gives "007", the id the playlist
            // screen shows.
            this.Text = AppUtil.GetMessage("ID_PLE_TITLE") + " " + String.Format(AppUtil.PlIdFmt, _playListIndex + 1);
            RefreshTunesView();
            // Setting the name and volume before showing has already raised Value_Changed, so the
            // flag is cleared only once the dialog is visible.
            _dirty = false;
        }

        private void RefreshTunesView()
        {
            grdTunes.Selection.Clear();
            // One row per tune plus the header: three tunes give four rows.
            grdTunes.Redim(_tunesList.Count + grdTunes.FixedRows, TuneColumnsCount);
            grdTunes.Refresh();
            // Add stops at MaxTunesInOnePlayList tunes; Remove needs at least one tune.
            btnAdd.Enabled = _tunesList.Count < AppUtil.MaxTunesInOnePlayList;
            btnRemove.Enabled = _tunesList.Count > 0;
        }

        private void Value_Changed(object sender, EventArgs e)
        {
            _dirty = true;
        }

        /// <summary>
        /// Adds tune 0 at the end, with the playlist's volume and no blank time.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Repeats the button's own limit, so the list never grows past the maximum.
            if (_tunesList.Count >= AppUtil.MaxTunesInOnePlayList)
                return;

            // The new tune takes the owner's volume for this slot, so PlayListCreationWnd must be
            // set before Add is clicked.
            _tunesList.Add(new PlayItem(String.Format(PlayListCreation.FileNumFmt, 0),
                _playListCreationWnd.GetPLVolume(_playListIndex), PlayListCreation.DefaultBlankTimeClk));
            _dirty = true;
            RefreshTunesView();
            // The new tune is the last one, and with the header row its grid row equals the tune
            // count: five tunes put it on row 5.
            grdTunes.Rows[_tunesList.Count].Focus();
            grdTunes.Rows[_tunesList.Count].Select = true;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // An edit left open is committed while the rows still match their tunes, before any
            // are removed.
            StopEditing();
            // Removed from the last selected row up, so the indexes still to remove stay valid.
            for (int i = grdTunes.Selection.SelectedRows.Length - 1; i >= 0; i--)
            {
                // The header row gives -1 here and is skipped.
                int tuneIndex = grdTunes.Selection.SelectedRows[i].Index - grdTunes.FixedRows;
                if (tuneIndex >= 0)
                {
                    _tunesList.RemoveAt(tuneIndex);
                    _dirty = true;
                }
            }
            RefreshTunesView();
        }

        /// <summary>
        /// The name follows the rules of the playlist screen's inline edit; a refused name keeps
        /// the dialog open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits an open cell edit so its value reaches TunesList before the name is checked
            // and the dialog closes.
            StopEditing();
            if (!AppUtil.ASCIIHWKatakana(PlayListName))
            {
                MessageBox.Show(this, AppUtil.GetMessage("ID_ONLY_ENG_HWK"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Length counts characters, so each half-width katakana counts as one.
            if (PlayListName.Length > AppUtil.PlayListNameLen)
            {
                MessageBox.Show(this, String.Format(AppUtil.GetMessage("ERR_PL_NAME_TOO_LONG"), AppUtil.PlayListNameLen),
                    AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Setting DialogResult on a modal dialog closes it and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Commits an edit still open in the focused row.
        /// </summary>
        private void StopEditing()
        {
            Position cellPosition = grdTunes.FocusCellPosition;
            // A focus on the header row, or no focus, gives a row below FixedRows and leaves
            // nothing to commit.
            if (cellPosition.Row < grdTunes.FixedRows)
                return;

            for (int column = 0; column < TuneColumnsCount; column++)
            {
                SourceGrid2.Cells.ICellVirtual cell = grdTunes.GetCell(cellPosition.Row, column);
                if (cell.IsEditing(new Position(cellPosition.Row, column)))
                    cell.EndEdit(false);
            }
        }

        /// <summary>
        /// Data cell of a tune column. It reads and writes the tune of its row, which is the grid
        /// row less the header row.
        /// </summary>
        private class TuneCellTemplate : CellVirtual
        {
            private PlayListEdit _editWnd;
            private PLEditFields _column;

            public TuneCellTemplate(PlayListEdit editWnd, PLEditFields column, DataModelBase dataModel)
            {
                _editWnd = editWnd;
                _column = column;
                DataModel = dataModel;
            }

            private PlayItem TuneAt(Position position)
            {
                // Grid row 1 holds tune 0.
                return (PlayItem)_editWnd._tunesList[position.Row - Grid.FixedRows];
            }

            public override object GetValue(Position position)
            {
                PlayItem tune = TuneAt(position);
                switch (_column)
                {
                    case PLEditFields.Id:
                        // The grid row itself is the 1-based tune number.
                        return position.Row;
                    case PLEditFields.FileNo:
                        // PlayNo is "CM00nnn0", so the tune number is the three characters at 4.
                        return Convert.ToInt32(tune.PlayNo.Substring(4, 3));
                    case PLEditFields.Volume:
                        return tune.Volume;
                    default:
                        return tune.BlankTime;
                }
            }

            public override void SetValue(Position position, object value)
            {
                PlayItem tune = TuneAt(position);
                switch (_column)
                {
                    case PLEditFields.FileNo:
                        // Written with FileNumFmt, as btnAdd writes it, so the fixed offsets
                        // GetValue reads stay in place.
                        tune.PlayNo = String.Format(PlayListCreation.FileNumFmt, (int)value);
                        break;
                    case PLEditFields.Volume:
                        tune.Volume = (string)value;
                        break;
                    case PLEditFields.Blank:
                        // The text goes through the tune's own conversions, which keep whole
                        // tenths of a second: "1:30:550" becomes "01:30:500". Text that is no
                        // time, or a negative one, is refused and the old time kept.
                        PlayItem check = new PlayItem(tune.PlayNo, tune.Volume, (string)value);
                        try
                        {
                            check.CalculateNumBlankTime();
                        }
                        catch (FormatException)
                        {
                            return;
                        }
                        catch (OverflowException)
                        {
                            return;
                        }
                        // A negative count of time is refused like text that is no time.
                        if (Convert.ToInt32(check.NumBlankTime) < 0)
                            return;
                        check.ConvertNumToTimeformat();
                        tune.BlankTime = check.BlankTime;
                        break;
                    default:
                        // The Id column falls here; nothing is stored and the dialog is not marked
                        // as changed.
                        return;
                }
                // The flag lives on the dialog because every row shares this one cell object.
                _editWnd._dirty = true;
                OnValueChanged(new PositionEventArgs(position, this));
            }
        }
    }
}
