/*
 * A dialog that edits the settings tied to one start number: playlist, output destinations 1 to 4,
 * repetition mode and count, interval time, shuffle and emergency. The caller sets the properties
 * before the form loads. StartNumberEdit_Load translates the labels, fills the lists and copies
 * the stored values into the controls, and it wires several change handlers only after the initial
 * values are in place. Picking a playlist runs EnableScreen, which passes through SetOutputAccess
 * and SetReproductionAccess. OK compares every control with its stored value, writes back the
 * differences and reports any change through DirtyKeyData.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ErrorLogger;
using FileManager;
using System.Text;

namespace TORNEVAN
{
	/// <summary>
	/// Summary description for StartNumberEdit.
	/// </summary>
	public class StartNumberEdit : System.Windows.Forms.Form
	{
		System.ComponentModel.Container components = null;
		/// <summary>
		/// Number of numbered playlist entries; with _playlistFormat they appear as "001" through
		/// "999" after the none entry and any special entry.
		/// </summary>
		private const int _playllistCount   = 999;
		private const string _playlistFormat = "{0:000}";
		/// <summary>
		/// Text of the first playlist entry, meaning no playlist. Load sets it to empty, and
		/// selecting it disables every other setting.
		/// </summary>
		private string _noneDisplay         = String.Empty;
		/// <summary>
		/// Separates output numbers in OutputDest, as in "1,3".
		/// </summary>
		private const char _outputDestSeperator = ',';
		/// <summary>
		/// In direct mode these start numbers add one special playlist entry: 11 delete, 12 record,
		/// 15 stop, and 14 stop only when the output mode is the dual text.
		/// </summary>
		private const int _stopStrtNo1      = 15;
		private const int _stopStrtNo2      = 14;
		private const int _delStrtNo        = 11;
		private const int _recStrtNo        = 12; 
		// Screen label control
		private System.Windows.Forms.Label  lblStartNo;
		// Screen group box controls
		private System.Windows.Forms.GroupBox grpOPDest;
		private System.Windows.Forms.CheckBox chkOP1;
		private System.Windows.Forms.CheckBox chkOP2;
		private System.Windows.Forms.CheckBox chkOP3;
		private System.Windows.Forms.CheckBox chkOP4;
		private System.Windows.Forms.Label  lblRepMode;
		private System.Windows.Forms.ComboBox  cmbRepMode;
		private System.Windows.Forms.Label  lblRepFreq;
		private System.Windows.Forms.Label  lblTimeInt;
		private System.Windows.Forms.Label  lblMin;
		private System.Windows.Forms.Label  lblShuffle;
		private System.Windows.Forms.ComboBox  cmbShuffle;
		private System.Windows.Forms.Label  lblEmergency;
		private System.Windows.Forms.ComboBox  cmbEmergency;
		// Screen button controls
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.GroupBox grpGroup;
		// Screen button controls

		private System.Windows.Forms.Button btnCancel;
		// Screen input controls
		private System.Windows.Forms.NumericUpDown updMin;
		private System.Windows.Forms.NumericUpDown updSec; 
		private System.Windows.Forms.ComboBox  cmbPlayList;
		private System.Windows.Forms.Label  lblPlayListName;
		private System.Windows.Forms.Label  lblSec;
		// Screen local variables
		private bool                        _dirty        = false;
		/// <summary>
		/// Chooses which translated title and start number label Load shows.
		/// </summary>
		private bool                        _controlIPEdit;
		private bool                        _directMode;
		/// <summary>
		/// Compared against translated texts (unitary, dual, 4 unitary) to decide which output
		/// boxes can be used.
		/// </summary>
		private string                      _outputMode;
		/// <summary>
		/// Only read in Load, for the label and for the special playlist entries.
		/// </summary>
		private int                         _startNumber;
		private string                      _playlistName;
		private string                      _outputDest;
		/// <summary>
		/// The combo-backed strings hold the shown item text; empty means the setting is off or was
		/// never set.
		/// </summary>
		private string                      _repMode;
		private string                      _repFreq;
		/// <summary>
		/// -1 (_minNullVal) means no interval is stored; seconds are then not used.
		/// </summary>
		private int                         _min;
		private int                         _sec;
		private string                      _shuffle;
		private string                      _emergency;
		
		
		/// <summary>
		/// True only if OK changed at least one stored value; Cancel leaves it false because Load
		/// resets it.
		/// </summary>
		public bool DirtyKeyData
		{
			get{ return _dirty; }
		}
		/// <summary>
		/// These write-only inputs are read only in Load, so they must be set before the form
		/// loads.
		/// </summary>
		public bool ControlIPEdit
		{
			set{ _controlIPEdit = value; }
		}
		public bool DirectMode
		{
			set{ _directMode = value; }
		}
		public string OutputMode
		{
			set{ _outputMode = value; }
		}
		public int StartNumber
		{
			set{ _startNumber = value; }
		}
		public string PlaylistName
		{
			get{ return _playlistName; }
			set{ _playlistName = value; }
		}
		/// <summary>
		/// Comma-separated output numbers such as "1,2". Load parses each item as an integer and
		/// ignores numbers outside 1 to 4.
		/// </summary>
		public string OutputDest
		{
			get{ return _outputDest; }
			set{ _outputDest = value; }
		}
		public string RepMode
		{
			get{ return _repMode; }
			set{ _repMode = value; }
		}
		public string RepFreq
		{
			get{ return _repFreq; }
			set{ _repFreq = value; }
		}
		/// <summary>
		/// -1 on input shows 0:00; on output, -1 means the interval fields were disabled.
		/// </summary>
		public int TimeIntMin
		{
			get{ return _min; }
			set{ _min = value; }
		}
		public int TimeIntSec
		{
			get{ return _sec; }
			set{ _sec = value; }
		}
		public string Shuffle
		{
			get{ return _shuffle; }
			set{ _shuffle = value; }
		}
		public string Emergency
		{
			get{ return _emergency; }
			set{ _emergency = value; }
		}

		/// <summary>
		/// The settings fields start empty or zero; _controlIPEdit keeps its default false unless
		/// the caller sets it.
		/// </summary>
		public StartNumberEdit()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			//
			// Initialise the local class fields
			//
			_dirty        = false;
			_directMode   = false;
			_outputMode   = String.Empty;
			_startNumber  = 0;
			_playlistName = String.Empty;
			_outputDest   = String.Empty;
			_repMode      = String.Empty;
			_repFreq      = String.Empty;
			_min          = 0;
			_sec          = 0;
			_shuffle      = String.Empty;
			_emergency    = String.Empty;
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Positions and texts come from the resource file. Minutes range 0 to 99; seconds range 0
		/// to 50 in steps of 10. Cancel is the form's CancelButton, and OK closes the form by
		/// itself.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartNumberEdit));
			this.lblStartNo = new System.Windows.Forms.Label();
			this.grpOPDest = new System.Windows.Forms.GroupBox();
			this.chkOP4 = new System.Windows.Forms.CheckBox();
			this.chkOP3 = new System.Windows.Forms.CheckBox();
			this.chkOP2 = new System.Windows.Forms.CheckBox();
			this.chkOP1 = new System.Windows.Forms.CheckBox();
			this.lblRepMode = new System.Windows.Forms.Label();
			this.cmbRepMode = new System.Windows.Forms.ComboBox();
			this.lblRepFreq = new System.Windows.Forms.Label();
			this.lblTimeInt = new System.Windows.Forms.Label();
			this.updMin = new System.Windows.Forms.NumericUpDown();
			this.updSec = new System.Windows.Forms.NumericUpDown();
			this.lblMin = new System.Windows.Forms.Label();
			this.lblSec = new System.Windows.Forms.Label();
			this.lblShuffle = new System.Windows.Forms.Label();
			this.cmbShuffle = new System.Windows.Forms.ComboBox();
			this.lblEmergency = new System.Windows.Forms.Label();
			this.cmbEmergency = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.grpGroup = new System.Windows.Forms.GroupBox();
			this.cmbRepFreq = new System.Windows.Forms.ComboBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.cmbPlayList = new System.Windows.Forms.ComboBox();
			this.lblPlayListName = new System.Windows.Forms.Label();
			this.grpOPDest.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.updMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updSec)).BeginInit();
			this.grpGroup.SuspendLayout();
			this.SuspendLayout();
			
			resources.ApplyResources(this.lblStartNo, "lblStartNo");
			this.lblStartNo.Name = "lblStartNo";
			// 
			// grpOPDest
			// 
			resources.ApplyResources(this.grpOPDest, "grpOPDest");
			this.grpOPDest.Controls.Add(this.chkOP4);
			this.grpOPDest.Controls.Add(this.chkOP3);
			this.grpOPDest.Controls.Add(this.chkOP2);
			this.grpOPDest.Controls.Add(this.chkOP1);
			this.grpOPDest.Name = "grpOPDest";
			this.grpOPDest.TabStop = false;
			// 
			// chkOP4
			// 
			resources.ApplyResources(this.chkOP4, "chkOP4");
			this.chkOP4.Name = "chkOP4";
			// 
			// chkOP3
			// 
			resources.ApplyResources(this.chkOP3, "chkOP3");
			this.chkOP3.Name = "chkOP3";
			// 
			// chkOP2
			// 
			resources.ApplyResources(this.chkOP2, "chkOP2");
			this.chkOP2.Name = "chkOP2";
			// 
			// chkOP1
			// 
			resources.ApplyResources(this.chkOP1, "chkOP1");
			this.chkOP1.Name = "chkOP1";
			// 
			// lblRepMode
			// 
			resources.ApplyResources(this.lblRepMode, "lblRepMode");
			this.lblRepMode.Name = "lblRepMode";
			// 
			// cmbRepMode
			// 
			resources.ApplyResources(this.cmbRepMode, "cmbRepMode");
			this.cmbRepMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRepMode.Name = "cmbRepMode";
			// 
			// lblRepFreq
			// 
			resources.ApplyResources(this.lblRepFreq, "lblRepFreq");
			this.lblRepFreq.Name = "lblRepFreq";
			// 
			// lblTimeInt
			// 
			resources.ApplyResources(this.lblTimeInt, "lblTimeInt");
			this.lblTimeInt.Name = "lblTimeInt";
			// 
			// updMin
			// 
			resources.ApplyResources(this.updMin, "updMin");
			this.updMin.Maximum = new decimal(new int[] {
																				99,
																				0,
																				0,
																				0});
			this.updMin.Name = "updMin";
			// 
			// updSec
			// 
			resources.ApplyResources(this.updSec, "updSec");
			this.updSec.Increment = new decimal(new int[] {
																				10,
																				0,
																				0,
																				0});
			this.updSec.Maximum = new decimal(new int[] {
																				50,
																				0,
																				0,
																				0});
			this.updSec.Name = "updSec";
			// 
			// lblMin
			// 
			resources.ApplyResources(this.lblMin, "lblMin");
			this.lblMin.Name = "lblMin";
			// 
			// lblSec
			// 
			resources.ApplyResources(this.lblSec, "lblSec");
			this.lblSec.Name = "lblSec";
			// 
			// lblShuffle
			// 
			resources.ApplyResources(this.lblShuffle, "lblShuffle");
			this.lblShuffle.Name = "lblShuffle";
			// 
			// cmbShuffle
			// 
			resources.ApplyResources(this.cmbShuffle, "cmbShuffle");
			this.cmbShuffle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbShuffle.Name = "cmbShuffle";
			// 
			// lblEmergency
			// 
			resources.ApplyResources(this.lblEmergency, "lblEmergency");
			this.lblEmergency.Name = "lblEmergency";
			// 
			// cmbEmergency
			// 
			resources.ApplyResources(this.cmbEmergency, "cmbEmergency");
			this.cmbEmergency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbEmergency.Name = "cmbEmergency";
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// grpGroup
			// 
			resources.ApplyResources(this.grpGroup, "grpGroup");
			this.grpGroup.Controls.Add(this.cmbRepFreq);
			this.grpGroup.Controls.Add(this.lblSec);
			this.grpGroup.Controls.Add(this.lblEmergency);
			this.grpGroup.Controls.Add(this.lblShuffle);
			this.grpGroup.Controls.Add(this.updMin);
			this.grpGroup.Controls.Add(this.cmbEmergency);
			this.grpGroup.Controls.Add(this.cmbShuffle);
			this.grpGroup.Controls.Add(this.updSec);
			this.grpGroup.Controls.Add(this.lblTimeInt);
			this.grpGroup.Controls.Add(this.cmbRepMode);
			this.grpGroup.Controls.Add(this.lblRepFreq);
			this.grpGroup.Controls.Add(this.lblMin);
			this.grpGroup.Controls.Add(this.lblRepMode);
			this.grpGroup.Name = "grpGroup";
			this.grpGroup.TabStop = false;
			// 
			// cmbRepFreq
			// 
			resources.ApplyResources(this.cmbRepFreq, "cmbRepFreq");
			this.cmbRepFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRepFreq.Name = "cmbRepFreq";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// cmbPlayList
			// 
			resources.ApplyResources(this.cmbPlayList, "cmbPlayList");
			this.cmbPlayList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPlayList.Name = "cmbPlayList";
			// 
			// lblPlayListName
			// 
			resources.ApplyResources(this.lblPlayListName, "lblPlayListName");
			this.lblPlayListName.Name = "lblPlayListName";
			// 
			// StartNumberEdit
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.btnCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.grpGroup);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.grpOPDest);
			this.Controls.Add(this.lblStartNo);
			this.Controls.Add(this.cmbPlayList);
			this.Controls.Add(this.lblPlayListName);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "StartNumberEdit";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.StartNumberEdit_Load);
			this.grpOPDest.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.updMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updSec)).EndInit();
			this.grpGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#region Screen event handlers
		/// <summary>
		/// Bounds for the numeric repeat counts, which follow the "endless" entry at index 0, so
		/// index n shows the number n.
		/// </summary>
		private const int _repFreqMin       = 1;
		private const int _repFreqMax       = 99;
		private const int _defaultRepFreq	= 1;
		/// <summary>
		/// Stored minutes value meaning no time interval.
		/// </summary>
		private const int _minNullVal		= -1;
		//*********************************************************************
		//	Screen event handlers
		//*********************************************************************
		private void StartNumberEdit_Load(object sender, System.EventArgs e)
		{
			//
			// Initialise the none display for the play list
			//
			_noneDisplay = String.Empty;

			//
			// Translate the screen
			//
			if(_controlIPEdit)
			{
				// The title and label differ between the control IP edit and the other edit.
				this.Text = AppUtil.GetMessage("ID_STG_CIP_EDIT_TITLE");
				lblStartNo.Text = AppUtil.GetMessage("ID_STG_CIP_EDIT");
			}
			else
			{
				this.Text = AppUtil.GetMessage("ID_STG_FK_EDIT_TITLE");
				lblStartNo.Text = AppUtil.GetMessage("ID_STG_FK_EDIT");
			}
			lblPlayListName.Text   = AppUtil.GetMessage("ID_STG_PL");
			lblRepMode.Text        = AppUtil.GetMessage("ID_STG_REPMODE");
			lblRepFreq.Text        = AppUtil.GetMessage("ID_STG_REPFREQ");
			lblTimeInt.Text        = AppUtil.GetMessage("ID_STG_INTTIME");
			lblShuffle.Text        = AppUtil.GetMessage("ID_STG_SHUFFLE");
			lblEmergency.Text      = AppUtil.GetMessage("ID_STG_EMERGENCY_LBL");
			lblMin.Text            = AppUtil.GetMessage("ID_STG_MIN");
			lblSec.Text            = AppUtil.GetMessage("ID_STG_SEC");
			grpOPDest.Text         = AppUtil.GetMessage("ID_STG_OPDEST");
			grpGroup.Text          = AppUtil.GetMessage("ID_STG_TITLE");
			chkOP1.Text            = AppUtil.GetMessage("ID_STG_OP1");
			chkOP2.Text            = AppUtil.GetMessage("ID_STG_OP2");
			chkOP3.Text            = AppUtil.GetMessage("ID_STG_OP3");
			chkOP4.Text            = AppUtil.GetMessage("ID_STG_OP4");
			btnCancel.Text         = AppUtil.GetMessage("ID_STG_CANCEL");
			// The start number is appended to the translated label, for example 12 gives the label
			// text followed by "12".
			lblStartNo.Text       += _startNumber;

			// With no stored destination all boxes stay unchecked here, and the at-least-one rule
			// is applied only when something was stored.
			if(!_outputDest.Equals(String.Empty))
			{
				string[] outputList;
				// Split all the numbers base on a seperator of ','
				outputList = _outputDest.Split(_outputDestSeperator);

				// Check which OP chekboxes are to be enabled
				foreach(string opNo in outputList)
				{
					// An item that is not an integer, such as the empty item in "1,,2", makes
					// Int32.Parse throw.
					switch(Int32.Parse(opNo))
					{
						// OP 1
						case 1:
							chkOP1.Checked = true;
							break;
						// OP 2
						case 2:
							chkOP2.Checked = true;
							break;
						// OP 3
						case 3:
							chkOP3.Checked = true;
							break;
						// OP 4
						case 4:
							chkOP4.Checked = true;
							break;
						default:
							break;
					}
				}
				// 
				// Check that at least one output is enabled
				//
				restrictUncheckAll(ref chkOP1);
			}
			// 
			// Assign eventhandlers for the checkbox states
			//
			chkOP1.CheckedChanged += new System.EventHandler(this.chkOP1_CheckedChanged);
			// The box handlers are attached only after the stored values are checked, so restoring
			// them does not run restrictUncheckAll once per box.
			chkOP2.CheckedChanged += new System.EventHandler(this.chkOP2_CheckedChanged);
			chkOP3.CheckedChanged += new System.EventHandler(this.chkOP3_CheckedChanged);
			chkOP4.CheckedChanged += new System.EventHandler(this.chkOP4_CheckedChanged);
			//
			// Initialise the list in the repetition frequency control
			//
			cmbRepFreq.Items.Add(AppUtil.GetMessage("ID_STG_ENDLESS"));
			// Index 0 is the endless text; 1 to 99 follow, so SelectedIndex 1 is the count 1.
			for(int count = _repFreqMin; count <= _repFreqMax; count++)
			{
				cmbRepFreq.Items.Add(count);
			}
			// The stored text selects the matching item of the drop-down list.
			cmbRepFreq.Text = _repFreq;

			//
			// Initialise the list in the repetition mode control
			//
			cmbRepMode.Items.Add(AppUtil.GetMessage("ID_STG_CONT"));
			cmbRepMode.Items.Add(AppUtil.GetMessage("ID_STG_SINGLE"));
			// Attached before the stored mode is restored, so restoring a mode that changes the
			// selection already runs SetReproductionAccess(true).
			cmbRepMode.SelectedIndexChanged +=new EventHandler(cmbRepMode_SelectedIndexChanged);
			cmbRepMode.Text = _repMode;
			//
			// Initialise the interval time
			//
			if(_min != _minNullVal)
			{
				// NumericUpDown rejects values outside its range, so stored minutes must be 0 to
				// 99 and seconds 0 to 50.
				updMin.Value = _min;
				updSec.Value = _sec;
				_lastMinVal = _min;
				_lastSecVal = _sec;
			}
			else
			{
				// No stored interval gives 0 minutes and 0 seconds.
				updMin.Value = updMin.Minimum;
				updSec.Value = updSec.Minimum;
				_lastMinVal = (int)updMin.Value;
				_lastSecVal = (int)updSec.Value;
			}
			// Attached after the initial values so that loading does not run ValidateTime.
			updMin.ValueChanged +=new EventHandler(updMin_ValueChanged);
			updMin.Leave +=new EventHandler(updMin_Leave);
			updSec.Leave +=new EventHandler(updSec_Leave);
			//
			// Initialise the list in the shuffle control
			//
			cmbShuffle.Items.Add(AppUtil.GetMessage("ID_STG_ON"));
			cmbShuffle.Items.Add(AppUtil.GetMessage("ID_STG_OFF"));
			cmbShuffle.Text = _shuffle;

			//
			// Initialise the list in the emergency control
			//
			cmbEmergency.Items.Add(AppUtil.GetMessage("ID_STG_EMERGENCY"));
			cmbEmergency.Items.Add(AppUtil.GetMessage("ID_STG_USUALLY"));
			cmbEmergency.Text = _emergency;

			//
			// Initialise the playlist control
			//
			cmbPlayList.Items.Add(_noneDisplay);
			// Special delete, record or stop entries exist only in direct mode, and at most one is
			// added, just after the none entry.
			if(_directMode)
			{
				if(_startNumber == _delStrtNo)
				{
					cmbPlayList.Items.Add(AppUtil.GetMessage("ID_STG_DEL"));
				}
				else if(_startNumber == _recStrtNo)
				{
					cmbPlayList.Items.Add(AppUtil.GetMessage("ID_STG_REC"));
				}
				else if(_startNumber == _stopStrtNo1 || 
					(_startNumber == _stopStrtNo2 && _outputMode.Equals(AppUtil.GetMessage("ID_STG_DUAL"))))
				{
					cmbPlayList.Items.Add(AppUtil.GetMessage("ID_STG_STP"));
				}
			}
			// The numbered playlists follow: "001", "002" up to "999".
			for(int count = 1; count <= _playllistCount; count++)
			{
				cmbPlayList.Items.Add(String.Format(_playlistFormat, count));
			}
			// Attached before the stored name is restored, so a selection change from restoring
			// runs EnableScreen and sets which controls are usable.
			cmbPlayList.SelectedIndexChanged += new EventHandler(cmbPlayList_SelectedIndexChanged);
			cmbPlayList.Text = _playlistName;

			//
			// Reset the dirty data flag
			//
			_dirty = false;
		}
		private void cmbPlayList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The texts are compared with the same translated strings that Load added. The none,
			// delete, record and stop entries disable the settings; any numbered playlist enables
			// them.
			if(cmbPlayList.Text.Equals(_noneDisplay))
			{
				EnableScreen(false);
			}
			else if(cmbPlayList.Text.Equals(AppUtil.GetMessage("ID_STG_DEL")))
			{
				EnableScreen(false);
			}
			else if(cmbPlayList.Text.Equals(AppUtil.GetMessage("ID_STG_REC")))
			{
				EnableScreen(false);
			}
			else if(cmbPlayList.Text.Equals(AppUtil.GetMessage("ID_STG_STP")))
			{
				EnableScreen(false);
			}
			else 
			{
				EnableScreen(true);
			}
		}
		/// <summary>
		/// When it disables, every settings control is greyed. When it enables, empty combos get
		/// defaults: mode index 0 (the continuous text), shuffle index 1 (off) and emergency index
		/// 1 (the usually text).
		/// </summary>
		private void EnableScreen(bool enableStatus)
		{
			//
			// Enable the output destination
			//
			SetOutputAccess(enableStatus);
			//
			// Enable the mode element	
			//
			cmbRepMode.Enabled	= enableStatus;
			//
			// Enable the repetition elements
			//
			SetReproductionAccess(enableStatus);
			//
			// Enable the shuffle element
			//
			cmbShuffle.Enabled  = enableStatus;
			//
			// Enable the emergency element
			//
			cmbEmergency.Enabled = enableStatus;

			//
			// Set to defaults if nothing is already present
			//
			if(enableStatus)
			{
				if(cmbRepMode.Text.Equals(String.Empty))
				{
					// Setting the index fires cmbRepMode_SelectedIndexChanged, which runs
					// SetReproductionAccess again with the new mode; the earlier call saw no
					// selection and disabled the repeat fields.
					cmbRepMode.SelectedIndex = 0;
				}				
				if(cmbShuffle.Text.Equals(String.Empty))
				{
					cmbShuffle.SelectedIndex = 1;
				}				
				if(cmbEmergency.Text.Equals(String.Empty))
				{
					cmbEmergency.SelectedIndex = 1;
				}
			}
		}
		#region Output destination specific code
		/// <summary>
		/// When it enables, all four boxes are first disabled, then the output mode opens some of
		/// them: unitary opens OP1 and unchecks 2 to 4; dual opens OP1 and OP2 and unchecks 3 and
		/// 4; 4 unitary opens all four. Any other mode text leaves all four disabled.
		/// </summary>
		private void SetOutputAccess(bool enableStatus)
		{
			if(enableStatus)
			{
				// Output destination is enabled externally
				chkOP1.Enabled = !enableStatus;
				chkOP2.Enabled = !enableStatus;
				chkOP3.Enabled = !enableStatus;
				chkOP4.Enabled = !enableStatus;
				// Refine the outputs for the output mode
				if(_outputMode.Equals(AppUtil.GetMessage("ID_STG_UNITARY")))
				{
					chkOP1.Enabled = enableStatus;
					chkOP2.Checked = false;
					chkOP3.Checked = false;
					chkOP4.Checked = false;
				}
				else if(_outputMode.Equals(AppUtil.GetMessage("ID_STG_DUAL")))
				{
					chkOP1.Enabled = enableStatus;
					chkOP2.Enabled = enableStatus;
					chkOP3.Checked = false;
					chkOP4.Checked = false;
				}
				else if(_outputMode.Equals(AppUtil.GetMessage("ID_STG_4UNITARY")))
				{
					chkOP1.Enabled = enableStatus;
					chkOP2.Enabled = enableStatus;
					chkOP3.Enabled = enableStatus;
					chkOP4.Enabled = enableStatus;
				}
				// Keeps at least one box checked, and in dual mode at most one of OP1 and OP2.
				restrictUncheckAll(ref chkOP1);
			}
			else
			{
				// Unchecking while the box handlers are attached runs restrictUncheckAll. btnOK
				// reads only enabled boxes, so a disabled group gives an empty destination.
				chkOP1.Checked = false;
				chkOP2.Checked = false;
				chkOP3.Checked = false;
				chkOP4.Checked = false;
				chkOP1.Enabled = enableStatus;
				chkOP2.Enabled = enableStatus;
				chkOP3.Enabled = enableStatus;
				chkOP4.Enabled = enableStatus;
			}
		}
		#endregion
		#region Repeat tab specific code 
		/// <summary>
		/// The repeat count and interval are usable only when the screen is enabled and mode index
		/// 0 is selected; index 1, or no selection (-1), disables them.
		/// </summary>
		private void SetReproductionAccess(bool enableStatus)
		{
			//
			// Enable the repetition elements
			//
			if(enableStatus)
			{
				if(cmbRepMode.SelectedIndex == 0)					// SEQs AND REPEAT
				{
					//
					// Repeat things
					//
					if(cmbRepMode.SelectedIndex == 0)
					{
						EnableReproduction(true);
					}
				}
				else
				{
					EnableReproduction(false);
				}
			}
			else
			{
				EnableReproduction(false);
			}
		}
		/// <summary>
		/// Enabling fills an empty repeat count with index 1, the count 1. Seconds stay disabled at
		/// the 99-minute maximum, because 99:00 is the longest interval allowed.
		/// </summary>
		private void EnableReproduction(bool enableStatus)
		{
			//
			// Repeat frequency
			//
			cmbRepFreq.Enabled = enableStatus;
			if(enableStatus && cmbRepFreq.Text.Equals(String.Empty))
			{
				cmbRepFreq.SelectedIndex = 1; 
			}
			// 
			// Time interval
			//
			updMin.Enabled = enableStatus;
			if(enableStatus && updMin.Value < updMin.Maximum)
			{
				updSec.Enabled = enableStatus;
			}
			else
			{
				updSec.Enabled = false;
			}
		}
		/// <summary>
		/// Runs on every mode change, whether the change comes from the user or from code.
		/// </summary>
		private void cmbRepMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetReproductionAccess(true);
		}
		#endregion
		/// <summary>
		/// Three checks come before anything is stored. Minutes above 99 are rejected, seconds
		/// above 50 are rejected, and 99 minutes with any seconds is rejected: 99:10 fails, 99:00
		/// passes. Each check shows the time error, selects the bad field and leaves the form open.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			//
			// Intercept the screen for the time interval controls
			//
			// Validate the start time upper limit
			//
			if(updMin.Value > updMin.Maximum)
			{
				MessageBox.Show(AppUtil.GetMessage("MSG_STG_TIME_ERR"), AppUtil.ApplicationName, 
									MessageBoxButtons.OK, MessageBoxIcon.Stop);
				updMin.Select(0, updMin.Value.ToString().Length);
				return;
			}
			if(updSec.Value > updSec.Maximum)
			{
				MessageBox.Show(AppUtil.GetMessage("MSG_STG_TIME_ERR"), AppUtil.ApplicationName, 
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
				updSec.Select(0, updSec.Value.ToString().Length);
				return;
			}
			//
			// Validate that the total does not exceed the maximum
			//
			if(updMin.Value == updMin.Maximum && updSec.Value > updSec.Minimum)
			{
				MessageBox.Show(AppUtil.GetMessage("MSG_STG_TIME_ERR"), AppUtil.ApplicationName, 
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
				updMin.Select(0, updMin.Value.ToString().Length);
				return;
			}

			//
			// Generate the resultant output destination
			//
			string tmpOutput = string.Empty;
			// Checked boxes that are enabled are joined in order 1 to 4 with the separator; for
			// example OP1 and OP3 give "1,3", and none gives an empty string.
			if(chkOP1.Enabled)
			{
				if(chkOP1.Checked)
				{
					tmpOutput = 1.ToString();
				}
			}
			if(chkOP2.Enabled)
			{
				if(chkOP2.Checked)
				{
					if(!tmpOutput.Equals(String.Empty))
					{
						// PadRight to Length + 1 adds exactly one separator before the next
						// number.
						tmpOutput = tmpOutput.PadRight(tmpOutput.Length + 1, _outputDestSeperator);
					}
					tmpOutput = tmpOutput + 2.ToString();
				}
			}
			if(chkOP3.Enabled)
			{
				if(chkOP3.Checked)
				{
					if(!tmpOutput.Equals(String.Empty))
					{
						tmpOutput = tmpOutput.PadRight(tmpOutput.Length + 1, _outputDestSeperator);
					}
					tmpOutput = tmpOutput + 3.ToString();
				}
			}
			if(chkOP4.Enabled)
			{
				if(chkOP4.Checked)
				{
					if(!tmpOutput.Equals(String.Empty))
					{
						tmpOutput = tmpOutput.PadRight(tmpOutput.Length + 1, _outputDestSeperator);
					}
					tmpOutput = tmpOutput + 4.ToString();
				}
			}

			//
			// Validate the form for unrepresantative local variables
			//
			if(!cmbPlayList.Text.Equals(_playlistName))
			{
				_dirty = true;
				_playlistName = cmbPlayList.Text;	
			}
			if(!tmpOutput.Equals(_outputDest))
			{
				_dirty = true;
				_outputDest = tmpOutput;	
			}
			//
			// Repetition
			//
			if(! cmbRepMode.Enabled)
			{
				if(! _repMode.Equals(String.Empty))
				{
					_dirty = true;
					_repMode = String.Empty;	
				}	
			}
			else if(! cmbRepMode.Text.Equals(_repMode))
			{
				_dirty = true;
				_repMode = cmbRepMode.Text;	
			}
			if(! cmbRepFreq.Enabled)
			{
				if(! _repFreq.Equals(String.Empty))
				{
					_dirty = true;
					_repFreq = String.Empty;	
				}	
			}
			else if(! cmbRepFreq.Text.Equals(_repFreq))
			{
				_dirty = true;
				_repFreq = cmbRepFreq.Text;	
			}
			if(!updMin.Enabled)
			{
				if(_min != _minNullVal)
				{
					_dirty = true;
					_min = _minNullVal;	
				}	
			}
			else if(updMin.Value != _min)
			{
				_dirty = true;
				_min = Int32.Parse(updMin.Text);	
				_sec = Int32.Parse(updSec.Text);	
			}
			else if(updSec.Value != _sec)
			{
				_dirty = true;
				_sec = Int32.Parse(updSec.Text);	
			}
			//
			// Shuffle
			//
			if(! cmbShuffle.Enabled)
			{
				if(! _shuffle.Equals(String.Empty))
				{
					_dirty = true;
					_shuffle = String.Empty;	
				}	
			}
			else if(! cmbShuffle.Text.Equals(_shuffle))
			{
				_dirty = true;
				_shuffle = cmbShuffle.Text;	
			}
			//
			// Emergency
			//
			if(! cmbEmergency.Enabled)
			{
				if(! _emergency.Equals(String.Empty))
				{
					_dirty = true;
					_emergency = String.Empty;	
				}	
			}
			else if(! cmbEmergency.Text.Equals(_emergency))
			{
				_dirty = true;
				_emergency = cmbEmergency.Text;	
			}

			//
			// Exit the screen
			//
			this.Close();
		}
		private void HandleException(Exception ex)
		{
			ErrorLog.Write(LogType.FILE, ex);
			ErrorLog.Show(LogType.FILE, ex);
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		// ***************************************************************
		// Time Interval control event handlers
		// ***************************************************************
		int _lastMinVal	= 0;
		private System.Windows.Forms.ComboBox cmbRepFreq;
		int _lastSecVal = 0;

		/// <summary>
		/// Both changing and leaving the minutes field apply the minute limits.
		/// </summary>
		private void updMin_ValueChanged(object sender, System.EventArgs e)
		{
			ValidateTime();
		}
		private void updMin_Leave(object sender, EventArgs e)
		{
			ValidateTime();
		}
		/// <summary>
		/// Rounds typed seconds down to a multiple of the increment. For example, 37 becomes 30 and
		/// 5 becomes 0; 50 or more becomes 50, and exact multiples stay as they are.
		/// </summary>
		private void updSec_Leave(object sender, EventArgs e)
		{
			// Enforce the constraints for the seconds value
			if(updSec.Value >= updSec.Maximum)
			{
				updSec.Text = updSec.Maximum.ToString();
			}
			else if(updSec.Value < updSec.Minimum)
			{
				updSec.Text = updSec.Minimum.ToString();
			}
			else if(updSec.Value > (updSec.Increment * 0) && updSec.Value < (updSec.Increment * 1))
			{
				updSec.Text = (updSec.Increment * 0).ToString();		// 0
			}
			else if(updSec.Value > (updSec.Increment * 1) && updSec.Value < (updSec.Increment * 2))
			{
				updSec.Text = (updSec.Increment * 1).ToString();		// 10
			}
			else if(updSec.Value > (updSec.Increment * 2) && updSec.Value < (updSec.Increment * 3))
			{
				updSec.Text = (updSec.Increment * 2).ToString();		// 20
			}
			else if(updSec.Value > (updSec.Increment * 3) && updSec.Value < (updSec.Increment * 4))
			{
				updSec.Text = (updSec.Increment * 3).ToString();		// 30
			}
			else if(updSec.Value > (updSec.Increment * 4) && updSec.Value < (updSec.Increment * 5))
			{
				updSec.Text = (updSec.Increment * 4).ToString();		// 40
			}
		}
		/// <summary>
		/// At the 99-minute maximum the seconds are set to 0 and disabled, so the interval cannot
		/// pass 99:00. Below it, minutes under the minimum are raised, and seconds are enabled
		/// again.
		/// </summary>
		private void ValidateTime()
		{
			//
			// Validate the minutes
			//
			if(updMin.Value >= updMin.Maximum)
			{
				updSec.Text = updSec.Minimum.ToString();
				updSec.Enabled = false;
				updMin.Text = updMin.Maximum.ToString();
				return;
			}
			else if(updMin.Value < updMin.Minimum)
			{
				updMin.Text = updMin.Minimum.ToString();
			}
			updSec.Enabled = true;
		}
		#endregion

		/// <summary>
		/// If no box is left checked, the given box is checked again, so the user cannot uncheck
		/// the last one. In dual mode OP1 and OP2 exclude each other: the given box stays and the
		/// other is unchecked. For example, with OP1 checked, checking OP2 unchecks OP1; OP1's own
		/// handler then finds only OP2 checked and does nothing.
		/// </summary>
		private void restrictUncheckAll(ref CheckBox uncheckableBox)
		{
			//
			// Guard to prevent all checkboxes being unchecked at startup time
			//
			if(!chkOP1.Checked && !chkOP2.Checked && !chkOP3.Checked && !chkOP4.Checked)
			{
				uncheckableBox.Checked = true; 
			}
			if(_outputMode.Equals(AppUtil.GetMessage("ID_STG_DUAL")) && chkOP1.Checked && chkOP2.Checked)
			{
				if(uncheckableBox.Equals(chkOP1))
				{
					chkOP2.Checked = false;
				}
				else
				{
					chkOP1.Checked = false;
				}
			}
		}
		/// <summary>
		/// Each box passes itself as the one to keep when restrictUncheckAll must choose.
		/// </summary>
		private void chkOP1_CheckedChanged(object sender, System.EventArgs e)
		{
			restrictUncheckAll(ref chkOP1);
		}
		private void chkOP2_CheckedChanged(object sender, System.EventArgs e)
		{
			restrictUncheckAll(ref chkOP2);
		}
		private void chkOP3_CheckedChanged(object sender, System.EventArgs e)
		{
			restrictUncheckAll(ref chkOP3);
		}
		private void chkOP4_CheckedChanged(object sender, System.EventArgs e)
		{
			restrictUncheckAll(ref chkOP4);
		}
	}
}
