/*
 * Implements the settings form with five grids. Three ordinary grids hold the system operation,
 * control output and voice output values, and two virtual grids hold the control input and
 * function key tables. The GetXxxDataFromFile methods turn the values in _setupFile and _keyFile
 * into display text in the shared _settingsData. The Initialize methods build cells from that
 * text, and OnSave reads the grids back through the GetXxxDataFromScreen methods before saving
 * both files. The virtual grids read and write the KeyFileData arrays directly through
 * CellDataTemplate, so a row changes when an array entry is set and the grid is refreshed. The
 * control input code reads the mode cells of grdSystemOperation, so that grid has to be built
 * before the control input data is loaded or its grid is sized.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using FileManager;
using ErrorLogger;
using Framework.Controls;
using SourceGrid2.DataModels;
using SourceGrid2.Cells;
using SourceGrid2.Cells.Virtual;
using SourceGrid2.VisualModels;
using SourceGrid2.BehaviorModels;

namespace TORNEVAN
{
	/// <summary>
	/// Setting setup screen. This will display the settings data
	/// </summary>
	public partial class Settings : TORNEVAN.CommonForm
	{
		#region Form Initial Data
		/// <summary>
		/// Exposes _keyFixedRows, the one header row of the two key grids. A grid row r in those
		/// grids shows data index r - 1, which is the offset CellDataTemplate and the paste and
		/// selection code apply.
		/// </summary>
		public int FixedRows
		{
			get {return _keyFixedRows;}
		}
		public int FixedCols
		{
			get {return _keyFixedCols;}
		}
		/// <summary>
		/// Returns the minute limit as text. The same constant 60 is also the seconds-per-minute
		/// factor used wherever sync and interval times are packed into one count of seconds.
		/// </summary>
		public string SyncOPTimeMinMax
		{
			get {return _syncOPTimeMinMax.ToString();}
		}
		public int SyncOPTimeMinMin
		{
			get {return _syncOPTimeMinMin;}
		}
		public int SyncOPTimeSecMin
		{
			get {return _syncOPTimeSecMin;}
		}
		/// <summary>
		/// The grid getters return the live grid objects held by this form, so a caller that
		/// changes a cell changes what OnSave will later read and write.
		/// </summary>
		public SourceGrid2.Grid SystemOperationGrid
		{
			get{return grdSystemOperation;}
		}
		public SourceGrid2.Grid ControlOutputGrid
		{
			get{return grdControlOutput;}
		}
		public SourceGrid2.Grid VoiceOutputGrid
		{
			get{return grdVoiceOutput;}
		}
		/// <summary>
		/// Returns the SettingsScreenData instance the grids are bound to. Its arrays are the ones
		/// the virtual grid cells read, so a change made through it shows once the grid is
		/// refreshed.
		/// </summary>
		public TORNEVAN.Settings.SettingsScreenData InitialSettings
		{
			get{return _settingsData;}
		}
		#endregion

		#region Constants
		/// <summary>
		/// The three setup grids have no fixed rows or columns. Their captions in column 0 are
		/// Header cells placed as ordinary cells, so grid row indexes there map one to one onto the
		/// settings rows.
		/// </summary>
		private const int _setupFixedRows = 0;
		private const int _setupFixedCols = 0;
		/// <summary>
		/// The key grids keep one fixed header row, so grid row r shows data index r - 1. Every "-
		/// 1" and "+ 1" between a selected row and an array index in this class follows from this
		/// value.
		/// </summary>
		private const int _keyFixedRows = 1;
		private const int _keyFixedCols = 0;
		/// <summary>
		/// Sizes of the three setup grids. The column count of 5 for control output leaves room for
		/// minutes, a label, seconds and a label on the sync time row.
		/// </summary>
		private const int _systemOperationRowCount = 6;
		private const int _systemOperationColCount = 2;
		private const int _controlOutputRowCount = 4;
		private const int _controlOutputColCount = 5;
		private const int _voiceOutputRowCount = 4;
		private const int _voiceOutputColCount = 2;
		private const int _controlInputColCount = 8;
		/// <summary>
		/// These are 1-based grid rows of the control input table where the special entries may
		/// sit. The code compares them with data index + 1 or subtracts 1. Row 11 takes the
		/// deletion entry, row 12 the recording entry, row 15 the first stop entry and row 14 the
		/// second. For example, _stop2ControlIPRow 14 is data index 13, which is the index
		/// NonDualControlInputSetting checks.
		/// </summary>
		private const int _delControlIPRow = 11;
		private const int _recControlIPRow = 12;
		private const int _stop1ControlIPRow = 15;
		private const int _stop2ControlIPRow = 14;
		private const string _playlistPrefix = "";
		/// <summary>
		/// The function key table has four data rows under its header and the same eight columns as
		/// the control input table.
		/// </summary>
		private const int _functionKeyColCount = 8;
		private const int _functionKeyRowCount = 4;
		/// <summary>
		/// The repetition waiting time list runs from 0 to 99 in steps of 1, giving 100 combo
		/// items. Each item holds a value that byte.Parse accepts when it is saved as AmpSyncTime.
		/// </summary>
		private const int _repWtTimeMin = 0;
		private const int _repWtTimeMax = 99;
		private const int _repWtTimeStep = 1;
		/// <summary>
		/// The minute spinner runs from 0 to 60 and the second spinner from 0 to 59. Since
		/// _syncOPTimeMinMax also multiplies the minutes when packing, the largest pair, 60 min 59
		/// s, becomes 60 * 60 + 59 = 3659 seconds, which ushort.Parse accepts.
		/// </summary>
		private const int _syncOPTimeMinMin = 0;
		private const int _syncOPTimeSecMin = 0;
		private const int _syncOPTimeMinMax = 60;
		private const int _syncOPTimeSecMax = 59;
		private const int _syncOPTimeMinStep = 1;
		private const int _syncOPTimeSecStep = 1;
		/// <summary>
		/// The external input level list runs from 0 to 9 in steps of 1, giving ten items.
		/// </summary>
		private const int _extIPLevelMin = 0;
		private const int _extIPLevelMax = 9;
		private const int _extIPLevelStep = 1;
		/// <summary>
		/// The fade in/out list runs from 0 to 10 in steps of 1, giving eleven items. Each item
		/// also carries the seconds label.
		/// </summary>
		private const int _fadeInOutMin = 0;
		private const int _fadeInOutMax = 10;
		private const int _fadeInOutStep = 1;
		/// <summary>
		/// The mixing level list runs from 0 to 100 in steps of 10, giving eleven items. The value
		/// is stored in tenths, so 100% becomes 10 in the setup file.
		/// </summary>
		private const int _mixingLevelMin = 0;
		private const int _mixingLevelMax = 100;
		private const int _mixingLevelStep = 10;
		private const string _percentage = "%";
		/// <summary>
		/// _playlistFormat pads a numeric entry to three digits, so 7 becomes "007". _timeFormat
		/// writes minutes and seconds as two digits each, each followed by its label, with a space
		/// between the two pairs.
		/// </summary>
		private const string _playlistFormat = "{0:000}";
		private const string _timeFormat = "{0:00}{1} {2:00}{3}";
		/// <summary>
		/// -1 marks "no interval time" in both directions with the StartNumberEdit dialog. It is
		/// sent when a row has no time, and when it comes back the IntTime column is left empty.
		/// </summary>
		private const int _minNullVal = -1;
		#endregion

		#region Variables

		#region Grid Declaration
		private SourceGrid2.Grid grdSystemOperation;						// decleare the grid which display the system operation setting data
		private SourceGrid2.Grid grdControlOutput;							// decleare the grid which display the control output setting data
		private SourceGrid2.Grid grdVoiceOutput;							// decleare the grid which display the voice output setting data

		private SourceGrid2.GridVirtual grdControlInput;					// decleare the grid which display the control input setting data
		private SourceGrid2.GridVirtual grdFunctionKey;						// decleare the grid which display the function key setting data
		#endregion

		#region Group Box Declaration
		private System.Windows.Forms.GroupBox grpSystemOperation;
		private System.Windows.Forms.GroupBox grpControlInput;
		private System.Windows.Forms.GroupBox grpControlOutput;
		private System.Windows.Forms.GroupBox grpVoiceOutput;
		private System.Windows.Forms.GroupBox grpFunctionKey;
		#endregion

		#region Context Menu Declaration
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.ContextMenu mnuControlIP;
		private System.Windows.Forms.MenuItem mnuCIPEdit;
		private System.Windows.Forms.MenuItem mnuCIPCopy;
		private System.Windows.Forms.MenuItem mnuCIPPaste;
		private System.Windows.Forms.MenuItem mnuFKEdit;
		private System.Windows.Forms.MenuItem mnuFKCopy;
		private System.Windows.Forms.MenuItem mnuFKPaste;
		private System.Windows.Forms.MenuItem mnuCIPCut;
		private System.Windows.Forms.ContextMenu mnuFunKey;
		private System.Windows.Forms.MenuItem mnuFKCut;
		private System.Windows.Forms.MenuItem mnuCIPDel;
		private System.Windows.Forms.MenuItem mnuFKDel;
		#endregion

		#region Header Properties
		/// <summary>
		/// The real header and row header models are handed to every caption cell built in the
		/// three setup Initialize methods.
		/// </summary>
		private SourceGrid2.BehaviorModels.RowHeader _realRowHeaderModel;
		private SourceGrid2.VisualModels.Header _realHeaderModel;
		private SourceGrid2.VisualModels.Common _realCellModel;
		private SourceGrid2.VisualModels.Header _virtualRowHeaderModel;
		private SourceGrid2.VisualModels.Common _virtualCellModel;
		private Resize FixedWidthBehavior;
		#endregion

		#region Column Attribute
		/// <summary>
		/// Each column of a virtual grid has one header template and one data template. A single
		/// CellDataTemplate instance serves every data row of its column and picks its value from
		/// the row position.
		/// </summary>
		private CellColumnTemplate[] _functionKeyColHeader;			//decelare the header cells array for function key screen
        private CellVirtual[] _functionKeyColData;					//decelare the data cells array for function key screen
        private CellColumnTemplate[] _controlInputColHeader;			//decelare the header cells array for control input screen
        private CellVirtual[] _controlInputColData;					//decelare the data cells array for control input screen
		#endregion

		#region  Class Variables
		/// <summary>
		/// Each behaviour object is created with this form and added to the editable cells of one
		/// grid, so one instance serves a whole grid.
		/// </summary>
		private SystemOperationBehaviour _systemOperationBehaviour;		//decleare a class varibale for system operation behaviour 
		private ControlOutputBehaviour _controlOutputBehaviour;			//decleare a class varibale for control output behaviour 
		private VoiceOutputBehaviour _voiceOutputBehaviour;				//decleare a class varibale for voice output behaviour 
		private ControlInputBehaviour _controlInputBehaviour;			//decleare a class varibale for control input behaviour 
		private FunctionKeyBehaviour _functionKeyBehaviour;				//decleare a class varibale for function key behaviour 
		private SourceGrid2.VisualModels.Common _disabledAppearence;	//decelare a color refernce to specified Disabled Appearence 
        /// <summary>
        /// These are the two files OnSave writes. _setupFile receives the setup-grid values as
        /// numeric codes. _keyFile receives one section per control input or function key row,
        /// named by a section prefix plus the 1-based row number.
        /// </summary>
        private SetUpFile _setupFile;									//decelare a class varibale for FileManager Setup File 
        private KeyFile _keyFile;										//decelare a class varibale for FileManager KeyFile
		/// <summary>
		/// Holds everything the grids display, as display text, except the SNo arrays and the two
		/// int sync time fields. The load and save code converts between this and the files.
		/// </summary>
		private SettingsScreenData _settingsData;						//decleare the structure for screen related settings data
		/// <summary>
		/// A struct field, so CopyCount stays 0 until a copy fills it, and both paste handlers
		/// return at once while it is 0.
		/// </summary>
		private ClipboardRows _clipboardData;							//decleare the structure for clipboard data
		#endregion
		/// <summary>
		/// This is what an unassigned control input or function key row shows. The save code treats
		/// it and the empty string the same way, writing FileManagerUtil.None for both.
		/// </summary>
		private string _noneDisplay = string.Empty;
		#endregion

		#region Structure Declarations

		/// <summary>
		/// Structure declaration to store the Clipboard rows copied
		/// </summary>
		public struct ClipboardRows
		{
			/// <summary>
			/// The number of copied rows, which is also the upper bound both paste loops run to.
			/// </summary>
			public int CopyCount;
			/// <summary>
			/// The array holds ClipboardData references. Array.CreateInstance leaves each element
			/// null until it is filled, and the paste loops read only indexes below CopyCount.
			/// </summary>
			public Array DataCopied;

			/// <summary>
			/// Constructor for ClipboardRows to initialize the sturcture
			/// </summary>
			/// <param name="copyCount">Contains the total number of rows copied</param>
			public ClipboardRows(int copyCount)
			{
				DataCopied = Array.CreateInstance(typeof(ClipboardData), copyCount);
                CopyCount = copyCount;
			}
		}

		/// <summary>
		/// System Operation Settings Data store structure
		/// </summary>
		public struct SystemOperationData
		{
			/// <summary>
			/// Each field holds the display text of one system operation row, in grid row order 0
			/// to 5. The save path reads the grid cells directly, not these fields.
			/// </summary>
			public string OPMode;
			public string CtrlIPMode;
			public string StartPriorityMode;
			public string AutoStartSetting;
			public string LCDBkLight;
			public string EnhancingMode;
		}

		/// <summary>
		/// Control Output Settings data store structure
		/// </summary>
		public struct ControlOutputData
		{			
			/// <summary>
			/// RepWtTime, SyncOPMode and BlankInt hold display text. SyncOPTimeMin and
			/// SyncOPTimeSec hold the packed sync time split back into minutes and seconds, which
			/// seed the two numeric spinners.
			/// </summary>
			public string RepWtTime;
			public string SyncOPMode;
			public int SyncOPTimeMin;
			public int SyncOPTimeSec;
			public string BlankInt;			
		}

		/// <summary>
		/// Voice Output Settings data store structure
		/// </summary>
		public struct VoiceOutputData
		{			
			/// <summary>
			/// All four fields are display text. ExtIPLevel is a bare digit, FadeIO is a number
			/// followed by the seconds label, and MixingLevel is a multiple of ten followed by "%".
			/// </summary>
			public string ExtIPLevel;
			public string PrioritySoundSrc;
			public string FadeIO;
			public string MixingLevel;
		}

		/// <summary>
		/// Struncture to hold the key file data which is used in control input settings
		/// and function key settings screen
		/// </summary>
		public struct KeyFileData
		{
			/// <summary>
			/// Each array is one column of a key grid, and index i is data row i. SNo holds ints
			/// and the other seven arrays hold strings.
			/// </summary>
			public Array SNo;
			public Array PLName;
			public Array OPDest;
			public Array RepMode;
			public Array RepFreq;
			public Array IntTime;
			public Array Shuffle;
			public Array Emergency;

			/// <summary>
			/// Constructor for KeyFileData to initialize the sturcture
			/// </summary>
			/// <param name="arraySize">Contains the total rows in structure</param>
			public KeyFileData(int arraySize)
			{
				// The control input arrays are written up to index
				// FileManagerUtil.BinaryCISecCount - 1, and the function key arrays up to
				// _functionKeyRowCount - 1. So arraySize has to reach those counts, or SetValue
				// throws.
				SNo = Array.CreateInstance(typeof(int), arraySize);
				PLName = Array.CreateInstance(typeof(string), arraySize);
				OPDest = Array.CreateInstance(typeof(string), arraySize);
				RepMode = Array.CreateInstance(typeof(string), arraySize);
				RepFreq = Array.CreateInstance(typeof(string), arraySize);
				IntTime = Array.CreateInstance(typeof(string), arraySize);
				Shuffle = Array.CreateInstance(typeof(string), arraySize);
				Emergency = Array.CreateInstance(typeof(string), arraySize);
			}
		}
		#endregion

		#region Enum

		//grid update mode
		private enum GRIDUPDATEMODE
		{
			/// <summary>
			/// Passed to CopyToClipboard to choose the operation on the selected rows: copy (0),
			/// cut (1) or delete (2).
			/// </summary>
			UPDATEMODE_COPY = 0,
			UPDATEMODE_CUT = 1,
			UPDATEMODE_DEL = 2
		}

		/// <summary>
		/// Array style to represent a grid
		/// </summary>
		public enum GridArrayStyle
		{
			/// <summary>
			/// Array not defined
			/// </summary>
			None = 0,
			/// <summary>
			/// Row header used to read and write to an array
			/// </summary>
			RowHeaderIndex = 1,
			/// <summary>
			/// Column header used to read and write to an array
			/// </summary>
			ColumnHeaderIndex = 2,
			/// <summary>
			/// Default array style
			/// </summary>
			Default = 3
		}

		#endregion

		/// <summary>
		/// Holds one copied key-grid row: the seven string columns without the SNo number. All
		/// seven start as empty strings.
		/// </summary>
		public class ClipboardData
		{
			public string PLName;
			public string OPDest;
			public string RepMode;
			public string RepFreq;
			public string IntTime;
			public string Shuffle;
			public string Emergency;
		
			public ClipboardData()
			{
				PLName = string.Empty;
				OPDest = string.Empty;
				RepMode = string.Empty;
				RepFreq = string.Empty;
				IntTime = string.Empty;
				Shuffle = string.Empty;
				Emergency = string.Empty;
			}			
		}
        
		/// <summary>
		/// Because this is a class, every holder of _settingsData shares one instance. Its struct
		/// fields hold array references, so the grids bound to those arrays see every SetValue made
		/// through it.
		/// </summary>
		public class SettingsScreenData
		{
			public SystemOperationData SystemOperation;
			public ControlOutputData ControlOutput;
			public VoiceOutputData VoiceOutput;
			public KeyFileData FunctionKey;
			public KeyFileData ControlInput;
		}

		#region Methods and Events	
		
		#region Constuctors and Destructors
		/// <summary>
		/// Constructor for Settings(), to initialize this instance in FormManager
		/// </summary>
		/// <param name="objFrame"></param>
		public Settings(Frame objFrame)
		{			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose. On the finalizer path
			// only the base class runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region VisualStudio Generated
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Settings));
			this.grdControlInput = new SourceGrid2.GridVirtual();
			this.grdFunctionKey = new SourceGrid2.GridVirtual();
			this.grdSystemOperation = new SourceGrid2.Grid();
			this.grdControlOutput = new SourceGrid2.Grid();
			this.grdVoiceOutput = new SourceGrid2.Grid();
			this.lblTitle = new System.Windows.Forms.Label();
			this.grpSystemOperation = new System.Windows.Forms.GroupBox();
			this.grpControlInput = new System.Windows.Forms.GroupBox();
			this.grpControlOutput = new System.Windows.Forms.GroupBox();
			this.grpVoiceOutput = new System.Windows.Forms.GroupBox();
			this.grpFunctionKey = new System.Windows.Forms.GroupBox();
			this.mnuControlIP = new System.Windows.Forms.ContextMenu();
			this.mnuCIPCut = new System.Windows.Forms.MenuItem();
			this.mnuCIPCopy = new System.Windows.Forms.MenuItem();
			this.mnuCIPPaste = new System.Windows.Forms.MenuItem();
			this.mnuCIPEdit = new System.Windows.Forms.MenuItem();
			this.mnuFunKey = new System.Windows.Forms.ContextMenu();
			this.mnuFKCut = new System.Windows.Forms.MenuItem();
			this.mnuFKCopy = new System.Windows.Forms.MenuItem();
			this.mnuFKPaste = new System.Windows.Forms.MenuItem();
			this.mnuFKEdit = new System.Windows.Forms.MenuItem();
			this.mnuCIPDel = new System.Windows.Forms.MenuItem();
			this.mnuFKDel = new System.Windows.Forms.MenuItem();
			this.grpSystemOperation.SuspendLayout();
			this.grpControlInput.SuspendLayout();
			this.grpControlOutput.SuspendLayout();
			this.grpVoiceOutput.SuspendLayout();
			this.grpFunctionKey.SuspendLayout();
			this.SuspendLayout();
			// 
			// grdControlInput
			// 
			this.grdControlInput.AccessibleDescription = resources.GetString("grdControlInput.AccessibleDescription");
			this.grdControlInput.AccessibleName = resources.GetString("grdControlInput.AccessibleName");
			this.grdControlInput.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdControlInput.Anchor")));
			this.grdControlInput.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdControlInput.AutoScrollMargin")));
			this.grdControlInput.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdControlInput.AutoScrollMinSize")));
			this.grdControlInput.AutoSizeMinHeight = 10;
			this.grdControlInput.AutoSizeMinWidth = 10;
			this.grdControlInput.AutoStretchColumnsToFitWidth = false;
			this.grdControlInput.AutoStretchRowsToFitHeight = false;
			this.grdControlInput.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdControlInput.BackgroundImage")));
			this.grdControlInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdControlInput.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grdControlInput.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdControlInput.Dock")));
			this.grdControlInput.Enabled = ((bool)(resources.GetObject("grdControlInput.Enabled")));
			this.grdControlInput.FocusStyle = SourceGrid2.FocusStyle.None;
			this.grdControlInput.Font = ((System.Drawing.Font)(resources.GetObject("grdControlInput.Font")));
			this.grdControlInput.GridToolTipActive = true;
			this.grdControlInput.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdControlInput.ImeMode")));
			this.grdControlInput.Location = ((System.Drawing.Point)(resources.GetObject("grdControlInput.Location")));
			this.grdControlInput.Name = "grdControlInput";
			this.grdControlInput.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdControlInput.RightToLeft")));
			this.grdControlInput.Size = ((System.Drawing.Size)(resources.GetObject("grdControlInput.Size")));
			this.grdControlInput.SpecialKeys = ((SourceGrid2.GridSpecialKeys)(resources.GetObject("grdControlInput.SpecialKeys")));
			this.grdControlInput.TabIndex = ((int)(resources.GetObject("grdControlInput.TabIndex")));
			this.grdControlInput.Text = resources.GetString("grdControlInput.Text");
			this.grdControlInput.Visible = ((bool)(resources.GetObject("grdControlInput.Visible")));
			// 
			// grdFunctionKey
			// 
			this.grdFunctionKey.AccessibleDescription = resources.GetString("grdFunctionKey.AccessibleDescription");
			this.grdFunctionKey.AccessibleName = resources.GetString("grdFunctionKey.AccessibleName");
			this.grdFunctionKey.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdFunctionKey.Anchor")));
			this.grdFunctionKey.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdFunctionKey.AutoScrollMargin")));
			this.grdFunctionKey.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdFunctionKey.AutoScrollMinSize")));
			this.grdFunctionKey.AutoSizeMinHeight = 10;
			this.grdFunctionKey.AutoSizeMinWidth = 10;
			this.grdFunctionKey.AutoStretchColumnsToFitWidth = false;
			this.grdFunctionKey.AutoStretchRowsToFitHeight = false;
			this.grdFunctionKey.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdFunctionKey.BackgroundImage")));
			this.grdFunctionKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdFunctionKey.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grdFunctionKey.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdFunctionKey.Dock")));
			this.grdFunctionKey.Enabled = ((bool)(resources.GetObject("grdFunctionKey.Enabled")));
			this.grdFunctionKey.FocusStyle = SourceGrid2.FocusStyle.None;
			this.grdFunctionKey.Font = ((System.Drawing.Font)(resources.GetObject("grdFunctionKey.Font")));
			this.grdFunctionKey.GridToolTipActive = true;
			this.grdFunctionKey.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdFunctionKey.ImeMode")));
			this.grdFunctionKey.Location = ((System.Drawing.Point)(resources.GetObject("grdFunctionKey.Location")));
			this.grdFunctionKey.Name = "grdFunctionKey";
			this.grdFunctionKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdFunctionKey.RightToLeft")));
			this.grdFunctionKey.Size = ((System.Drawing.Size)(resources.GetObject("grdFunctionKey.Size")));
			this.grdFunctionKey.SpecialKeys = ((SourceGrid2.GridSpecialKeys)(resources.GetObject("grdFunctionKey.SpecialKeys")));
			this.grdFunctionKey.TabIndex = ((int)(resources.GetObject("grdFunctionKey.TabIndex")));
			this.grdFunctionKey.Text = resources.GetString("grdFunctionKey.Text");
			this.grdFunctionKey.Visible = ((bool)(resources.GetObject("grdFunctionKey.Visible")));
			// 
			// grdSystemOperation
			// 
			this.grdSystemOperation.AccessibleDescription = resources.GetString("grdSystemOperation.AccessibleDescription");
			this.grdSystemOperation.AccessibleName = resources.GetString("grdSystemOperation.AccessibleName");
			this.grdSystemOperation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdSystemOperation.Anchor")));
			this.grdSystemOperation.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdSystemOperation.AutoScrollMargin")));
			this.grdSystemOperation.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdSystemOperation.AutoScrollMinSize")));
			this.grdSystemOperation.AutoSizeMinHeight = 10;
			this.grdSystemOperation.AutoSizeMinWidth = 10;
			this.grdSystemOperation.AutoStretchColumnsToFitWidth = false;
			this.grdSystemOperation.AutoStretchRowsToFitHeight = false;
			this.grdSystemOperation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdSystemOperation.BackgroundImage")));
			this.grdSystemOperation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdSystemOperation.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grdSystemOperation.CustomSort = false;
			this.grdSystemOperation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdSystemOperation.Dock")));
			this.grdSystemOperation.Enabled = ((bool)(resources.GetObject("grdSystemOperation.Enabled")));
			this.grdSystemOperation.FocusStyle = SourceGrid2.FocusStyle.None;
			this.grdSystemOperation.Font = ((System.Drawing.Font)(resources.GetObject("grdSystemOperation.Font")));
			this.grdSystemOperation.GridToolTipActive = true;
			this.grdSystemOperation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdSystemOperation.ImeMode")));
			this.grdSystemOperation.Location = ((System.Drawing.Point)(resources.GetObject("grdSystemOperation.Location")));
			this.grdSystemOperation.Name = "grdSystemOperation";
			this.grdSystemOperation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdSystemOperation.RightToLeft")));
			this.grdSystemOperation.Size = ((System.Drawing.Size)(resources.GetObject("grdSystemOperation.Size")));
			this.grdSystemOperation.SpecialKeys = ((SourceGrid2.GridSpecialKeys)(resources.GetObject("grdSystemOperation.SpecialKeys")));
			this.grdSystemOperation.TabIndex = ((int)(resources.GetObject("grdSystemOperation.TabIndex")));
			this.grdSystemOperation.Text = resources.GetString("grdSystemOperation.Text");
			this.grdSystemOperation.Visible = ((bool)(resources.GetObject("grdSystemOperation.Visible")));
			// 
			// grdControlOutput
			// 
			this.grdControlOutput.AccessibleDescription = resources.GetString("grdControlOutput.AccessibleDescription");
			this.grdControlOutput.AccessibleName = resources.GetString("grdControlOutput.AccessibleName");
			this.grdControlOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdControlOutput.Anchor")));
			this.grdControlOutput.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdControlOutput.AutoScrollMargin")));
			this.grdControlOutput.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdControlOutput.AutoScrollMinSize")));
			this.grdControlOutput.AutoSizeMinHeight = 10;
			this.grdControlOutput.AutoSizeMinWidth = 10;
			this.grdControlOutput.AutoStretchColumnsToFitWidth = false;
			this.grdControlOutput.AutoStretchRowsToFitHeight = false;
			this.grdControlOutput.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdControlOutput.BackgroundImage")));
			this.grdControlOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdControlOutput.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grdControlOutput.CustomSort = false;
			this.grdControlOutput.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdControlOutput.Dock")));
			this.grdControlOutput.Enabled = ((bool)(resources.GetObject("grdControlOutput.Enabled")));
			this.grdControlOutput.FocusStyle = SourceGrid2.FocusStyle.None;
			this.grdControlOutput.Font = ((System.Drawing.Font)(resources.GetObject("grdControlOutput.Font")));
			this.grdControlOutput.GridToolTipActive = true;
			this.grdControlOutput.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdControlOutput.ImeMode")));
			this.grdControlOutput.Location = ((System.Drawing.Point)(resources.GetObject("grdControlOutput.Location")));
			this.grdControlOutput.Name = "grdControlOutput";
			this.grdControlOutput.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdControlOutput.RightToLeft")));
			this.grdControlOutput.Size = ((System.Drawing.Size)(resources.GetObject("grdControlOutput.Size")));
			this.grdControlOutput.SpecialKeys = ((SourceGrid2.GridSpecialKeys)(resources.GetObject("grdControlOutput.SpecialKeys")));
			this.grdControlOutput.TabIndex = ((int)(resources.GetObject("grdControlOutput.TabIndex")));
			this.grdControlOutput.Text = resources.GetString("grdControlOutput.Text");
			this.grdControlOutput.Visible = ((bool)(resources.GetObject("grdControlOutput.Visible")));
			// 
			// grdVoiceOutput
			// 
			this.grdVoiceOutput.AccessibleDescription = resources.GetString("grdVoiceOutput.AccessibleDescription");
			this.grdVoiceOutput.AccessibleName = resources.GetString("grdVoiceOutput.AccessibleName");
			this.grdVoiceOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdVoiceOutput.Anchor")));
			this.grdVoiceOutput.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdVoiceOutput.AutoScrollMargin")));
			this.grdVoiceOutput.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdVoiceOutput.AutoScrollMinSize")));
			this.grdVoiceOutput.AutoSizeMinHeight = 10;
			this.grdVoiceOutput.AutoSizeMinWidth = 10;
			this.grdVoiceOutput.AutoStretchColumnsToFitWidth = false;
			this.grdVoiceOutput.AutoStretchRowsToFitHeight = false;
			this.grdVoiceOutput.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdVoiceOutput.BackgroundImage")));
			this.grdVoiceOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdVoiceOutput.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grdVoiceOutput.CustomSort = false;
			this.grdVoiceOutput.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdVoiceOutput.Dock")));
			this.grdVoiceOutput.Enabled = ((bool)(resources.GetObject("grdVoiceOutput.Enabled")));
			this.grdVoiceOutput.FocusStyle = SourceGrid2.FocusStyle.None;
			this.grdVoiceOutput.Font = ((System.Drawing.Font)(resources.GetObject("grdVoiceOutput.Font")));
			this.grdVoiceOutput.GridToolTipActive = true;
			this.grdVoiceOutput.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdVoiceOutput.ImeMode")));
			this.grdVoiceOutput.Location = ((System.Drawing.Point)(resources.GetObject("grdVoiceOutput.Location")));
			this.grdVoiceOutput.Name = "grdVoiceOutput";
			this.grdVoiceOutput.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdVoiceOutput.RightToLeft")));
			this.grdVoiceOutput.Size = ((System.Drawing.Size)(resources.GetObject("grdVoiceOutput.Size")));
			this.grdVoiceOutput.SpecialKeys = ((SourceGrid2.GridSpecialKeys)(resources.GetObject("grdVoiceOutput.SpecialKeys")));
			this.grdVoiceOutput.TabIndex = ((int)(resources.GetObject("grdVoiceOutput.TabIndex")));
			this.grdVoiceOutput.Text = resources.GetString("grdVoiceOutput.Text");
			this.grdVoiceOutput.Visible = ((bool)(resources.GetObject("grdVoiceOutput.Visible")));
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
			// grpSystemOperation
			// 
			this.grpSystemOperation.AccessibleDescription = resources.GetString("grpSystemOperation.AccessibleDescription");
			this.grpSystemOperation.AccessibleName = resources.GetString("grpSystemOperation.AccessibleName");
			this.grpSystemOperation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpSystemOperation.Anchor")));
			this.grpSystemOperation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpSystemOperation.BackgroundImage")));
			this.grpSystemOperation.Controls.Add(this.grdSystemOperation);
			this.grpSystemOperation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpSystemOperation.Dock")));
			this.grpSystemOperation.Enabled = ((bool)(resources.GetObject("grpSystemOperation.Enabled")));
			this.grpSystemOperation.Font = ((System.Drawing.Font)(resources.GetObject("grpSystemOperation.Font")));
			this.grpSystemOperation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpSystemOperation.ImeMode")));
			this.grpSystemOperation.Location = ((System.Drawing.Point)(resources.GetObject("grpSystemOperation.Location")));
			this.grpSystemOperation.Name = "grpSystemOperation";
			this.grpSystemOperation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpSystemOperation.RightToLeft")));
			this.grpSystemOperation.Size = ((System.Drawing.Size)(resources.GetObject("grpSystemOperation.Size")));
			this.grpSystemOperation.TabIndex = ((int)(resources.GetObject("grpSystemOperation.TabIndex")));
			this.grpSystemOperation.TabStop = false;
			this.grpSystemOperation.Text = resources.GetString("grpSystemOperation.Text");
			this.grpSystemOperation.Visible = ((bool)(resources.GetObject("grpSystemOperation.Visible")));
			// 
			// grpControlInput
			// 
			this.grpControlInput.AccessibleDescription = resources.GetString("grpControlInput.AccessibleDescription");
			this.grpControlInput.AccessibleName = resources.GetString("grpControlInput.AccessibleName");
			this.grpControlInput.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpControlInput.Anchor")));
			this.grpControlInput.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpControlInput.BackgroundImage")));
			this.grpControlInput.Controls.Add(this.grdControlInput);
			this.grpControlInput.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpControlInput.Dock")));
			this.grpControlInput.Enabled = ((bool)(resources.GetObject("grpControlInput.Enabled")));
			this.grpControlInput.Font = ((System.Drawing.Font)(resources.GetObject("grpControlInput.Font")));
			this.grpControlInput.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpControlInput.ImeMode")));
			this.grpControlInput.Location = ((System.Drawing.Point)(resources.GetObject("grpControlInput.Location")));
			this.grpControlInput.Name = "grpControlInput";
			this.grpControlInput.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpControlInput.RightToLeft")));
			this.grpControlInput.Size = ((System.Drawing.Size)(resources.GetObject("grpControlInput.Size")));
			this.grpControlInput.TabIndex = ((int)(resources.GetObject("grpControlInput.TabIndex")));
			this.grpControlInput.TabStop = false;
			this.grpControlInput.Text = resources.GetString("grpControlInput.Text");
			this.grpControlInput.Visible = ((bool)(resources.GetObject("grpControlInput.Visible")));
			// 
			// grpControlOutput
			// 
			this.grpControlOutput.AccessibleDescription = resources.GetString("grpControlOutput.AccessibleDescription");
			this.grpControlOutput.AccessibleName = resources.GetString("grpControlOutput.AccessibleName");
			this.grpControlOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpControlOutput.Anchor")));
			this.grpControlOutput.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpControlOutput.BackgroundImage")));
			this.grpControlOutput.Controls.Add(this.grdControlOutput);
			this.grpControlOutput.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpControlOutput.Dock")));
			this.grpControlOutput.Enabled = ((bool)(resources.GetObject("grpControlOutput.Enabled")));
			this.grpControlOutput.Font = ((System.Drawing.Font)(resources.GetObject("grpControlOutput.Font")));
			this.grpControlOutput.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpControlOutput.ImeMode")));
			this.grpControlOutput.Location = ((System.Drawing.Point)(resources.GetObject("grpControlOutput.Location")));
			this.grpControlOutput.Name = "grpControlOutput";
			this.grpControlOutput.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpControlOutput.RightToLeft")));
			this.grpControlOutput.Size = ((System.Drawing.Size)(resources.GetObject("grpControlOutput.Size")));
			this.grpControlOutput.TabIndex = ((int)(resources.GetObject("grpControlOutput.TabIndex")));
			this.grpControlOutput.TabStop = false;
			this.grpControlOutput.Text = resources.GetString("grpControlOutput.Text");
			this.grpControlOutput.Visible = ((bool)(resources.GetObject("grpControlOutput.Visible")));
			// 
			// grpVoiceOutput
			// 
			this.grpVoiceOutput.AccessibleDescription = resources.GetString("grpVoiceOutput.AccessibleDescription");
			this.grpVoiceOutput.AccessibleName = resources.GetString("grpVoiceOutput.AccessibleName");
			this.grpVoiceOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpVoiceOutput.Anchor")));
			this.grpVoiceOutput.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpVoiceOutput.BackgroundImage")));
			this.grpVoiceOutput.Controls.Add(this.grdVoiceOutput);
			this.grpVoiceOutput.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpVoiceOutput.Dock")));
			this.grpVoiceOutput.Enabled = ((bool)(resources.GetObject("grpVoiceOutput.Enabled")));
			this.grpVoiceOutput.Font = ((System.Drawing.Font)(resources.GetObject("grpVoiceOutput.Font")));
			this.grpVoiceOutput.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpVoiceOutput.ImeMode")));
			this.grpVoiceOutput.Location = ((System.Drawing.Point)(resources.GetObject("grpVoiceOutput.Location")));
			this.grpVoiceOutput.Name = "grpVoiceOutput";
			this.grpVoiceOutput.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpVoiceOutput.RightToLeft")));
			this.grpVoiceOutput.Size = ((System.Drawing.Size)(resources.GetObject("grpVoiceOutput.Size")));
			this.grpVoiceOutput.TabIndex = ((int)(resources.GetObject("grpVoiceOutput.TabIndex")));
			this.grpVoiceOutput.TabStop = false;
			this.grpVoiceOutput.Text = resources.GetString("grpVoiceOutput.Text");
			this.grpVoiceOutput.Visible = ((bool)(resources.GetObject("grpVoiceOutput.Visible")));
			// 
			// grpFunctionKey
			// 
			this.grpFunctionKey.AccessibleDescription = resources.GetString("grpFunctionKey.AccessibleDescription");
			this.grpFunctionKey.AccessibleName = resources.GetString("grpFunctionKey.AccessibleName");
			this.grpFunctionKey.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpFunctionKey.Anchor")));
			this.grpFunctionKey.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpFunctionKey.BackgroundImage")));
			this.grpFunctionKey.Controls.Add(this.grdFunctionKey);
			this.grpFunctionKey.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpFunctionKey.Dock")));
			this.grpFunctionKey.Enabled = ((bool)(resources.GetObject("grpFunctionKey.Enabled")));
			this.grpFunctionKey.Font = ((System.Drawing.Font)(resources.GetObject("grpFunctionKey.Font")));
			this.grpFunctionKey.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpFunctionKey.ImeMode")));
			this.grpFunctionKey.Location = ((System.Drawing.Point)(resources.GetObject("grpFunctionKey.Location")));
			this.grpFunctionKey.Name = "grpFunctionKey";
			this.grpFunctionKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpFunctionKey.RightToLeft")));
			this.grpFunctionKey.Size = ((System.Drawing.Size)(resources.GetObject("grpFunctionKey.Size")));
			this.grpFunctionKey.TabIndex = ((int)(resources.GetObject("grpFunctionKey.TabIndex")));
			this.grpFunctionKey.TabStop = false;
			this.grpFunctionKey.Text = resources.GetString("grpFunctionKey.Text");
			this.grpFunctionKey.Visible = ((bool)(resources.GetObject("grpFunctionKey.Visible")));
			// 
			// mnuControlIP
			// 
			this.mnuControlIP.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuCIPCut,
            this.mnuCIPCopy,
            this.mnuCIPPaste,
            this.mnuCIPDel,
            this.mnuCIPEdit});
			this.mnuControlIP.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mnuControlIP.RightToLeft")));
			// 
			// mnuCIPCut
			// 
			this.mnuCIPCut.Enabled = ((bool)(resources.GetObject("mnuCIPCut.Enabled")));
			this.mnuCIPCut.Index = 0;
			this.mnuCIPCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCIPCut.Shortcut")));
			this.mnuCIPCut.ShowShortcut = ((bool)(resources.GetObject("mnuCIPCut.ShowShortcut")));
			this.mnuCIPCut.Text = resources.GetString("mnuCIPCut.Text");
			this.mnuCIPCut.Visible = ((bool)(resources.GetObject("mnuCIPCut.Visible")));
			// 
			// mnuCIPCopy
			// 
			this.mnuCIPCopy.Enabled = ((bool)(resources.GetObject("mnuCIPCopy.Enabled")));
			this.mnuCIPCopy.Index = 1;
			this.mnuCIPCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCIPCopy.Shortcut")));
			this.mnuCIPCopy.ShowShortcut = ((bool)(resources.GetObject("mnuCIPCopy.ShowShortcut")));
			this.mnuCIPCopy.Text = resources.GetString("mnuCIPCopy.Text");
			this.mnuCIPCopy.Visible = ((bool)(resources.GetObject("mnuCIPCopy.Visible")));
			// 
			// mnuCIPPaste
			// 
			this.mnuCIPPaste.Enabled = ((bool)(resources.GetObject("mnuCIPPaste.Enabled")));
			this.mnuCIPPaste.Index = 2;
			this.mnuCIPPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCIPPaste.Shortcut")));
			this.mnuCIPPaste.ShowShortcut = ((bool)(resources.GetObject("mnuCIPPaste.ShowShortcut")));
			this.mnuCIPPaste.Text = resources.GetString("mnuCIPPaste.Text");
			this.mnuCIPPaste.Visible = ((bool)(resources.GetObject("mnuCIPPaste.Visible")));
			// 
			// mnuCIPEdit
			// 
			this.mnuCIPEdit.Enabled = ((bool)(resources.GetObject("mnuCIPEdit.Enabled")));
			this.mnuCIPEdit.Index = 4;
			this.mnuCIPEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCIPEdit.Shortcut")));
			this.mnuCIPEdit.ShowShortcut = ((bool)(resources.GetObject("mnuCIPEdit.ShowShortcut")));
			this.mnuCIPEdit.Text = resources.GetString("mnuCIPEdit.Text");
			this.mnuCIPEdit.Visible = ((bool)(resources.GetObject("mnuCIPEdit.Visible")));
			// 
			// mnuFunKey
			// 
			this.mnuFunKey.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFKCut,
            this.mnuFKCopy,
            this.mnuFKPaste,
            this.mnuFKDel,
            this.mnuFKEdit});
			this.mnuFunKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mnuFunKey.RightToLeft")));
			// 
			// mnuFKCut
			// 
			this.mnuFKCut.Enabled = ((bool)(resources.GetObject("mnuFKCut.Enabled")));
			this.mnuFKCut.Index = 0;
			this.mnuFKCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFKCut.Shortcut")));
			this.mnuFKCut.ShowShortcut = ((bool)(resources.GetObject("mnuFKCut.ShowShortcut")));
			this.mnuFKCut.Text = resources.GetString("mnuFKCut.Text");
			this.mnuFKCut.Visible = ((bool)(resources.GetObject("mnuFKCut.Visible")));
			// 
			// mnuFKCopy
			// 
			this.mnuFKCopy.Enabled = ((bool)(resources.GetObject("mnuFKCopy.Enabled")));
			this.mnuFKCopy.Index = 1;
			this.mnuFKCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFKCopy.Shortcut")));
			this.mnuFKCopy.ShowShortcut = ((bool)(resources.GetObject("mnuFKCopy.ShowShortcut")));
			this.mnuFKCopy.Text = resources.GetString("mnuFKCopy.Text");
			this.mnuFKCopy.Visible = ((bool)(resources.GetObject("mnuFKCopy.Visible")));
			// 
			// mnuFKPaste
			// 
			this.mnuFKPaste.Enabled = ((bool)(resources.GetObject("mnuFKPaste.Enabled")));
			this.mnuFKPaste.Index = 2;
			this.mnuFKPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFKPaste.Shortcut")));
			this.mnuFKPaste.ShowShortcut = ((bool)(resources.GetObject("mnuFKPaste.ShowShortcut")));
			this.mnuFKPaste.Text = resources.GetString("mnuFKPaste.Text");
			this.mnuFKPaste.Visible = ((bool)(resources.GetObject("mnuFKPaste.Visible")));
			// 
			// mnuFKEdit
			// 
			this.mnuFKEdit.Enabled = ((bool)(resources.GetObject("mnuFKEdit.Enabled")));
			this.mnuFKEdit.Index = 4;
			this.mnuFKEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFKEdit.Shortcut")));
			this.mnuFKEdit.ShowShortcut = ((bool)(resources.GetObject("mnuFKEdit.ShowShortcut")));
			this.mnuFKEdit.Text = resources.GetString("mnuFKEdit.Text");
			this.mnuFKEdit.Visible = ((bool)(resources.GetObject("mnuFKEdit.Visible")));
			// 
			// mnuCIPDel
			// 
			this.mnuCIPDel.Enabled = ((bool)(resources.GetObject("mnuCIPDel.Enabled")));
			this.mnuCIPDel.Index = 3;
			this.mnuCIPDel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCIPDel.Shortcut")));
			this.mnuCIPDel.ShowShortcut = ((bool)(resources.GetObject("mnuCIPDel.ShowShortcut")));
			this.mnuCIPDel.Text = resources.GetString("mnuCIPDel.Text");
			this.mnuCIPDel.Visible = ((bool)(resources.GetObject("mnuCIPDel.Visible")));
			// 
			// mnuFKDel
			// 
			this.mnuFKDel.Enabled = ((bool)(resources.GetObject("mnuFKDel.Enabled")));
			this.mnuFKDel.Index = 3;
			this.mnuFKDel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFKDel.Shortcut")));
			this.mnuFKDel.ShowShortcut = ((bool)(resources.GetObject("mnuFKDel.ShowShortcut")));
			this.mnuFKDel.Text = resources.GetString("mnuFKDel.Text");
			this.mnuFKDel.Visible = ((bool)(resources.GetObject("mnuFKDel.Visible")));
			// 
			// Settings
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.grpFunctionKey);
			this.Controls.Add(this.grpVoiceOutput);
			this.Controls.Add(this.grpControlOutput);
			this.Controls.Add(this.grpControlInput);
			this.Controls.Add(this.grpSystemOperation);
			this.Controls.Add(this.lblTitle);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "Settings";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.Settings_Load);
			this.grpSystemOperation.ResumeLayout(false);
			this.grpControlInput.ResumeLayout(false);
			this.grpControlOutput.ResumeLayout(false);
			this.grpVoiceOutput.ResumeLayout(false);
			this.grpFunctionKey.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region ContextMenu Events
		/// <summary>
		/// Invokes the Edit start entry screen for selected row in the control input grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuCIPEdit_Click(object sender, EventArgs e)
		{
			// Opens the editor for the first selected row only. The header row gives -1 after the
			// header offset is removed, and that case is ignored.
			try
			{
				if(grdControlInput.Selection.SelectedRows.Length == 0)
				{
					//if no row is selected in the grid
					//then just return back
					return;
				}
				//get the selected row index
				int lastRowIndex = grdControlInput.Selection.SelectedRows[0].Index - 1 ;
				if(lastRowIndex >= 0)
				{
					//spawn the Start Number Edit screen
					SpawnCtrlIPStartNoEdit(lastRowIndex);
				}
			}
			catch (Exception ex)
			{
				// HandleException logs the error and then shows it, so a failure here reaches the
				// user without closing the form.
				HandleException(ex);
			}
		}
		/// <summary>
		/// Invokes the cut option for the selected rows in the grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuCIPCut_Click(object sender, System.EventArgs e)
		{
			// Cut, delete and copy on this grid all go through CopyToClipboard, passing the grid
			// by reference and the GRIDUPDATEMODE value for the operation.
			try
			{
				CopyToClipboard(ref grdControlInput, TORNEVAN.Settings.GRIDUPDATEMODE.UPDATEMODE_CUT);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}
		/// <summary>
		/// Invokes the delete option for the selected rows in the grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuCIPDel_Click(object sender, EventArgs e)
		{
			try
			{
				CopyToClipboard(ref grdControlInput, TORNEVAN.Settings.GRIDUPDATEMODE.UPDATEMODE_DEL);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}
		/// <summary>
		/// Invokes the copy option for the selected rows in the grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuCIPCopy_Click(object sender, System.EventArgs e)
		{
			try
			{
				CopyToClipboard(ref grdControlInput, TORNEVAN.Settings.GRIDUPDATEMODE.UPDATEMODE_COPY);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}
		/// <summary>
		/// Invokes the paste option for the selected rows in the grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuCIPPaste_Click(object sender, System.EventArgs e)
		{
			// Pastes the copied rows into the control input data starting at the selection. The
			// first rows go to the selected rows in selection order, and the rest follow one by
			// one below the last selected row. Pasting stops at the end of the grid or at the
			// first target row that already has a playlist name, so no assigned row is overwritten
			// by this loop.
			try
			{
				int copyCount = _clipboardData.CopyCount;
				int selectionCount = grdControlInput.Selection.Count;
				int selectedRowIndex = 0;

				// With nothing copied yet, the data and the menu states are left as they are.
				if(copyCount == 0)
				{
					return;
				}
				for(int rowCount=0;rowCount<copyCount;rowCount++)
				{
					if(rowCount < selectionCount)
					{
						// The grid row minus the header row gives the data index. An index at or
						// past RowsCount - 1 lies beyond the last data row and ends the paste.
						selectedRowIndex = grdControlInput.Selection.SelectedRows[rowCount].Index - 1;
						if(selectedRowIndex >=  grdControlInput.RowsCount - 1)
							break;
                        // The header row gives -1. It is skipped, and the next clipboard row is
                        // still tried.
                        if(selectedRowIndex <0)
							continue;
					}
					else
					{
						// Past the selection, rows continue below the last selected one. For
						// example, with one selected row at grid row 5 (data 4) and three copied
						// rows: rowCount 0 goes to data 4, rowCount 1 to 5 + (1 - 1) = 5, and
						// rowCount 2 to 6. Because of the header offset, the grid index already
						// equals the next data index.
						selectedRowIndex = grdControlInput.Selection.SelectedRows[selectionCount - 1].Index + (rowCount - selectionCount);
						if(selectedRowIndex >=  grdControlInput.RowsCount - 1)
							break;
                        if(selectedRowIndex <0)
							continue;
					}
					// An occupied target stops the whole paste rather than being skipped, so any
					// remaining clipboard rows are dropped.
					if(!_settingsData.ControlInput.PLName.GetValue(selectedRowIndex).ToString().Equals(string.Empty))
						break;

					string playlistName = ((ClipboardData)_clipboardData.DataCopied.GetValue(rowCount)).PLName;
					bool extControlEnabled = false;
					// A grid with more data rows than FileManagerUtil.DirectCISecCount is in the
					// larger binary layout, where no special entry is kept.
					if(grdControlInput.RowsCount -1 > FileManagerUtil.DirectCISecCount)
						extControlEnabled = true;
					
					// A special entry keeps its name only when it lands in its own fixed row (the
					// 1-based constant minus 1) of the direct layout. Anywhere else the name
					// becomes _noneDisplay, while the other six columns are still copied from the
					// clipboard.
					if(playlistName.Equals(AppUtil.GetMessage("ID_STG_REC")))
					{
						if(!selectedRowIndex.Equals(_recControlIPRow - 1)||extControlEnabled)
							playlistName = _noneDisplay;
					}
					else if(playlistName.Equals(AppUtil.GetMessage("ID_STG_DEL")))
					{
						if(!selectedRowIndex.Equals(_delControlIPRow - 1)||extControlEnabled)
							playlistName = _noneDisplay;
					}
					else if(playlistName.Equals(AppUtil.GetMessage("ID_STG_STP1")))
					{
						if(!selectedRowIndex.Equals(_stop1ControlIPRow - 1)||extControlEnabled)
							playlistName = _noneDisplay;
					}
					else if(playlistName.Equals(AppUtil.GetMessage("ID_STG_STP2")))
					{
						// The second stop entry also needs system operation cell [0,1], the output
						// mode, to show the dual mode text.
						if(!selectedRowIndex.Equals(_stop2ControlIPRow - 1)||extControlEnabled||!grdSystemOperation[0,1].DisplayText.Equals(AppUtil.GetMessage("ID_STG_DUAL")))
							playlistName = _noneDisplay;
					}
					// Writing the arrays is enough to change the grid, because its cells read
					// these arrays. The Refresh after the loop repaints them.
					_settingsData.ControlInput.PLName.SetValue(playlistName,selectedRowIndex);
					_settingsData.ControlInput.OPDest.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(rowCount)).OPDest,selectedRowIndex);
					_settingsData.ControlInput.RepMode.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(rowCount)).RepMode,selectedRowIndex);
					_settingsData.ControlInput.RepFreq.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(rowCount)).RepFreq,selectedRowIndex);
					_settingsData.ControlInput.IntTime.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(rowCount)).IntTime,selectedRowIndex);
					_settingsData.ControlInput.Shuffle.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(rowCount)).Shuffle,selectedRowIndex);
					_settingsData.ControlInput.Emergency.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(rowCount)).Emergency,selectedRowIndex);
				}
				// The form is marked dirty after the loop even when no row was written, for
				// example when the first target was already occupied.
				SetDirty(true);	
				
				grdControlInput.Refresh();
				// Reruns the selection handler with null arguments, which it does not use, so the
				// menu items match the changed rows.
				CIP_Selection_SelectionChange(null,null);
				
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}
		/// <summary>
		/// Invokes the Edit start entry screen for selected row in the function key grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuFKEdit_Click(object sender, EventArgs e)
		{
			// Works like mnuCIPEdit_Click on the function key grid and opens the dialog through
			// SpawnFunKeyStartNoEdit.
			try
			{
				if(grdFunctionKey.Selection.SelectedRows.Length == 0)
				{
					//if no row is selected in the grid
					//then just return back
					return;
				}
				//get the selected row index
				int lastRowIndex = grdFunctionKey.Selection.SelectedRows[0].Index - 1 ;
				if(lastRowIndex >= 0)
				{
					//spawn the Start Number Edit screen
					SpawnFunKeyStartNoEdit(lastRowIndex);
				}
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}		
		}
		/// <summary>
		/// Invokes the cut option for the selected rows in the grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuFKCut_Click(object sender, EventArgs e)
		{
			try
			{
				// The function key cut, delete and copy handlers pass grdFunctionKey to the same
				// CopyToClipboard routine, so the two key grids share one clipboard.
				CopyToClipboard(ref grdFunctionKey, TORNEVAN.Settings.GRIDUPDATEMODE.UPDATEMODE_CUT);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}		
		}
		/// <summary>
		/// Invokes the delete option for the selected rows in the grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuFKDel_Click(object sender, EventArgs e)
		{
			try
			{
				CopyToClipboard(ref grdFunctionKey, TORNEVAN.Settings.GRIDUPDATEMODE.UPDATEMODE_DEL);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}		
		}
		/// <summary>
		/// Invokes the copy option for the selected rows in the grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuFKCopy_Click(object sender, EventArgs e)
		{
			try
			{
				CopyToClipboard(ref grdFunctionKey, TORNEVAN.Settings.GRIDUPDATEMODE.UPDATEMODE_COPY);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}		
		}
		/// <summary>
		/// Invokes the paste option for the selected rows in the grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuFKPaste_Click(object sender, EventArgs e)
		{
			// Uses the same target-row rules as the control input paste: selected rows first, then
			// rows below the last selected one, stopping at an occupied row or the grid end.
			try
			{
				int copyCount = _clipboardData.CopyCount;
				int selectionCount = grdFunctionKey.Selection.Count;
				int selectedRowIndex = 0;
                
				if(copyCount == 0)
				{
					return;
				}
				for(int rowCount=0;rowCount<copyCount;rowCount++)
				{
					if(rowCount < selectionCount)
					{
						selectedRowIndex = grdFunctionKey.Selection.SelectedRows[rowCount].Index - 1;
						if(selectedRowIndex >=  grdFunctionKey.RowsCount - 1)
							break;
                        if(selectedRowIndex <0)
							continue;
					}
					else
					{
						selectedRowIndex = grdFunctionKey.Selection.SelectedRows[selectionCount - 1].Index + (rowCount - selectionCount);
						if(selectedRowIndex >=  grdFunctionKey.RowsCount - 1)
							break;
                        if(selectedRowIndex <0)
							continue;
					}
					if(!_settingsData.FunctionKey.PLName.GetValue(selectedRowIndex).ToString().Equals(string.Empty))
						break;

					string playlistName = ((ClipboardData)_clipboardData.DataCopied.GetValue(rowCount)).PLName;					
					// No function key row may hold a special entry, so deletion, recording and
					// both stop names become _noneDisplay wherever they land. The remaining
					// columns are copied unchanged.
					if(playlistName.Equals(AppUtil.GetMessage("ID_STG_REC"))||playlistName.Equals(AppUtil.GetMessage("ID_STG_DEL"))||
													playlistName.Equals(AppUtil.GetMessage("ID_STG_STP1"))||playlistName.Equals(AppUtil.GetMessage("ID_STG_STP2")))
						{
							playlistName = _noneDisplay;
						}
						_settingsData.FunctionKey.PLName.SetValue(playlistName,selectedRowIndex);
						_settingsData.FunctionKey.OPDest.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(rowCount)).OPDest,selectedRowIndex);
						_settingsData.FunctionKey.RepMode.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(rowCount)).RepMode,selectedRowIndex);
						_settingsData.FunctionKey.RepFreq.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(rowCount)).RepFreq,selectedRowIndex);
						_settingsData.FunctionKey.IntTime.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(rowCount)).IntTime,selectedRowIndex);
						_settingsData.FunctionKey.Shuffle.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(rowCount)).Shuffle,selectedRowIndex);
						_settingsData.FunctionKey.Emergency.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(rowCount)).Emergency,selectedRowIndex);
					
				}
				// The form is marked dirty even when the first target row was occupied and nothing
				// was written.
				SetDirty(true);
				
				grdFunctionKey.Refresh();
				FK_Selection_SelectionChange(null,null);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}		
		}

		/// <summary>
		/// This method checks whether selected rows in the grid have no unit name 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CIP_Selection_SelectionChange(object sender, SourceGrid2.SelectionChangeEventArgs e)
		{
			// Recomputes the context and main edit menus from the selection. The range covers its
			// first to last row, and grid rows become data indexes by subtracting the header row,
			// so a range that starts on the header gives -1.
			try
			{
				int startSelectedRowIndex = grdControlInput.Selection.GetRange().Start.Row - 1;
				int endSelectedRowIndex = grdControlInput.Selection.GetRange().End.Row - 1;

				bool unitNameFree = true;
				
				// The main edit menu starts disabled and is enabled again further down only when a
				// selected row has content.
				AppUtil.GetMainForm().DisableEditMenu(true);
				
				// Paste is offered when the first selected row is free and something has been
				// copied. When that row is occupied, only the context paste item is disabled here,
				// and the main paste menu is handled in the else branch below.
				if(startSelectedRowIndex >= 0)
				{
					if(_settingsData.ControlInput.PLName.GetValue(startSelectedRowIndex).ToString().Equals(string.Empty))
					{
						if(_clipboardData.CopyCount > 0)
						{
							mnuCIPPaste.Enabled = true;
							AppUtil.GetMainForm().EnablePasteMenu();
						}
					}
					else
					{
						mnuCIPPaste.Enabled = false;
					}
				}

			
                // The range can include rows that are not selected, so each row must have its own
                // Select flag set (grid row = data index + 1) before its name counts.
                for(int rowCount = startSelectedRowIndex;rowCount<=endSelectedRowIndex;rowCount++)
				{
                    if(rowCount >= 0 && grdControlInput.Rows[rowCount+1].Select)
					
                        if(!_settingsData.ControlInput.PLName.GetValue(rowCount).ToString().Equals(string.Empty))
						{
							unitNameFree = false;
							break;
						}
				}
				
				// If no selected row has a name, cut, delete and copy have nothing to act on and
				// stay disabled.
				if(unitNameFree)
				{
					mnuCIPCut.Enabled = false;
					mnuCIPDel.Enabled = false;
					mnuCIPCopy.Enabled = false;
				}
				else
				{
					mnuCIPCut.Enabled = true;
					mnuCIPDel.Enabled = true;
					mnuCIPCopy.Enabled = true;	
					AppUtil.GetMainForm().DisableEditMenu(false);
				
					// The main paste menu is disabled when the first selected row is occupied or
					// when the range starts on the header.
					if(startSelectedRowIndex >= 0)
					{
						if(!_settingsData.ControlInput.PLName.GetValue(startSelectedRowIndex).ToString().Equals(string.Empty))
						{
							AppUtil.GetMainForm().DisablePasteMenu();
						}
					}
					else
					{
						AppUtil.GetMainForm().DisablePasteMenu();
					}				
				}			
			}
			catch (Exception ex)
			{
				// Errors here are written to the log but, unlike HandleException, are not shown to
				// the user.
				ErrorLog.Write(LogType.FL,ex);
			}
		}

		/// <summary>
		/// This method checks whether selected rows in the grid have no unit name 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FK_Selection_SelectionChange(object sender, SourceGrid2.SelectionChangeEventArgs e)
		{
			// Applies the same rules as CIP_Selection_SelectionChange to the function key grid and
			// its own context menu items.
			try
			{
				int startSelectedRowIndex = grdFunctionKey.Selection.GetRange().Start.Row - 1;
				int endSelectedRowIndex = grdFunctionKey.Selection.GetRange().End.Row - 1;

				bool unitNameFree = true;
				
				AppUtil.GetMainForm().DisableEditMenu(true);

				if(startSelectedRowIndex >= 0)
				{
					if(_settingsData.FunctionKey.PLName.GetValue(startSelectedRowIndex).ToString().Equals(string.Empty))
					{
						if(_clipboardData.CopyCount > 0)
						{
							mnuFKPaste.Enabled = true;
							AppUtil.GetMainForm().EnablePasteMenu();
						}
					}
					else
					{
						mnuFKPaste.Enabled = false;
					}
				}

				
				for(int rowCount = startSelectedRowIndex;rowCount<=endSelectedRowIndex;rowCount++)
				{
                    if(rowCount >= 0 && grdFunctionKey.Rows[rowCount+1].Select)
						
						if(!_settingsData.FunctionKey.PLName.GetValue(rowCount).ToString().Equals(string.Empty))
						{
							unitNameFree = false;
							break;
						}
				}
				
				if(unitNameFree)
				{
					mnuFKCut.Enabled = false;
					mnuFKDel.Enabled = false;
					mnuFKCopy.Enabled = false;
				}
				else
				{
					mnuFKCut.Enabled = true;
					mnuFKDel.Enabled = true;
					mnuFKCopy.Enabled = true;	
					AppUtil.GetMainForm().DisableEditMenu(false);
				
					if(startSelectedRowIndex >= 0)
					{
						if(!_settingsData.FunctionKey.PLName.GetValue(startSelectedRowIndex).ToString().Equals(string.Empty))
						{
							AppUtil.GetMainForm().DisablePasteMenu();
						}
					}
					else
					{
						AppUtil.GetMainForm().DisablePasteMenu();
					}				
				}
			}
			catch (Exception ex)
			{
				ErrorLog.Write(LogType.FL,ex);
			}
		}

		#endregion
		#region SaveXX Methods
		
		/// <summary>
		/// Routes the main form's copy command to whichever key grid holds focus. FocusRow.Index
		/// &gt; 0 leaves out the header row, and focus in a setup grid does nothing.
		/// </summary>
		protected override void OnCopy()
		{
			try
			{
				if(grdControlInput.ContainsFocus && grdControlInput.FocusRow.Index > 0)
					mnuCIPCopy_Click(null,null);
				else if(grdFunctionKey.ContainsFocus && grdFunctionKey.FocusRow.Index > 0)
					mnuFKCopy_Click(null,null);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}

		/// <summary>
		/// Uses the same routing as OnCopy and calls the matching cut handler.
		/// </summary>
		protected override void OnCut()
		{
			try
			{
				if(grdControlInput.ContainsFocus && grdControlInput.FocusRow.Index > 0)
					mnuCIPCut_Click(null,null);
				else if(grdFunctionKey.ContainsFocus && grdFunctionKey.FocusRow.Index > 0)
					mnuFKCut_Click(null,null);
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}

		/// <summary>
		/// Uses the same routing as OnCopy and calls the matching paste handler.
		/// </summary>
		protected override void OnPaste()
		{
			try
			{
				if(grdControlInput.ContainsFocus && grdControlInput.FocusRow.Index > 0)
					mnuCIPPaste_Click(null,null);
				else if(grdFunctionKey.ContainsFocus && grdFunctionKey.FocusRow.Index > 0)
					mnuFKPaste_Click(null,null);
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}

		/// <summary>
		/// Reports the DirtyForm flag that SetDirty maintains.
		/// </summary>
		protected override bool OnIsDirty()
		{
			return DirtyForm;
		}

		protected override bool OnSave()
		{
			try
			{	
				// Focus moves to the control input grid first, so a setup grid that held focus
				// loses it before its display text is read.
				grdControlInput.Focus();

				// Each reader writes into _setupFile or _keyFile in memory. Nothing reaches disk
				// until the two Save calls below.
				GetSystemOperationDataFromScreen();
				GetControlOutputDataFromScreen();
				GetVoiceOutputDataFromScreen();
				GetControlInputDataFromScreen();
				GetFunctionKeyDataFromScreen();
                
				// _setupFile is saved before _keyFile. If a reader or a save throws, the steps
				// after it do not run, the form stays dirty and false is returned.
				_setupFile.Save();
                _keyFile.Save();
				
				SetDirty(false);
			}
			catch (Exception ex)
			{
				HandleException(ex);
				return false;
			}
			return true;		
		}

		protected override void OnClose()
		{
			try
			{
				// Close ends the form. Any error in closing is reported through HandleException.
				Close();
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}		
		}

		/// <summary>
		/// Converts each setup row's display text back to a numeric code, reading the value column
		/// [row,1]. The codes follow the item order of each combo box in InitializeSystemOperation,
		/// so item i maps to code i. Text that matches no item falls back to 0x00, the first item.
		/// </summary>
		private void GetSystemOperationDataFromScreen()
		{
			string tempValue = grdSystemOperation[0,1].DisplayText;

			if(tempValue.Equals(AppUtil.GetMessage("ID_STG_UNITARY")))
				_setupFile.OutputMode = 0x00;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_DUAL")))
				_setupFile.OutputMode = 0x01;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_4UNITARY")))
				_setupFile.OutputMode = 0x02;
			else
				_setupFile.OutputMode = 0x00;

			// The control input mode saved here is the same cell that decides the control input
			// grid's row count and whether special entries are kept.
			tempValue = grdSystemOperation[1,1].DisplayText;
			if(tempValue.Equals(AppUtil.GetMessage("ID_STG_DIRECT")))
				_setupFile.ControlInputMode = 0x00;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_BINARY")))
				_setupFile.ControlInputMode = 0x01;
			else
				_setupFile.ControlInputMode = 0x00;

			tempValue = grdSystemOperation[2,1].DisplayText;
			if(tempValue.Equals(AppUtil.GetMessage("ID_STG_POST_PULSE")))
				_setupFile.StartPriorityMode = 0x00;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_PULSE_AHEAD")))
				_setupFile.StartPriorityMode = 0x01;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_POST_LEVEL")))
				_setupFile.StartPriorityMode = 0x02;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_LEVEL_AHEAD")))
				_setupFile.StartPriorityMode = 0x03;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_MEMORY_1BY1")))
				_setupFile.StartPriorityMode = 0x04;
			else
				_setupFile.StartPriorityMode = 0x00;

			tempValue = grdSystemOperation[3,1].DisplayText;
			if(tempValue.Equals(AppUtil.GetMessage("ID_STG_CONTINUANCE")))
				_setupFile.AutoStartSetting = 0x00;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_EXECUTION")))
				_setupFile.AutoStartSetting = 0x01;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_STOP")))
				_setupFile.AutoStartSetting = 0x02;
			else
				_setupFile.AutoStartSetting = 0x00;

			tempValue = grdSystemOperation[4,1].DisplayText;
			if(tempValue.Equals(AppUtil.GetMessage("ID_STG_LIGHT")))
				_setupFile.LCDBackLightSetting = 0x00;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_TURN_OFF")))
				_setupFile.LCDBackLightSetting = 0x01;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_KEY_SYNC")))
				_setupFile.LCDBackLightSetting = 0x02;
			else
				_setupFile.LCDBackLightSetting = 0x00;

			tempValue = grdSystemOperation[5,1].DisplayText;
			if(tempValue.Equals(AppUtil.GetMessage("ID_STG_OFF")))
				_setupFile.EnhancingSetting = 0x00;
            
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_ON")))
				_setupFile.EnhancingSetting = 0x01;
			else
				_setupFile.EnhancingSetting = 0x00;

		}

		/// <summary>
		/// This is the inverse of GetSystemOperationDataFromScreen. Each code becomes the text of
		/// the combo item with that index. An unknown code shows the first item, so saving
		/// afterwards writes 0x00 in its place.
		/// </summary>
		private void GetSystemOperationDataFromFile()
		{
			switch(_setupFile.OutputMode)
			{
				case (0x00):
					_settingsData.SystemOperation.OPMode = AppUtil.GetMessage("ID_STG_UNITARY");
					break;
				case (0x01):
					_settingsData.SystemOperation.OPMode = AppUtil.GetMessage("ID_STG_DUAL");
					break;
				case (0x02):
					_settingsData.SystemOperation.OPMode = AppUtil.GetMessage("ID_STG_4UNITARY");
					break;
				default:
					_settingsData.SystemOperation.OPMode = AppUtil.GetMessage("ID_STG_UNITARY");
					break;        
			}

			switch(_setupFile.ControlInputMode)
			{
				case(0x00):
					_settingsData.SystemOperation.CtrlIPMode = AppUtil.GetMessage("ID_STG_DIRECT");
					break;
				case(0x01):
					_settingsData.SystemOperation.CtrlIPMode = AppUtil.GetMessage("ID_STG_BINARY");
					break;
				default:
					_settingsData.SystemOperation.CtrlIPMode = AppUtil.GetMessage("ID_STG_DIRECT");
					break;
			}

			switch(_setupFile.StartPriorityMode)
			{
				case(0x00):
					_settingsData.SystemOperation.StartPriorityMode = AppUtil.GetMessage("ID_STG_POST_PULSE");
					break;
				case(0x01):
					_settingsData.SystemOperation.StartPriorityMode = AppUtil.GetMessage("ID_STG_PULSE_AHEAD");
					break;
				case(0x02):
					_settingsData.SystemOperation.StartPriorityMode = AppUtil.GetMessage("ID_STG_POST_LEVEL");
					break;
				case(0x03):
					_settingsData.SystemOperation.StartPriorityMode = AppUtil.GetMessage("ID_STG_LEVEL_AHEAD");
					break;
				case(0x04):
					_settingsData.SystemOperation.StartPriorityMode = AppUtil.GetMessage("ID_STG_MEMORY_1BY1");
					break;
				default:
					_settingsData.SystemOperation.StartPriorityMode = AppUtil.GetMessage("ID_STG_POST_PULSE");
					break;
			}

			switch(_setupFile.AutoStartSetting)
			{
				case(0x00):
					_settingsData.SystemOperation.AutoStartSetting = AppUtil.GetMessage("ID_STG_CONTINUANCE");
					break;
				case(0x01):
					_settingsData.SystemOperation.AutoStartSetting = AppUtil.GetMessage("ID_STG_EXECUTION");
					break;
				case(0x02):
					_settingsData.SystemOperation.AutoStartSetting = AppUtil.GetMessage("ID_STG_STOP");
					break;
				default:
					_settingsData.SystemOperation.AutoStartSetting = AppUtil.GetMessage("ID_STG_CONTINUANCE");
					break;
			}

			switch(_setupFile.LCDBackLightSetting)
			{
				case(0x00):
					_settingsData.SystemOperation.LCDBkLight = AppUtil.GetMessage("ID_STG_LIGHT");
					break;
				case(0x01):
					_settingsData.SystemOperation.LCDBkLight = AppUtil.GetMessage("ID_STG_TURN_OFF");
					break;
				case(0x02):
					_settingsData.SystemOperation.LCDBkLight = AppUtil.GetMessage("ID_STG_KEY_SYNC");
					break;
				default:
					_settingsData.SystemOperation.LCDBkLight = AppUtil.GetMessage("ID_STG_LIGHT");
					break;
			}

			switch(_setupFile.EnhancingSetting)
			{
				case(0x00):
					_settingsData.SystemOperation.EnhancingMode = AppUtil.GetMessage("ID_STG_OFF");
					break;
				case(0x01):
					_settingsData.SystemOperation.EnhancingMode = AppUtil.GetMessage("ID_STG_ON");
					break;
				default:
					_settingsData.SystemOperation.EnhancingMode = AppUtil.GetMessage("ID_STG_OFF");
					break;
			}
		}

		/// <summary>
		/// Packs the control output grid into _setupFile. The sync time is the minutes from [2,1]
		/// times 60 plus the seconds from [2,3], so 2 minutes 30 seconds is stored as 150.
		/// </summary>
		private void GetControlOutputDataFromScreen()
		{
			//setting amplifier synchronization time
			string tempValue = grdControlOutput[0,1].DisplayText.Replace(AppUtil.GetMessage("ID_STG_SECS"),string.Empty);
			// The seconds label is removed before parsing, so "15" followed by the label is stored
			// as 15. Text that is not a number makes byte.Parse throw, which makes OnSave return
			// false.
			_setupFile.AmpSyncTime = byte.Parse(tempValue);
			
			//setting synchronization output mode

			tempValue = grdControlOutput[1,1].DisplayText;
			// Sync output mode codes 0x00 to 0x03 follow the order of opSyncItems. Unknown text
			// falls back to 0x00.
			if(tempValue.Equals(AppUtil.GetMessage("ID_STG_SYNC")))
				_setupFile.SyncOutputMode = 0x00;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_AMP_POW_SUPPLY")))
				_setupFile.SyncOutputMode = 0x01;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_EMERGENCY")))
				_setupFile.SyncOutputMode = 0x02;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_BUSY")))
				_setupFile.SyncOutputMode = 0x03;
			else
				_setupFile.SyncOutputMode = 0x00;

			//setting synchronization output time
			_setupFile.SyncOutputTime = ushort.Parse(((int.Parse(grdControlOutput[2,1].DisplayText) *_syncOPTimeMinMax) + int.Parse(grdControlOutput[2,3].DisplayText)).ToString());

			//getting the blank interval
			tempValue = grdControlOutput[3,1].DisplayText;
			if(tempValue.Equals(AppUtil.GetMessage("ID_STG_OFF")))
				_setupFile.BlankInterval = 0x00;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_ON")))
				_setupFile.BlankInterval = 0x01;
			else
				_setupFile.BlankInterval = 0x00;
		}

		/// <summary>
		/// Rebuilds the RepWtTime text in the same form as the combo items, a number plus the
		/// seconds label, so it matches one of them.
		/// </summary>
		private void GetControlOutputDataFromFile()
		{
			//setting amplifier synchronization time
			_settingsData.ControlOutput.RepWtTime = _setupFile.AmpSyncTime.ToString() + AppUtil.GetMessage("ID_STG_SECS");
			
			//setting synchronization output mode

			switch(_setupFile.SyncOutputMode)
			{
				case(0x00):
					_settingsData.ControlOutput.SyncOPMode = AppUtil.GetMessage("ID_STG_SYNC");
					break;
				case(0x01):
					_settingsData.ControlOutput.SyncOPMode = AppUtil.GetMessage("ID_STG_AMP_POW_SUPPLY");
					break;
				case(0x02):
					_settingsData.ControlOutput.SyncOPMode = AppUtil.GetMessage("ID_STG_EMERGENCY");
					break;
				case(0x03):
					_settingsData.ControlOutput.SyncOPMode = AppUtil.GetMessage("ID_STG_BUSY");
					break;
				default:
					_settingsData.ControlOutput.SyncOPMode = AppUtil.GetMessage("ID_STG_SYNC");
					break;
			}
			// Unpacks the stored seconds. For example, 150 gives 150 / 60 = 2 minutes and 150 % 60
			// = 30 seconds, and 3659 gives 60 and 59, the largest pair the spinners allow.
			_settingsData.ControlOutput.SyncOPTimeMin = _setupFile.SyncOutputTime/_syncOPTimeMinMax;

			_settingsData.ControlOutput.SyncOPTimeSec = _setupFile.SyncOutputTime%_syncOPTimeMinMax;

			switch(_setupFile.BlankInterval)
			{
				case(0x00):
					_settingsData.ControlOutput.BlankInt = AppUtil.GetMessage("ID_STG_OFF");
					break;
				case(0x01):
					_settingsData.ControlOutput.BlankInt = AppUtil.GetMessage("ID_STG_ON");
					break;
				default:
					_settingsData.ControlOutput.BlankInt = AppUtil.GetMessage("ID_STG_OFF");
					break;
			}
		}

		private void GetVoiceOutputDataFromScreen()
		{
			// The external level text is a bare digit from 0 to 9 and is parsed straight to a
			// byte.
			_setupFile.ExternalInputLevel = byte.Parse(grdVoiceOutput[0,1].DisplayText);
			string tempValue = grdVoiceOutput[1,1].DisplayText;
			if(tempValue.Equals(AppUtil.GetMessage("ID_STG_DEVICE")))
				_setupFile.PrioritySoundSource = 0x00;
			else if(tempValue.Equals(AppUtil.GetMessage("ID_STG_EXT")))
				_setupFile.PrioritySoundSource = 0x01;
			else
				_setupFile.PrioritySoundSource = 0x00;
			// The fade time loses its seconds label, so "5" followed by the label is stored as 5.
			tempValue = grdVoiceOutput[2,1].DisplayText.Replace(AppUtil.GetMessage("ID_STG_SECS"),string.Empty);
			_setupFile.FadeInOut = byte.Parse((int.Parse(tempValue)/1).ToString());
			// The mixing level is stored in tenths: "70%" loses its percent sign and becomes 70 /
			// 10 = 7. The combo offers only multiples of ten, so nothing is lost.
			tempValue = grdVoiceOutput[3,1].DisplayText.Replace(_percentage,string.Empty);
			_setupFile.MixingLevel = byte.Parse((int.Parse(tempValue)/10).ToString());
		}
			
		private void GetVoiceOutputDataFromFile()
		{
			// Every voice output code is turned back into the exact combo item text, so the loaded
			// values appear preselected.
			_settingsData.VoiceOutput.ExtIPLevel = _setupFile.ExternalInputLevel.ToString();
			switch(_setupFile.PrioritySoundSource)
			{
				case(0x00):
					_settingsData.VoiceOutput.PrioritySoundSrc = AppUtil.GetMessage("ID_STG_DEVICE");
					break;
				case(0x01):
					_settingsData.VoiceOutput.PrioritySoundSrc = AppUtil.GetMessage("ID_STG_EXT");
					break;
				default:
					_settingsData.VoiceOutput.PrioritySoundSrc = AppUtil.GetMessage("ID_STG_DEVICE");
					break;
			}
			_settingsData.VoiceOutput.FadeIO = _setupFile.FadeInOut.ToString() + AppUtil.GetMessage("ID_STG_SECS");
			
			// A stored 7 shows as 7 * 10 = 70 followed by "%", which matches a combo item.
			_settingsData.VoiceOutput.MixingLevel = (_setupFile.MixingLevel*10).ToString() + _percentage;
		}

		/// <summary>
		/// Retrieves the control input settings data from screen
		/// and store it in the key file settings
		/// </summary>
		private void GetControlInputDataFromScreen()
		{			
            string plName = string.Empty;
            string ctrlIPName = string.Empty;
            string destName = string.Empty;
            string repFreqString = string.Empty;
            string timeString = string.Empty;
            string shuffleMode = string.Empty;
            string emergency = string.Empty;
            string repMode = string.Empty;
            
            // Writes one key section per data row. Section names count from 1, so data index 0
            // goes to ControlInputSec + "1".
            int rowCount = grdControlInput.RowsCount;
            
            // RowsCount - 1 leaves out the header, so this writes only as many sections as the
            // current layout has data rows. In the direct layout the later binary sections are not
            // written by this loop.
            for(int counter=0;counter<rowCount-1;counter++)
            {
                plName = _settingsData.ControlInput.PLName.GetValue(counter).ToString();
                // _noneDisplay and empty text both save as FileManagerUtil.None. The special names
                // save as their FileManagerUtil markers, and both stop names share CMStop because
                // the row number tells them apart on load.
                if(plName.Equals(_noneDisplay)||plName.Equals(string.Empty))
                {
                    plName = FileManagerUtil.None;
                }
                else if(plName.Equals(AppUtil.GetMessage("ID_STG_DEL")))
                {
                    plName = FileManagerUtil.Deletion;
                }
                else if(plName.Equals(AppUtil.GetMessage("ID_STG_REC")))
                {
                    plName = FileManagerUtil.Recording;
                }
                else if(plName.Equals(AppUtil.GetMessage("ID_STG_STP1"))||plName.Equals(AppUtil.GetMessage("ID_STG_STP2")))
                {
                    plName = FileManagerUtil.CMStop;
                }
                else
                {
                    // Any other text is a playlist entry. The text goes out as ctrlIPName, and the
                    // section type becomes CM.
                    ctrlIPName = plName;
                    plName = FileManagerUtil.CM;
                    destName = _settingsData.ControlInput.OPDest.GetValue(counter).ToString();
                    int timeInmins = 0;
                    int timeInSecs = 0;
                    string temp = _settingsData.ControlInput.IntTime.GetValue(counter).ToString();
                    if(!temp.Equals(string.Empty))
                    {
                        GetMinsAndSecs(temp, ref timeInmins, ref timeInSecs);
                    }
                    else
                    {
                        timeInmins = 0;
                        timeInSecs = 0;
                    }
                    // The interval is packed like the sync time, so 3 minutes 5 seconds becomes 3
                    // * 60 + 5 = 185, and an empty interval saves as 0.
                    timeString = (timeInmins* _syncOPTimeMinMax + timeInSecs).ToString();
                    
                    repFreqString = _settingsData.ControlInput.RepFreq.GetValue(counter).ToString();
                    // The endless display text is replaced by FileManagerUtil.EndlessCount. Any
                    // other frequency text is saved as shown.
                    if(repFreqString.Equals(AppUtil.GetMessage("ID_STG_ENDLESS")))
                    {
                        repFreqString = FileManagerUtil.EndlessCount;
                    }
                    // Shuffle, emergency and repetition mode each have two file values. Anything
                    // other than the on, emergency or continuous text saves as the off, usual or
                    // step value.
                    if(_settingsData.ControlInput.Shuffle.GetValue(counter).ToString().Equals(AppUtil.GetMessage("ID_STG_ON")))
                        shuffleMode = FileManagerUtil.ShuffleOn;
                    else
                        shuffleMode = FileManagerUtil.ShuffleOff;

                    if(_settingsData.ControlInput.Emergency.GetValue(counter).ToString().Equals(AppUtil.GetMessage("ID_STG_EMERGENCY")))
                        emergency = FileManagerUtil.EmergencyOn;
                    else
                        emergency = FileManagerUtil.EmergencyOff;

                    if(_settingsData.ControlInput.RepMode.GetValue(counter).ToString().Equals(AppUtil.GetMessage("ID_STG_CONT")))
                        repMode = FileManagerUtil.ContMode;
                    else
                        repMode = FileManagerUtil.StepMode;
                }
                _keyFile.SetKeySettings(FileManagerUtil.ControlInputSec + (counter+1).ToString(),plName,ctrlIPName,destName,repFreqString,timeString,shuffleMode,emergency,repMode);
            }
		}
		
		/// <summary>
		/// Retrieves the function key settings from grid
		/// and then store it into settings file
		/// </summary>
		private void GetFunctionKeyDataFromScreen()
		{
			string plName = string.Empty;
            string ctrlIPName = string.Empty;
            string destName = string.Empty;
            string repFreqString = string.Empty;
            string timeString = string.Empty;
            string shuffleMode = string.Empty;
            string emergency = string.Empty;
            string repMode = string.Empty;

            // Packs the four function key rows the same way as the control input rows. Special
            // names get no mapping here, so each row saves as None or as CM.
            for(int counter = 0; counter<_functionKeyRowCount; counter++)
            {
                plName = _settingsData.FunctionKey.PLName.GetValue(counter).ToString();
				if(plName.Equals(_noneDisplay)||plName.Equals(string.Empty))
				{
                    plName = FileManagerUtil.None;
				}
                else
                {
                    ctrlIPName = plName;
                    plName = FileManagerUtil.CM;
                    destName = _settingsData.FunctionKey.OPDest.GetValue(counter).ToString();
                    int timeInmins = 0;
                    int timeInSecs = 0;
                    string temp = _settingsData.FunctionKey.IntTime.GetValue(counter).ToString();
                    if(!temp.Equals(string.Empty))
                    {
                        GetMinsAndSecs(temp, ref timeInmins, ref timeInSecs);
                    }
                    else
                    {
                        timeInmins = 0;
                        timeInSecs = 0;
                    }
                    timeString = ((timeInmins * _syncOPTimeMinMax) + timeInSecs).ToString();

                    repFreqString = _settingsData.FunctionKey.RepFreq.GetValue(counter).ToString();
                    if(repFreqString.Equals(AppUtil.GetMessage("ID_STG_ENDLESS")))
                    {
                        repFreqString = FileManagerUtil.EndlessCount;
                    }
                    if(_settingsData.FunctionKey.Shuffle.GetValue(counter).ToString().Equals(AppUtil.GetMessage("ID_STG_ON")))
                        shuffleMode = FileManagerUtil.ShuffleOn;
                    else
                        shuffleMode = FileManagerUtil.ShuffleOff;

                    if(_settingsData.FunctionKey.Emergency.GetValue(counter).ToString().Equals(AppUtil.GetMessage("ID_STG_EMERGENCY")))
                        emergency = FileManagerUtil.EmergencyOn;
                    else
                        emergency = FileManagerUtil.EmergencyOff;

                    if(_settingsData.FunctionKey.RepMode.GetValue(counter).ToString().Equals(AppUtil.GetMessage("ID_STG_CONT")))
                        repMode = FileManagerUtil.ContMode;
                    else
                        repMode = FileManagerUtil.StepMode;
                }
                _keyFile.SetKeySettings(FileManagerUtil.FunctionKeySec + (counter+1).ToString(),plName,ctrlIPName,destName,repFreqString,timeString,shuffleMode,emergency,repMode);
            }
		}
		
			
		/// <summary>
		/// Copies the dialog's result into control input row rowIndex. The dialog uses one stop
		/// name, and the row decides which stop name is stored: grid row 15 gets the first and row
		/// 14 the second. In any other row a stop result leaves the playlist name unchanged.
		/// </summary>
		private void GetStartNoEditDataToCtrlIP(StartNumberEdit startNumberEdit, int rowIndex)
		{	
			string playlist = startNumberEdit.PlaylistName;
			if(playlist.Equals(AppUtil.GetMessage("ID_STG_STP")))
			{
				if(rowIndex+1 == _stop1ControlIPRow)
					_settingsData.ControlInput.PLName.SetValue(AppUtil.GetMessage("ID_STG_STP1"),rowIndex);
				else if(rowIndex+1 == _stop2ControlIPRow)
					_settingsData.ControlInput.PLName.SetValue(AppUtil.GetMessage("ID_STG_STP2"),rowIndex);
			}
			else
				_settingsData.ControlInput.PLName.SetValue(playlist,rowIndex);
			
			// All detail columns are cleared first, so a special or empty entry keeps no output
			// destination, mode or timing from before.
			_settingsData.ControlInput.OPDest.SetValue(string.Empty,rowIndex);
			_settingsData.ControlInput.RepMode.SetValue(string.Empty,rowIndex);
			_settingsData.ControlInput.RepFreq.SetValue(string.Empty,rowIndex);
			_settingsData.ControlInput.IntTime.SetValue(string.Empty,rowIndex);
			_settingsData.ControlInput.Shuffle.SetValue(string.Empty,rowIndex);
			_settingsData.ControlInput.Emergency.SetValue(string.Empty,rowIndex);
			
			// Only an ordinary playlist entry carries details from the dialog.
			if(!playlist.Equals(_noneDisplay)&&!playlist.Equals(AppUtil.GetMessage("ID_STG_DEL"))&&
				!playlist.Equals(AppUtil.GetMessage("ID_STG_REC"))&&!playlist.Equals(AppUtil.GetMessage("ID_STG_STP")))
			{
				_settingsData.ControlInput.OPDest.SetValue(startNumberEdit.OutputDest,rowIndex);
				_settingsData.ControlInput.RepMode.SetValue(startNumberEdit.RepMode,rowIndex);
				_settingsData.ControlInput.RepFreq.SetValue(startNumberEdit.RepFreq,rowIndex);
				// A TimeIntMin of -1 means no interval, and IntTime stays empty. Otherwise 3 and
				// 5, for example, are written as "03" and "05", each followed by its label.
				if(!(startNumberEdit.TimeIntMin.Equals(_minNullVal)))
				{
					string tempTimeInterval = string.Format(_timeFormat,startNumberEdit.TimeIntMin,AppUtil.GetMessage("ID_STG_MINS"),
															startNumberEdit.TimeIntSec,AppUtil.GetMessage("ID_STG_SECS"));
					_settingsData.ControlInput.IntTime.SetValue(tempTimeInterval,rowIndex);
				}
				_settingsData.ControlInput.Shuffle.SetValue(startNumberEdit.Shuffle,rowIndex);
				_settingsData.ControlInput.Emergency.SetValue(startNumberEdit.Emergency,rowIndex);
			}
			// Repaints from the arrays, then reruns the selection handler so the menus match the
			// new row content.
			grdControlInput.Refresh();
			CIP_Selection_SelectionChange(null,null);
		}
		/// <summary>
		/// Function key rows store the dialog's playlist name as returned, and only _noneDisplay
		/// leaves the details cleared.
		/// </summary>
		private void GetStartNoEditDataToFunKey(StartNumberEdit startNumberEdit, int rowIndex)
		{
			string playlist = startNumberEdit.PlaylistName;
			_settingsData.FunctionKey.PLName.SetValue(playlist,rowIndex);
			
			_settingsData.FunctionKey.OPDest.SetValue(string.Empty,rowIndex);
			_settingsData.FunctionKey.RepMode.SetValue(string.Empty,rowIndex);
			_settingsData.FunctionKey.RepFreq.SetValue(string.Empty,rowIndex);
			_settingsData.FunctionKey.IntTime.SetValue(string.Empty,rowIndex);
			_settingsData.FunctionKey.Shuffle.SetValue(string.Empty,rowIndex);
			_settingsData.FunctionKey.Emergency.SetValue(string.Empty,rowIndex);
			
			if(!playlist.Equals(_noneDisplay))
			{
				_settingsData.FunctionKey.OPDest.SetValue(startNumberEdit.OutputDest,rowIndex);
				_settingsData.FunctionKey.RepMode.SetValue(startNumberEdit.RepMode,rowIndex);
				_settingsData.FunctionKey.RepFreq.SetValue(startNumberEdit.RepFreq,rowIndex);
				if(!(startNumberEdit.TimeIntMin.Equals(_minNullVal)))
				{
					string tempTimeInterval = string.Format(_timeFormat,startNumberEdit.TimeIntMin,AppUtil.GetMessage("ID_STG_MINS"),
													startNumberEdit.TimeIntSec,AppUtil.GetMessage("ID_STG_SECS"));
					_settingsData.FunctionKey.IntTime.SetValue(tempTimeInterval,rowIndex);
				}
				_settingsData.FunctionKey.Shuffle.SetValue(startNumberEdit.Shuffle,rowIndex);
				_settingsData.FunctionKey.Emergency.SetValue(startNumberEdit.Emergency,rowIndex);
			}
			grdFunctionKey.Refresh();
			FK_Selection_SelectionChange(null,null);
		}

		/// <summary>
		/// Retrieves the control input settings data from 
		/// the key settings file
		/// </summary>
		private void GetControlInputDataFromFile()
		{
            string plName = string.Empty;
            string ctrlIPName = string.Empty;
            string destName = string.Empty;
            string repFreqString = string.Empty;
            string time = string.Empty;
            string shuffleMode = string.Empty;
            string emergency = string.Empty;
            string repMode = string.Empty;

			// secKeyError is true in binary mode, and below it decides whether special section
			// types are kept. It is read from the control input mode cell, so grdSystemOperation
			// must already be built.
			bool secKeyError = false;
			int maxCount;
			if(grdSystemOperation[1,1].DisplayText.Equals(AppUtil.GetMessage("ID_STG_BINARY")))
			{
				maxCount = FileManagerUtil.BinaryCISecCount;
				secKeyError = true;
			}
			else
			{
				maxCount = FileManagerUtil.DirectCISecCount;
				secKeyError = false;
			}

			bool readFailed = false;
            // All BinaryCISecCount rows are filled whatever the mode. Once a section cannot be
            // read, readFailed stays true, and every later row keeps the blank values set below.
            for(int counter = 0; counter<FileManagerUtil.BinaryCISecCount; counter++)
            {
                if(!readFailed)
                {
                    readFailed = !_keyFile.ReadKeySettings(FileManagerUtil.ControlInputSec + (counter+1).ToString(), ref plName, ref ctrlIPName,
                                                                                    ref destName, ref repFreqString, ref time,ref shuffleMode,ref emergency,ref repMode);
				}

				// Each row is reset before the read result is applied, so a failed read or an
				// unmatched type leaves empty text, while SNo still numbers the rows from 1.
				_settingsData.ControlInput.SNo.SetValue(counter + 1,counter);
				_settingsData.ControlInput.PLName.SetValue(string.Empty,counter);
				_settingsData.ControlInput.OPDest.SetValue(string.Empty,counter);
				_settingsData.ControlInput.RepMode.SetValue(string.Empty,counter);
				_settingsData.ControlInput.RepFreq.SetValue(string.Empty,counter);
				_settingsData.ControlInput.IntTime.SetValue(string.Empty,counter);
				_settingsData.ControlInput.Shuffle.SetValue(string.Empty,counter);
				_settingsData.ControlInput.Emergency.SetValue(string.Empty,counter);
				if(!readFailed)
                {
					// A CM section shows its number padded to three digits, so 7 becomes "007". An
					// unrecognised repetition, shuffle or emergency value shows as empty text.
					if(plName.Equals(FileManagerUtil.CM))
					{
						_settingsData.ControlInput.PLName.SetValue(string.Format(_playlistFormat,int.Parse(ctrlIPName)),counter);
						_settingsData.ControlInput.OPDest.SetValue(destName,counter);
						if(repMode.Equals(FileManagerUtil.ContMode))
							_settingsData.ControlInput.RepMode.SetValue(AppUtil.GetMessage("ID_STG_CONT"),counter);
						else if(repMode.Equals(FileManagerUtil.StepMode))
							_settingsData.ControlInput.RepMode.SetValue(AppUtil.GetMessage("ID_STG_SINGLE"),counter);
						else
							_settingsData.ControlInput.RepMode.SetValue(string.Empty,counter);
						
						if(repFreqString.Equals(FileManagerUtil.EndlessCount))
							_settingsData.ControlInput.RepFreq.SetValue(AppUtil.GetMessage("ID_STG_ENDLESS"),counter);
						else
							_settingsData.ControlInput.RepFreq.SetValue(repFreqString,counter);
						if(!time.Equals(string.Empty))
						{
							// Unpacks the interval seconds: 185 gives 3 minutes and 5 seconds,
							// shown as "03" and "05" with their labels.
							int timeInMins = int.Parse(time)/_syncOPTimeMinMax;
							int timeInSecs = int.Parse(time)%_syncOPTimeMinMax;
							string tempTimeInterval = string.Format(_timeFormat,timeInMins,AppUtil.GetMessage("ID_STG_MINS"),
																				timeInSecs,AppUtil.GetMessage("ID_STG_SECS"));
							_settingsData.ControlInput.IntTime.SetValue(tempTimeInterval,counter);
						}
						if(shuffleMode.Equals(FileManagerUtil.ShuffleOn))
							_settingsData.ControlInput.Shuffle.SetValue(AppUtil.GetMessage("ID_STG_ON"),counter);
						else if(shuffleMode.Equals(FileManagerUtil.ShuffleOff))
							_settingsData.ControlInput.Shuffle.SetValue(AppUtil.GetMessage("ID_STG_OFF"),counter);
						else
							_settingsData.ControlInput.Shuffle.SetValue(string.Empty,counter);

						if(emergency.Equals(FileManagerUtil.EmergencyOn))
							_settingsData.ControlInput.Emergency.SetValue(AppUtil.GetMessage("ID_STG_EMERGENCY"),counter);
						else if(emergency.Equals(FileManagerUtil.EmergencyOff))
							_settingsData.ControlInput.Emergency.SetValue(AppUtil.GetMessage("ID_STG_USUALLY"),counter);
						else
							_settingsData.ControlInput.Emergency.SetValue(string.Empty,counter);
					}
					else if(plName.Equals(FileManagerUtil.None))
					{
						_settingsData.ControlInput.PLName.SetValue(_noneDisplay,counter);
					}
					else if(!secKeyError)
					{
						// Special sections are kept only in direct mode and only in their own
						// 1-based row (counter + 1). The second stop also needs the dual output
						// mode, and anything else shows as _noneDisplay.
						if(plName.Equals(FileManagerUtil.CMStop)&&counter+1 == _stop1ControlIPRow)
						{
							_settingsData.ControlInput.PLName.SetValue(AppUtil.GetMessage("ID_STG_STP1"),counter);
						}
						else if(plName.Equals(FileManagerUtil.CMStop)&&counter+1 == _stop2ControlIPRow &&grdSystemOperation[0,1].DisplayText.Equals(AppUtil.GetMessage("ID_STG_DUAL")))
						{
							_settingsData.ControlInput.PLName.SetValue(AppUtil.GetMessage("ID_STG_STP2"),counter);
						}
						else if(plName.Equals(FileManagerUtil.Recording)&&counter+1 == _recControlIPRow)
						{
							_settingsData.ControlInput.PLName.SetValue(AppUtil.GetMessage("ID_STG_REC"),counter);
						}
						else if(plName.Equals(FileManagerUtil.Deletion)&&counter+1 == _delControlIPRow)
						{
							_settingsData.ControlInput.PLName.SetValue(AppUtil.GetMessage("ID_STG_DEL"),counter);
						}
						else
						{
							_settingsData.ControlInput.PLName.SetValue(_noneDisplay,counter);
						}
					}
					else
					{
						_settingsData.ControlInput.PLName.SetValue(_noneDisplay,counter);
					}
				}
			}
		}

		/// <summary>
		/// Retrieves the function key settings data from 
		/// the key file
		/// </summary>
		private void GetFunctionKeyDataFromFile()
		{
			string plName = string.Empty;
            string ctrlIPName = string.Empty;
            string destName = string.Empty;
            string repFreqSetting = string.Empty;
            string time = string.Empty;
            string shuffleMode = string.Empty;
            string emergency = string.Empty;
            string repMode = string.Empty;
           
             bool readFailed = false;
            // Reads the four function key sections the same way as the control input sections. A
            // failed read blanks the remaining rows, and any section type other than CM shows as
            // _noneDisplay.
            for(int counter = 0; counter<_functionKeyRowCount; counter++)
            {
                if(!readFailed)
                {
                    readFailed = !_keyFile.ReadKeySettings(FileManagerUtil.FunctionKeySec + (counter+1).ToString(), ref plName, ref ctrlIPName,
                                                                    ref destName, ref repFreqSetting, ref time,ref shuffleMode,ref emergency,ref repMode);
                }
                _settingsData.FunctionKey.SNo.SetValue(counter + 1,counter);
                _settingsData.FunctionKey.PLName.SetValue(string.Empty,counter);
                _settingsData.FunctionKey.OPDest.SetValue(string.Empty,counter);
                _settingsData.FunctionKey.RepMode.SetValue(string.Empty,counter);
                _settingsData.FunctionKey.RepFreq.SetValue(string.Empty,counter);
                _settingsData.FunctionKey.IntTime.SetValue(string.Empty,counter);
                _settingsData.FunctionKey.Shuffle.SetValue(string.Empty,counter);
				_settingsData.FunctionKey.Emergency.SetValue(string.Empty,counter);
                if(!readFailed)
                {
                    if(plName.Equals(FileManagerUtil.CM))
                    {
                        _settingsData.FunctionKey.PLName.SetValue(string.Format(_playlistFormat,int.Parse(ctrlIPName)),counter);
                        _settingsData.FunctionKey.OPDest.SetValue(destName,counter);
                        if(repMode.Equals(FileManagerUtil.ContMode))
							_settingsData.FunctionKey.RepMode.SetValue(AppUtil.GetMessage("ID_STG_CONT"),counter);
						else if(repMode.Equals(FileManagerUtil.StepMode))
							_settingsData.FunctionKey.RepMode.SetValue(AppUtil.GetMessage("ID_STG_SINGLE"),counter);
						else
							_settingsData.FunctionKey.RepMode.SetValue(string.Empty,counter);

                        if(repFreqSetting.Equals(FileManagerUtil.EndlessCount))
                            _settingsData.FunctionKey.RepFreq.SetValue(AppUtil.GetMessage("ID_STG_ENDLESS"),counter);
                        else
                            _settingsData.FunctionKey.RepFreq.SetValue(repFreqSetting,counter);

                        if(!time.Equals(string.Empty))
                        {
                            int timeInMins = int.Parse(time)/_syncOPTimeMinMax;
                            int timeInSecs = int.Parse(time)%_syncOPTimeMinMax;
                            string tempTimeInterval = string.Format(_timeFormat,timeInMins, AppUtil.GetMessage("ID_STG_MINS"),
                                                            timeInSecs, AppUtil.GetMessage("ID_STG_SECS"));
                            _settingsData.FunctionKey.IntTime.SetValue(tempTimeInterval,counter);
                        }

                        if(shuffleMode.Equals(FileManagerUtil.ShuffleOn))
                            _settingsData.FunctionKey.Shuffle.SetValue(AppUtil.GetMessage("ID_STG_ON"),counter);
						else if(shuffleMode.Equals(FileManagerUtil.ShuffleOff))
							_settingsData.FunctionKey.Shuffle.SetValue(AppUtil.GetMessage("ID_STG_OFF"),counter);
						else
							_settingsData.FunctionKey.Shuffle.SetValue(string.Empty,counter);

						if(emergency.Equals(FileManagerUtil.EmergencyOn))
							_settingsData.FunctionKey.Emergency.SetValue(AppUtil.GetMessage("ID_STG_EMERGENCY"),counter);
						else if(emergency.Equals(FileManagerUtil.EmergencyOff))
							_settingsData.FunctionKey.Emergency.SetValue(AppUtil.GetMessage("ID_STG_USUALLY"),counter);
						else
							_settingsData.FunctionKey.Emergency.SetValue(string.Empty,counter);
                    }
                    else if(plName.Equals(FileManagerUtil.None))
                    {
                        _settingsData.FunctionKey.PLName.SetValue(_noneDisplay,counter);
                    }
                    else
                    {
                        _settingsData.FunctionKey.PLName.SetValue(_noneDisplay,counter);
                    }
                }
            }
		}

		/// <summary>
		/// Clears the unwanted control input settings in the screen copied
		/// from direct to binary
		/// </summary>
        internal void SetControlInputDataOnScreen()
		{
			// Acts only in binary mode. Rows at or beyond DirectCISecCount that are still empty
			// get _noneDisplay and blank details. Rows inside the direct range lose any special
			// entry, because the binary layout keeps none.
			bool secKeyError = false;
			if(grdSystemOperation[1,1].DisplayText.Equals(AppUtil.GetMessage("ID_STG_BINARY")))
				secKeyError = true;
			else
				secKeyError = false;
			
			string tempVal = string.Empty;
			if(secKeyError)
			{
				for(int counter= 0;counter<FileManagerUtil.BinaryCISecCount;counter++)
				{
					tempVal = _settingsData.ControlInput.PLName.GetValue(counter).ToString();
					if(counter >= FileManagerUtil.DirectCISecCount)
					{
						if(_settingsData.ControlInput.PLName.GetValue(counter).ToString().Equals(string.Empty))
						{
							_settingsData.ControlInput.PLName.SetValue( _noneDisplay,counter);
							_settingsData.ControlInput.OPDest.SetValue(string.Empty,counter);
							_settingsData.ControlInput.RepMode.SetValue(string.Empty,counter);
							_settingsData.ControlInput.RepFreq.SetValue(string.Empty,counter);
							_settingsData.ControlInput.IntTime.SetValue(string.Empty,counter);
							_settingsData.ControlInput.Shuffle.SetValue(string.Empty,counter);
							_settingsData.ControlInput.Emergency.SetValue(string.Empty,counter);
						}
					}
					else if(tempVal.Equals(AppUtil.GetMessage("ID_STG_DEL"))||tempVal.Equals(AppUtil.GetMessage("ID_STG_REC"))
							||tempVal.Equals(AppUtil.GetMessage("ID_STG_STP1"))||tempVal.Equals(AppUtil.GetMessage("ID_STG_STP2")))
					{
						_settingsData.ControlInput.PLName.SetValue( _noneDisplay,counter);
						_settingsData.ControlInput.OPDest.SetValue(string.Empty,counter);
						_settingsData.ControlInput.RepMode.SetValue(string.Empty,counter);
						_settingsData.ControlInput.RepFreq.SetValue(string.Empty,counter);
						_settingsData.ControlInput.IntTime.SetValue(string.Empty,counter);
						_settingsData.ControlInput.Shuffle.SetValue(string.Empty,counter);
                        _settingsData.ControlInput.Emergency.SetValue(string.Empty,counter);
					}					
				}
            }
            
        }

		#endregion
		#region Private Methods

		/// <summary>
		/// Initialize all the data objects in the system operation grid
		/// </summary>
		private void InitializeSystemOperation()
		{
			// Builds six rows, each a caption plus a combo box. Each combo starts at the current
			// _settingsData text, so the file values show only if GetSystemOperationDataFromFile
			// has run first.
			grdSystemOperation.AutoScroll = false;
			
			grdSystemOperation.RowsCount = _systemOperationRowCount;
			grdSystemOperation.ColumnsCount = _systemOperationColCount;
			grdSystemOperation.FixedRows = _setupFixedRows;
			grdSystemOperation.FixedColumns = _setupFixedCols;
			// Only single whole rows can be selected, and the caption cells are made unselectable.
			grdSystemOperation.Selection.EnableMultiSelection = false;
			grdSystemOperation.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;
	        _systemOperationBehaviour = new SystemOperationBehaviour(this);

			//"Operation Mode"
			grdSystemOperation[0,0] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_STG_OP_MODE"), _realHeaderModel, _realRowHeaderModel);
			grdSystemOperation[0,0].Behaviors.Add(Unselectable.Default);

			//"Control Input Mode"
			grdSystemOperation[1,0] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_STG_CTRL_IP_MODE"), _realHeaderModel, _realRowHeaderModel);
			grdSystemOperation[1,0].Behaviors.Add(Unselectable.Default);

			//"Start priority Mode"
            grdSystemOperation[2,0] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_STG_SRT_PRTY_MODE"), _realHeaderModel, _realRowHeaderModel);
			grdSystemOperation[2,0].Behaviors.Add(Unselectable.Default);

			//"Auto start setting"
			grdSystemOperation[3,0] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_STG_AUTO_SRT_STG"), _realHeaderModel, _realRowHeaderModel);
			grdSystemOperation[3,0].Behaviors.Add(Unselectable.Default);

			//"LCD backlight"
			grdSystemOperation[4,0] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_STG_LCD_BKLIGHT"), _realHeaderModel, _realRowHeaderModel);
			grdSystemOperation[4,0].Behaviors.Add(Unselectable.Default);
			
			//"Enhancing Mode"
			grdSystemOperation[5,0] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_STG_ENHANCING_MODE"), _realHeaderModel, _realRowHeaderModel);
			grdSystemOperation[5,0].Behaviors.Add(Unselectable.Default);

			grdSystemOperation.Columns[0].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			// The label column takes eleven twentieths of the grid width. For example, a 400 px
			// grid gives 20 * 11 = 220 px.
			int colWidth = grdSystemOperation.Width/20;
			grdSystemOperation.Columns[0].Width = (colWidth * 11);

			string [] opModeItems = {AppUtil.GetMessage("ID_STG_UNITARY"),AppUtil.GetMessage("ID_STG_DUAL"),
										AppUtil.GetMessage("ID_STG_4UNITARY")};
			grdSystemOperation[0,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.SystemOperation.OPMode,typeof(string),opModeItems,true);
            // Editing starts on focus or a single click. All six value cells share the one
            // SystemOperationBehaviour created above.
            grdSystemOperation[0,1].Behaviors.Add(_systemOperationBehaviour);
			grdSystemOperation[0,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			
			string [] opCtrlInputItems = {AppUtil.GetMessage("ID_STG_DIRECT"), AppUtil.GetMessage("ID_STG_BINARY")};
			grdSystemOperation[1,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.SystemOperation.CtrlIPMode,typeof(string),opCtrlInputItems,true);
            grdSystemOperation[1,1].Behaviors.Add(_systemOperationBehaviour);
			grdSystemOperation[1,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			
			string [] opStartPriorityItems = {AppUtil.GetMessage("ID_STG_POST_PULSE"), AppUtil.GetMessage("ID_STG_PULSE_AHEAD"),
												 AppUtil.GetMessage("ID_STG_POST_LEVEL"), AppUtil.GetMessage("ID_STG_LEVEL_AHEAD"),
												 AppUtil.GetMessage("ID_STG_MEMORY_1BY1")};
			grdSystemOperation[2,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.SystemOperation.StartPriorityMode,typeof(string),opStartPriorityItems,true);
            grdSystemOperation[2,1].Behaviors.Add(_systemOperationBehaviour);
			grdSystemOperation[2,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			
			string [] opAutoSetupItems = {AppUtil.GetMessage("ID_STG_CONTINUANCE"), AppUtil.GetMessage("ID_STG_EXECUTION"),AppUtil.GetMessage("ID_STG_STOP")};
			grdSystemOperation[3,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.SystemOperation.AutoStartSetting,typeof(string),opAutoSetupItems,true);
            grdSystemOperation[3,1].Behaviors.Add(_systemOperationBehaviour);
			grdSystemOperation[3,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			
			string [] opLCDBkLightItems = {AppUtil.GetMessage("ID_STG_LIGHT"), AppUtil.GetMessage("ID_STG_TURN_OFF"),AppUtil.GetMessage("ID_STG_KEY_SYNC")};
			grdSystemOperation[4,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.SystemOperation.LCDBkLight,typeof(string),opLCDBkLightItems,true);
            grdSystemOperation[4,1].Behaviors.Add(_systemOperationBehaviour);
			grdSystemOperation[4,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;

			string [] opEnhancingItems = {AppUtil.GetMessage("ID_STG_OFF"),AppUtil.GetMessage("ID_STG_ON")};
			grdSystemOperation[5,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.SystemOperation.EnhancingMode,typeof(string),opEnhancingItems,true);
            grdSystemOperation[5,1].Behaviors.Add(_systemOperationBehaviour);
			grdSystemOperation[5,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;

			grdSystemOperation.StretchColumnsToFitWidth();
		}

		/// <summary>
		/// Initialize all the data objects in the control output grid
		/// </summary>
		private void InitializeControlOutput()
		{
			// Builds four rows. Row 2 splits the value area into minute and second spinners with
			// their labels, and the other rows use one combo spanning those columns.
			grdControlOutput.AutoScroll = false;

			grdControlOutput.RowsCount = _controlOutputRowCount;
			grdControlOutput.ColumnsCount = _controlOutputColCount;
			grdControlOutput.FixedRows = _setupFixedRows;
			grdControlOutput.FixedColumns = _setupFixedCols;
			grdControlOutput.Selection.EnableMultiSelection = false;
			grdControlOutput.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;
            _controlOutputBehaviour = new ControlOutputBehaviour(this);

			//"Repetition Waiting Time"
			grdControlOutput[0,0] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_STG_REP_WT_TIME"), _realHeaderModel, _realRowHeaderModel);
			grdControlOutput[0,0].Behaviors.Add(Unselectable.Default);

			//"Sync Output Mode"
			grdControlOutput[1,0] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_STG_SYNC_OP_MODE"), _realHeaderModel, _realRowHeaderModel);
			grdControlOutput[1,0].Behaviors.Add(Unselectable.Default);

			//"Sync Output Time"
			grdControlOutput[2,0] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_STG_SYCN_OP_TIME"), _realHeaderModel, _realRowHeaderModel);
			grdControlOutput[2,0].Behaviors.Add(Unselectable.Default);

			//"Blank Interval"
			grdControlOutput[3,0] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_STG_BLANK_INT"), _realHeaderModel, _realRowHeaderModel);
			grdControlOutput[3,0].Behaviors.Add(Unselectable.Default);

			grdControlOutput.Columns[0].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			// The caption column copies the system operation caption width, so this grid has to be
			// built after that one, and the captions of the setup grids line up.
			grdControlOutput.Columns[0].Width = grdSystemOperation.Columns[0].Width;
			// Columns 1 to 4 take twentieths of column 1's current width in a ratio of 8:2:8:2.
			// For example, a 200 px column gives colWidth 10, so the widths are 80, 20, 80 and 20
			// px.
			int colWidth = grdControlOutput.Columns[1].Width/20;
			grdControlOutput.Columns[1].Width = (colWidth * 8);
			grdControlOutput.Columns[2].Width = (colWidth * 2);
			grdControlOutput.Columns[3].Width = (colWidth * 8);
			grdControlOutput.Columns[4].Width = (colWidth * 2);
			
			// The items run "0" to "99", each with the seconds label. The array is indexed by the
			// value itself, which works because the minimum is 0.
			string [] opRepWtTimeItems = new string[_repWtTimeMax+1];
			for(int repTimeCount = _repWtTimeMin; repTimeCount<= _repWtTimeMax; repTimeCount++)
			{
				opRepWtTimeItems[repTimeCount] = repTimeCount.ToString() + AppUtil.GetMessage("ID_STG_SECS");
			}
			grdControlOutput[0,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.ControlOutput.RepWtTime, typeof(string), opRepWtTimeItems, true);
            grdControlOutput[0,1].Behaviors.Add(_controlOutputBehaviour);
			grdControlOutput[0,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			// Rows 0, 1 and 3 span columns 1 to 4. Only row 2 uses those four columns separately.
			grdControlOutput[0,1].ColumnSpan = 4;

			string [] opSyncItems = {AppUtil.GetMessage("ID_STG_SYNC"), AppUtil.GetMessage("ID_STG_AMP_POW_SUPPLY"), AppUtil.GetMessage("ID_STG_EMERGENCY"), AppUtil.GetMessage("ID_STG_BUSY")};			
			grdControlOutput[1,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.ControlOutput.SyncOPMode,typeof(string),opSyncItems,true);
            grdControlOutput[1,1].Behaviors.Add(_controlOutputBehaviour);
			grdControlOutput[1,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			grdControlOutput[1,1].ColumnSpan = 4;

			// The minute spinner is bounded 0 to 60 and the second spinner 0 to 59. Their values
			// are joined as minutes * 60 + seconds when saved.
			grdControlOutput[2,1] = new SourceGrid2.Cells.Real.Cell(_settingsData.ControlOutput.SyncOPTimeMin, new EditorNumericUpDown(typeof(int),_syncOPTimeMinMax,_syncOPTimeMinMin,_syncOPTimeMinStep));
			grdControlOutput[2,1].Behaviors.Add(_controlOutputBehaviour);
			grdControlOutput[2,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			grdControlOutput[2,2] = new SourceGrid2.Cells.Real.Cell(AppUtil.GetMessage("ID_STG_MINS"));
			grdControlOutput[2,2].Behaviors.Add(_controlOutputBehaviour);
			grdControlOutput[2,3] = new SourceGrid2.Cells.Real.Cell(_settingsData.ControlOutput.SyncOPTimeSec, new EditorNumericUpDown(typeof(int),_syncOPTimeSecMax,_syncOPTimeSecMin,_syncOPTimeSecStep));
			grdControlOutput[2,3].Behaviors.Add(_controlOutputBehaviour);
			grdControlOutput[2,3].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			grdControlOutput[2,4] = new SourceGrid2.Cells.Real.Cell(AppUtil.GetMessage("ID_STG_SECS"));
			grdControlOutput[2,4].Behaviors.Add(_controlOutputBehaviour);
			
			// The time spinners can be edited only while the sync output mode is the sync option.
			// Otherwise they show the loaded value without an editor.
			if(_settingsData.ControlOutput.SyncOPMode.Equals(AppUtil.GetMessage("ID_STG_SYNC")))
			{
				grdControlOutput[2,1].DataModel.EnableEdit = true;
				grdControlOutput[2,3].DataModel.EnableEdit = true;
			}
			else
			{
				grdControlOutput[2,1].DataModel.EnableEdit = false;
				grdControlOutput[2,3].DataModel.EnableEdit = false;
			}

			string [] opBlankIntItems = {AppUtil.GetMessage("ID_STG_OFF"),AppUtil.GetMessage("ID_STG_ON")};
			grdControlOutput[3,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.ControlOutput.BlankInt,typeof(string),opBlankIntItems,true);
			grdControlOutput[3,1].Behaviors.Add(_controlOutputBehaviour);
			grdControlOutput[3,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			grdControlOutput[3,1].ColumnSpan = 4;
			grdControlOutput.StretchColumnsToFitWidth();
		}

		/// <summary>
		/// Initialize all the data objects in the Voice output grid
		/// </summary>
		private void InitializeVoiceOutput()
		{
			// Builds four rows, each a caption plus a combo box, with the caption column matched
			// to the system operation grid.
			grdVoiceOutput.AutoScroll = false;
			
			grdVoiceOutput.RowsCount = _voiceOutputRowCount;
			grdVoiceOutput.ColumnsCount = _voiceOutputColCount;
			grdVoiceOutput.FixedRows = _setupFixedRows;
			grdVoiceOutput.FixedColumns = _setupFixedCols;
			grdVoiceOutput.Selection.EnableMultiSelection = false;
			grdVoiceOutput.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;
            _voiceOutputBehaviour = new VoiceOutputBehaviour(this);

			//"Extenal input level (during priority aleart)"
			grdVoiceOutput[0,0] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_STG_EXT_IP_LVL"), _realHeaderModel, _realRowHeaderModel);
			grdVoiceOutput[0,0].Behaviors.Add(Unselectable.Default);

			//"Priority Sound Source"
			grdVoiceOutput[1,0] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_STG_PRTY_SND_SRC"), _realHeaderModel, _realRowHeaderModel);
			grdVoiceOutput[1,0].Behaviors.Add(Unselectable.Default);

			//"Playing Time for Fade In/Out"
			grdVoiceOutput[2,0] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_STG_FADE_INOUT"), _realHeaderModel, _realRowHeaderModel);
			grdVoiceOutput[2,0].Behaviors.Add(Unselectable.Default);

			//"Mixing Level (during prority alerat)"
			grdVoiceOutput[3,0] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_STG_MIX_LVL"), _realHeaderModel, _realRowHeaderModel);
			grdVoiceOutput[3,0].Behaviors.Add(Unselectable.Default);
			
			grdVoiceOutput.Columns[0].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			grdVoiceOutput.Columns[0].Width = grdSystemOperation.Columns[0].Width;

			// The external level items run from "0" to "9", indexed by value.
			string [] opVocInIntItems = new string[_extIPLevelMax+1];
			for(int opVocCount = _extIPLevelMin; opVocCount<= _extIPLevelMax; opVocCount++)
			{
				opVocInIntItems[opVocCount] = opVocCount.ToString();
			}
			grdVoiceOutput[0,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.VoiceOutput.ExtIPLevel,typeof(string),opVocInIntItems,true);
            grdVoiceOutput[0,1].Behaviors.Add(_voiceOutputBehaviour);
			grdVoiceOutput[0,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			
			string [] opVocPriSndSrcItems = {AppUtil.GetMessage("ID_STG_DEVICE"),AppUtil.GetMessage("ID_STG_EXT")};
			grdVoiceOutput[1,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.VoiceOutput.PrioritySoundSrc,typeof(string),opVocPriSndSrcItems,true);
            grdVoiceOutput[1,1].Behaviors.Add(_voiceOutputBehaviour);
			grdVoiceOutput[1,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			
			string [] opVocFIOItems = new string[_fadeInOutMax+1];
			for(int opVocCount = _fadeInOutMin; opVocCount<= _fadeInOutMax; opVocCount++)
			{
				opVocFIOItems[opVocCount] = opVocCount.ToString() + AppUtil.GetMessage("ID_STG_SECS");
			}
			grdVoiceOutput[2,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.VoiceOutput.FadeIO,typeof(string),opVocFIOItems,true);
            grdVoiceOutput[2,1].Behaviors.Add(_voiceOutputBehaviour);
			grdVoiceOutput[2,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;

			// _mixingLevelMax / 10 + 1 gives 11 slots, and count fills them with 0% to 100%.
			string [] opVocMixLvlItems = new string[_mixingLevelMax/10+1];
			int count = 0;
			for(int opVocCount = _mixingLevelMin; opVocCount<= _mixingLevelMax; opVocCount+= _mixingLevelStep)
			{
				opVocMixLvlItems[count++] = opVocCount.ToString() + _percentage;
			}
			grdVoiceOutput[3,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.VoiceOutput.MixingLevel,typeof(string),opVocMixLvlItems,true);
            grdVoiceOutput[3,1].Behaviors.Add(_voiceOutputBehaviour);
			grdVoiceOutput[3,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			grdVoiceOutput.StretchColumnsToFitWidth();
		}

		/// <summary>
		/// Initialize all the data objects in the control input grid
		/// </summary>
		internal void InitializeControlInput()
		{
			//Set the fixed rows and column for keys screen
			grdControlInput.FixedRows = _keyFixedRows;
			grdControlInput.FixedColumns = _keyFixedCols;
			
			// The row count follows the control input mode cell: DirectCISecCount or
			// BinaryCISecCount data rows, plus one for the header.
			if(grdSystemOperation[1,1].DisplayText.Equals(AppUtil.GetMessage("ID_STG_DIRECT")))
			{	
				grdControlInput.Redim(FileManagerUtil.DirectCISecCount+1,_controlInputColCount);
			}
			else
			{
				grdControlInput.Redim(FileManagerUtil.BinaryCISecCount +1 ,_controlInputColCount);
			}
			grdControlInput.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;
			
			//Define the header and the data cells array specifiying count which equals the no of 
			//columns in the "_controlInputColCount" constant
		
			_controlInputColHeader = new CellColumnTemplate[_controlInputColCount];
			_controlInputColData = new CellVirtual[_controlInputColCount];

			//	"No"
			_controlInputColHeader[0] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_NO"));
            _controlInputColHeader[0].Behaviors.Add(Unselectable.Default);
			_controlInputColHeader[0].TextAlignment = ContentAlignment.MiddleCenter;
			// The SNo column is drawn as a row header with a button look. Its template parses the
			// stored values back with int.Parse.
			_controlInputColData[0] = new CellDataTemplate(_settingsData.ControlInput.SNo,typeof(int));
			_controlInputColData[0].TextAlignment = ContentAlignment.MiddleCenter;
			_controlInputColData[0].EnableEdit = false;
			_controlInputColData[0].VisualModel = SourceGrid2.VisualModels.Header.RowHeader;
			_controlInputColData[0].Behaviors.Add(new SourceGrid2.BehaviorModels.Button());
            _controlInputColData[0].Behaviors.Add(_controlInputBehaviour);


			//	"PL Name"
			_controlInputColHeader[1] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_PLNAME"));
            _controlInputColHeader[1].TextAlignment = ContentAlignment.MiddleLeft;
			// Every data template holds a reference to one _settingsData.ControlInput array, so a
			// SetValue made anywhere in this class shows after Refresh.
			_controlInputColData[1] = new CellDataTemplate(_settingsData.ControlInput.PLName,typeof(string));
			_controlInputColData[1].TextAlignment = ContentAlignment.MiddleLeft;
			// Data cells cannot be edited in place. Changes come only through the StartNumberEdit
			// dialog or the clipboard menu items.
			_controlInputColData[1].EnableEdit = false;
            _controlInputColData[1].Behaviors.Add(_controlInputBehaviour);

			//	"Out Destination"
			_controlInputColHeader[2] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_OPDEST"));
            _controlInputColHeader[2].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[2] = new CellDataTemplate(_settingsData.ControlInput.OPDest,typeof(string));
			_controlInputColData[2].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[2].EnableEdit = false;
            _controlInputColData[2].Behaviors.Add(_controlInputBehaviour);

			//	"Rep Mode"
			_controlInputColHeader[3] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_REPMODE"));
			_controlInputColHeader[3].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[3] = new CellDataTemplate(_settingsData.ControlInput.RepMode,typeof(string));
			_controlInputColData[3].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[3].EnableEdit = false;
			_controlInputColData[3].Behaviors.Add(_controlInputBehaviour);

			//	"Rep Freq"
			_controlInputColHeader[4] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_REPFREQ"));
			_controlInputColHeader[4].TextAlignment = ContentAlignment.MiddleRight;
			_controlInputColData[4] = new CellDataTemplate(_settingsData.ControlInput.RepFreq,typeof(string));
			_controlInputColData[4].TextAlignment = ContentAlignment.MiddleRight;
			_controlInputColData[4].EnableEdit = false;
            _controlInputColData[4].Behaviors.Add(_controlInputBehaviour);

			//	"Interval time"
			_controlInputColHeader[5] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_INTTIME"));
			_controlInputColHeader[5].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[5] = new CellDataTemplate(_settingsData.ControlInput.IntTime,typeof(string));
			_controlInputColData[5].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[5].EnableEdit = false;
            _controlInputColData[5].Behaviors.Add(_controlInputBehaviour);

			//	"Shuffle"
			_controlInputColHeader[6] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_SHUFFLE"));
			_controlInputColHeader[6].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[6] = new CellDataTemplate(_settingsData.ControlInput.Shuffle,typeof(string));
			_controlInputColData[6].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[6].EnableEdit = false;
            _controlInputColData[6].Behaviors.Add(_controlInputBehaviour);

			//	"Emergency"
			_controlInputColHeader[7] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_EMERGENCY"));
			_controlInputColHeader[7].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[7] = new CellDataTemplate(_settingsData.ControlInput.Emergency,typeof(string));
			_controlInputColData[7].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[7].EnableEdit = false;
            _controlInputColData[7].Behaviors.Add(_controlInputBehaviour);

			//Bind the data cells into the grid with headers
			for (int colCounter = 0;colCounter<_controlInputColCount; colCounter++)
			{
				_controlInputColData[colCounter].BindToGrid(grdControlInput);
				_controlInputColHeader[colCounter].BindToGrid(grdControlInput);
			}
			// Columns are first sized to their content, then stretched to fill the grid width.
			grdControlInput.AutoSizeView(true);			
			grdControlInput.StretchColumnsToFitWidth();
		}

		/// <summary>
		/// Initialize all the data objects in the function key grid
		/// </summary>
		private void InitializeFunctionKey()
		{
			// The GettingCell handler maps every position to the header and data templates built
			// below.
			this.grdFunctionKey.GettingCell += new SourceGrid2.PositionEventHandler(this.grdFunctionKey_GettingCell);
            _functionKeyBehaviour = new FunctionKeyBehaviour(this);
			
			//Set the fixed rows and column for keys screen
			grdFunctionKey.FixedRows = _keyFixedRows;
			grdFunctionKey.FixedColumns = _keyFixedCols;
			
			// Four data rows plus the header row.
			grdFunctionKey.Redim(_functionKeyRowCount+1,_functionKeyColCount);

			grdFunctionKey.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;

			// The function key grid's context menu and its five item handlers are connected here
			// rather than in InitializeComponent.
			this.grdFunctionKey.ContextMenu = mnuFunKey;

            this.mnuFKEdit.Click += new EventHandler(this.mnuFKEdit_Click);
            this.mnuFKCopy.Click += new EventHandler(this.mnuFKCopy_Click);
			this.mnuFKCut.Click += new EventHandler(this.mnuFKCut_Click);
            this.mnuFKDel.Click += new EventHandler(this.mnuFKDel_Click);
			this.mnuFKPaste.Click += new EventHandler(this.mnuFKPaste_Click);
			
			//Define the header and the data cells array specifiying count which equals the no of 
			//columns in the "_functionKeyColCount" constant
			
			_functionKeyColHeader = new CellColumnTemplate[_functionKeyColCount];
			_functionKeyColData = new CellVirtual[_functionKeyColCount];
		
			//	"No"
			_functionKeyColHeader[0] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_NO"));
            _functionKeyColHeader[0].Behaviors.Add(Unselectable.Default);
			_functionKeyColHeader[0].TextAlignment = ContentAlignment.MiddleCenter;
			// The function key columns mirror the control input columns and read the
			// _settingsData.FunctionKey arrays.
			_functionKeyColData[0] = new CellDataTemplate(_settingsData.FunctionKey.SNo,typeof(int));
			_functionKeyColData[0].TextAlignment = ContentAlignment.MiddleCenter;
			_functionKeyColData[0].EnableEdit = false;
            _functionKeyColData[0].Behaviors.Add(_functionKeyBehaviour);
			_functionKeyColData[0].VisualModel = SourceGrid2.VisualModels.Header.RowHeader;
			_functionKeyColData[0].Behaviors.Add(new SourceGrid2.BehaviorModels.Button());

			//	"PL Name"
			_functionKeyColHeader[1] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_PLNAME"));
            _functionKeyColHeader[1].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[1] = new CellDataTemplate(_settingsData.FunctionKey.PLName,typeof(string));
			_functionKeyColData[1].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[1].EnableEdit = false;
            _functionKeyColData[1].Behaviors.Add(_functionKeyBehaviour);
			
			//	"Out Destination"
			_functionKeyColHeader[2] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_OPDEST"));
			_functionKeyColHeader[2].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[2] = new CellDataTemplate(_settingsData.FunctionKey.OPDest,typeof(string));
			_functionKeyColData[2].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[2].EnableEdit = false;
            _functionKeyColData[2].Behaviors.Add(_functionKeyBehaviour);
			
			//	"Rep Mode"
			_functionKeyColHeader[3] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_REPMODE"));
			_functionKeyColHeader[3].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[3] = new CellDataTemplate(_settingsData.FunctionKey.RepMode,typeof(string));
			_functionKeyColData[3].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[3].EnableEdit = false;
            _functionKeyColData[3].Behaviors.Add(_functionKeyBehaviour);
			
			//	"Rep Freq"
			_functionKeyColHeader[4] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_REPFREQ"));
			_functionKeyColHeader[4].TextAlignment = ContentAlignment.MiddleRight;
			_functionKeyColData[4] = new CellDataTemplate(_settingsData.FunctionKey.RepFreq,typeof(string));
			_functionKeyColData[4].TextAlignment = ContentAlignment.MiddleRight;
			_functionKeyColData[4].EnableEdit = false;
            _functionKeyColData[4].Behaviors.Add(_functionKeyBehaviour);
			
			//	"Interval Time"	
			_functionKeyColHeader[5] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_INTTIME"));
			_functionKeyColHeader[5].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[5] = new CellDataTemplate(_settingsData.FunctionKey.IntTime,typeof(string));
			_functionKeyColData[5].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[5].EnableEdit = false;
            _functionKeyColData[5].Behaviors.Add(_functionKeyBehaviour);
			
			//	"Shuffle"
			_functionKeyColHeader[6] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_SHUFFLE"));
			_functionKeyColHeader[6].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[6] = new CellDataTemplate(_settingsData.FunctionKey.Shuffle,typeof(string));
			_functionKeyColData[6].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[6].EnableEdit = false;
            _functionKeyColData[6].Behaviors.Add(_functionKeyBehaviour);
			
			//	"Emergency"
			_functionKeyColHeader[7] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_EMERGENCY"));
			_functionKeyColHeader[7].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[7] = new CellDataTemplate(_settingsData.FunctionKey.Emergency,typeof(string));
			_functionKeyColData[7].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[7].EnableEdit = false;
            _functionKeyColData[7].Behaviors.Add(_functionKeyBehaviour);
            
			//Bind the data cells into the grid with headers
			for (int colCounter = 0;colCounter<_functionKeyColCount; colCounter++)
			{
				_functionKeyColData[colCounter].BindToGrid(grdFunctionKey);
				_functionKeyColHeader[colCounter].BindToGrid(grdFunctionKey);
			}
			grdFunctionKey.AutoSizeView(true);
			grdFunctionKey.StretchColumnsToFitWidth();
		}

		/// <summary>
		/// Stop the editing for the currently focused grid in the setup screen
		/// </summary>
		private void StopEditing()
		{
			// For each grid, an edit still open in column 1 of the focused row, and in the sync
			// time's seconds (column 3), is cancelled with EndEdit(true).
			SourceGrid2.Position focusCellPosition = grdSystemOperation.FocusCellPosition;
			SourceGrid2.Cells.ICellVirtual cell;
			// FocusCellPosition.Row is negative when the grid has no focused cell, and then
			// nothing is checked.
			if(focusCellPosition.Row >= 0)
			{
				cell = grdSystemOperation.GetCell(focusCellPosition.Row,1);
				if(cell.IsEditing(new SourceGrid2.Position(focusCellPosition.Row,1)))
					cell.EndEdit(true);
			}
			focusCellPosition = grdControlOutput.FocusCellPosition;
			if(focusCellPosition.Row >= 0)
			{
				cell = grdControlOutput.GetCell(focusCellPosition.Row,1);
				if(cell.IsEditing(new SourceGrid2.Position(focusCellPosition.Row,1)))
					cell.EndEdit(true);
				
				// Only row 2 of the control output grid has a second editor, the seconds spinner
				// in column 3.
				if(focusCellPosition.Row == 2)
				{
					cell = grdControlOutput.GetCell(focusCellPosition.Row,3);
					if(cell.IsEditing(new SourceGrid2.Position(focusCellPosition.Row,3)))
						cell.EndEdit(true);
				}
			}
			focusCellPosition = grdVoiceOutput.FocusCellPosition;
			if(focusCellPosition.Row >= 0)
			{
				cell = grdVoiceOutput.GetCell(focusCellPosition.Row,1);
				if(cell.IsEditing(new SourceGrid2.Position(focusCellPosition.Row,1)))
					cell.EndEdit(true);
			}
			focusCellPosition = grdControlInput.FocusCellPosition;
			if(focusCellPosition.Row >= 0)
			{
				cell = grdControlInput.GetCell(focusCellPosition.Row,1);
				if(cell.IsEditing(new SourceGrid2.Position(focusCellPosition.Row,1)))
					cell.EndEdit(true);
			}
			focusCellPosition = grdFunctionKey.FocusCellPosition;
			if(focusCellPosition.Row >= 0)
			{
				cell = grdFunctionKey.GetCell(focusCellPosition.Row,1);
				if(cell.IsEditing(new SourceGrid2.Position(focusCellPosition.Row,1)))
					cell.EndEdit(true);
			}
		}

        /// <summary>
        /// Switches the screen between busy and ready. It sets the wait or default cursor and the
        /// status text, the Enabled state of every direct child of the form, and the main form's
        /// file menu, tools menu, toolbar and EnableOLBar.
        /// </summary>
        private void EnableScreen(bool screenStatus)
		{
			if (screenStatus)
			{
				Cursor.Current = Cursors.Default;
                AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_OCM_READY");
			}
			else
			{
				Cursor.Current = Cursors.WaitCursor;
                AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_OCM_BUSY");
			}
		
			// Only the form's direct children are switched. The grids sit inside group boxes and
			// follow their parents.
			for(int iLoop=0;iLoop<(this.Controls).Count;iLoop++)
            {
                this.Controls[iLoop].Enabled = screenStatus;
            }
			
			// Enable the menu and tool bar as well.
            AppUtil.GetMainForm().DisableFileMenu(!screenStatus);
			
            AppUtil.GetMainForm().DisableToolsMenu(!screenStatus);
			
			AppUtil.GetMainForm().DisableToolbar(!screenStatus);
			
			AppUtil.GetMainForm().EnableOLBar(screenStatus);
		}
		
		#endregion

		#region Grid Control Events

		/// <summary>
		/// This event handler gets the data cell for function key setting grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grdFunctionKey_GettingCell(object sender, SourceGrid2.PositionEventArgs e)
		{
			// Row 0 gets the column's header template and every other row the column's one data
			// template, which resolves the row itself. A column outside the arrays throws, and the
			// exception is swallowed, leaving e.Cell as it was.
			try
			{
				if(e.Position.Row == 0)	
				{
					e.Cell = _functionKeyColHeader[e.Position.Column];
				}
				else
				{
					e.Cell = _functionKeyColData[e.Position.Column];
				}
			}
			catch(Exception)
			{
				//ignore the exception
			}
		}

		/// <summary>
		/// This event handler gets the data cell for control input setting grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grdControlInput_GettingCell(object sender, SourceGrid2.PositionEventArgs e)
		{
			// Makes the same header or data choice as grdFunctionKey_GettingCell, using the
			// control input templates.
			try
			{
				if(e.Position.Row == 0)	
				{
					e.Cell = _controlInputColHeader[e.Position.Column];
				}
				else
				{
					e.Cell = _controlInputColData[e.Position.Column];
				}
			}
			catch(Exception)
			{
				//ignore the exception
			}
		}
		#endregion

		/// <summary>
		/// sets the dirty flag for the setting setup screen.
		/// this sets the main screen dirty flag as well
		/// </summary>
		/// <param name="dirtyStatus">true enables the save toolbar</param>
        internal void SetDirty(bool dirtyStatus)
        {
            // Clearing the flag does not reset the main form's HasProjectChanged. Only setting the
            // flag touches it.
            DirtyForm = dirtyStatus;
            if (DirtyForm)
            {
                AppUtil.GetMainForm().HasProjectChanged = true;
            }
        }

        internal void HandleException(Exception ex)
        {
			// The error is written to the log first, then shown to the user, both under
			// LogType.FL.
			ErrorLog.Write(LogType.FL,ex);
			ErrorLog.Show(LogType.FL,ex);
        }

		internal void NonDualControlInputSetting()
		{
			// Index 13 is the data index of grid row _stop2ControlIPRow (14). When the second stop
			// entry sits there, it is replaced by _noneDisplay and the grid is repainted.
			if(_settingsData.ControlInput.PLName.GetValue(13).ToString().Equals(AppUtil.GetMessage("ID_STG_STP2")))
			{
				_settingsData.ControlInput.PLName.SetValue(_noneDisplay,13);
				grdControlInput.Refresh();
			}
		}

		/// <summary>
		/// Spawn Start Number Editing screen
		/// </summary>
		/// <param name="rowIndex">Selected row</param>
		internal void SpawnCtrlIPStartNoEdit(int rowIndex)
		{
			// Fills the dialog from row rowIndex, shows it modally, and copies the result back
			// only when DirtyKeyData is set.
			StartNumberEdit startNumberEdit = new StartNumberEdit();
			startNumberEdit.ControlIPEdit = true;
			if(grdSystemOperation[1,1].DisplayText.Equals(AppUtil.GetMessage("ID_STG_DIRECT")))
				startNumberEdit.DirectMode = true;
			else
				startNumberEdit.DirectMode = false;

			startNumberEdit.StartNumber = int.Parse(_settingsData.ControlInput.SNo.GetValue(rowIndex).ToString());
			string tempVal  = _settingsData.ControlInput.PLName.GetValue(rowIndex).ToString();
			// Both stop names go to the dialog as the single stop name. GetStartNoEditDataToCtrlIP
			// picks the right one from the row on return.
			if(tempVal.Equals(AppUtil.GetMessage("ID_STG_STP1"))||tempVal.Equals(AppUtil.GetMessage("ID_STG_STP2")))
				tempVal = AppUtil.GetMessage("ID_STG_STP");
			startNumberEdit.OutputMode = grdSystemOperation[0,1].DisplayText;
			startNumberEdit.PlaylistName = tempVal;
			// -1 for both parts tells the dialog there is no interval. A playlist row replaces it
			// below.
			startNumberEdit.TimeIntMin = _minNullVal;
			startNumberEdit.TimeIntSec = _minNullVal;
			// Special and empty rows send only the number, mode and name. The dialog's detail
			// fields are not set for them.
			if(!tempVal.Equals(_noneDisplay)&&!tempVal.Equals(AppUtil.GetMessage("ID_STG_DEL"))&&
				!tempVal.Equals(AppUtil.GetMessage("ID_STG_REC"))&&!tempVal.Equals(AppUtil.GetMessage("ID_STG_STP")))
			{	
				startNumberEdit.OutputDest = _settingsData.ControlInput.OPDest.GetValue(rowIndex).ToString();
				startNumberEdit.RepMode = _settingsData.ControlInput.RepMode.GetValue(rowIndex).ToString();
				startNumberEdit.RepFreq = _settingsData.ControlInput.RepFreq.GetValue(rowIndex).ToString();

				int timeInmins = 0;
				int timeInSecs = 0;
				string temp = _settingsData.ControlInput.IntTime.GetValue(rowIndex).ToString();
				if(!temp.Equals(string.Empty))
				{
					GetMinsAndSecs(temp, ref timeInmins, ref timeInSecs);
				}
				else
				{
					timeInmins = 0;
					timeInSecs = 0;
				}
				startNumberEdit.TimeIntMin = timeInmins;
				startNumberEdit.TimeIntSec = timeInSecs;

				startNumberEdit.Shuffle = _settingsData.ControlInput.Shuffle.GetValue(rowIndex).ToString();
				startNumberEdit.Emergency = _settingsData.ControlInput.Emergency.GetValue(rowIndex).ToString();
			}
			// ShowDialog blocks until the dialog closes. The row is left untouched unless the
			// dialog reports changed key data.
			startNumberEdit.ShowDialog();
			if(startNumberEdit.DirtyKeyData)
			{
				SetDirty(true);
				GetStartNoEditDataToCtrlIP(startNumberEdit,rowIndex);
			}
		}

		/// <summary>
		/// Parses text built with _timeFormat. With a minutes label of length L, "03" + label + " "
		/// + "05" + the seconds label gives endMinsIndex = 2 - 1 = 1, so the minutes are
		/// Substring(0, 2) = "03". Then startSecsIndex = 1 + L + 2 = L + 3, just past the space,
		/// the seconds label starts at L + 5, and endSecsIndex = L + 4, so the seconds are the two
		/// characters "05".
		/// </summary>
		private void GetMinsAndSecs(string timeInMinsAndSecs, ref int timeInMins, ref int timeInSecs)
		{
			int endMinsIndex = timeInMinsAndSecs.IndexOf(AppUtil.GetMessage("ID_STG_MINS")) -1 ;
			int startSecsIndex = endMinsIndex +  AppUtil.GetMessage("ID_STG_MINS").Length + 2;
			int endSecsIndex = timeInMinsAndSecs.IndexOf(AppUtil.GetMessage("ID_STG_SECS")) -1 ;

			try
			{
				// If the minutes part does not parse, minutes become 0.
				timeInMins = int.Parse(timeInMinsAndSecs.Substring(0,endMinsIndex+1));
			}
			catch
			{
				timeInMins = 0;
			}
			string temp = timeInMinsAndSecs.Substring(startSecsIndex,(endSecsIndex-startSecsIndex)+1);
			try
			{
				// If the seconds part does not parse, seconds become 0.
				timeInSecs = int.Parse(temp);
			}
			catch
			{
				timeInSecs = 0;
			}
		}

		/// <summary>
		/// Spawn Start Number Editing screen
		/// </summary>
		/// <param name="rowIndex">Selected row</param>
		internal void SpawnFunKeyStartNoEdit(int rowIndex)
		{
			// Function key rows open the dialog with ControlIPEdit and DirectMode off and with no
			// stop-name mapping. Otherwise this matches SpawnCtrlIPStartNoEdit.
			StartNumberEdit startNumberEdit = new StartNumberEdit();
			startNumberEdit.ControlIPEdit = false;
			startNumberEdit.DirectMode = false;
			startNumberEdit.StartNumber = int.Parse(_settingsData.FunctionKey.SNo.GetValue(rowIndex).ToString());
			string tempVal  = _settingsData.FunctionKey.PLName.GetValue(rowIndex).ToString();
			startNumberEdit.OutputMode = grdSystemOperation[0,1].DisplayText;
			startNumberEdit.PlaylistName = tempVal;
			startNumberEdit.TimeIntMin = _minNullVal;
			startNumberEdit.TimeIntSec = _minNullVal;
			if(!tempVal.Equals(_noneDisplay))
			{	
				startNumberEdit.OutputDest = _settingsData.FunctionKey.OPDest.GetValue(rowIndex).ToString();
				startNumberEdit.RepMode = _settingsData.FunctionKey.RepMode.GetValue(rowIndex).ToString();
				startNumberEdit.RepFreq = _settingsData.FunctionKey.RepFreq.GetValue(rowIndex).ToString();
				int timeInmins = 0;
				int timeInSecs = 0;
				string temp = _settingsData.FunctionKey.IntTime.GetValue(rowIndex).ToString();
				if(!temp.Equals(string.Empty))
				{
					GetMinsAndSecs(temp, ref timeInmins, ref timeInSecs);
				}
				else
				{
					timeInmins = 0;
					timeInSecs = 0;
				}
				startNumberEdit.TimeIntMin = timeInmins;
				startNumberEdit.TimeIntSec = timeInSecs;
				startNumberEdit.Shuffle = _settingsData.FunctionKey.Shuffle.GetValue(rowIndex).ToString();
				startNumberEdit.Emergency = _settingsData.FunctionKey.Emergency.GetValue(rowIndex).ToString();
			}
			startNumberEdit.ShowDialog();
			if(startNumberEdit.DirtyKeyData)
			{
				SetDirty(true);
				GetStartNoEditDataToFunKey(startNumberEdit,rowIndex);
			}
		}

		#region CellClasses Implementation

		/// <summary>
		/// Cell with special behaviors for sorting, number formatting,
		/// headers of the column for basic and resource pack
		/// </summary>
		private class CellColumnTemplate : SourceGrid2.Cells.Virtual.ColumnHeader
	{
			/// <summary>
			/// This header cell shows one fixed caption for every position, with a button look, no
			/// resizing, centred bold text and no sorting.
			/// </summary>
			private string m_Caption;
			
			public CellColumnTemplate(string p_Caption) 
			{
				m_Caption = p_Caption;
				Behaviors.Add(new SourceGrid2.BehaviorModels.Button());
				Behaviors.Add(new Resize( SourceGrid2.CellResizeMode.None));
				TextAlignment = ContentAlignment.MiddleCenter;
				Font = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
			}

			public override object GetValue(SourceGrid2.Position p_Position)
			{
				return m_Caption;
			}

			public override void SetValue(SourceGrid2.Position p_Position, object p_Value)
			{
				// Captions cannot be changed through the grid, and any attempt throws.
				throw new ApplicationException("Not Implemented");
			}

			public override SourceGrid2.SortStatus GetSortStatus(SourceGrid2.Position p_Position)
			{
				// Always reports no sort, and SetSortMode ignores requests, so the header offers
				// no sorting of the bound arrays.
				return new SourceGrid2.SortStatus(SourceGrid2.GridSortMode.None, false);
			}

			public override void SetSortMode(SourceGrid2.Position p_Position, SourceGrid2.GridSortMode p_Mode)
			{
			}
		}
		#endregion

		#region DataCell Classes Implementation
		private class CellDataTemplate : CellVirtual
		{
			/// <summary>
			/// One instance serves a whole column of a virtual grid. The row position minus the
			/// grid's fixed rows indexes m_Rows.
			/// </summary>
			private Array m_Rows;
			private Type m_Type;

			public CellDataTemplate(Array p_Rows,Type p_Type)
			{
				m_Rows = p_Rows;
				DataModel = SourceGrid2.Utility.CreateDataModel(p_Type);
				m_Type = p_Type;
			}

			public override object GetValue(SourceGrid2.Position p_Position)
			{				
				// With one header row, grid row 1 reads m_Rows[0]. The stored value is turned into
				// text and parsed back to m_Type with invariant culture, so the int SNo values
				// round-trip through int.Parse.
				string valueText = m_Rows.GetValue(p_Position.Row - Grid.FixedRows).ToString();
				
				if (m_Type == typeof(string))
					return valueText;
				
				if (m_Type == typeof(double))
					return Double.Parse(valueText, CultureInfo.InvariantCulture.NumberFormat);

				if (m_Type == typeof(int))
					return int.Parse(valueText, CultureInfo.InvariantCulture.NumberFormat);
                
				if (m_Type == typeof(DateTime))
					return DateTime.Parse(valueText, CultureInfo.InvariantCulture.NumberFormat);

				// Any type other than string, double, int or DateTime throws.
				throw new ApplicationException("Type not supported");
			}

			public override void SetValue(SourceGrid2.Position p_Position, object p_Value)
			{
				// Values are stored back as text in invariant culture, and the change is then
				// announced through OnValueChanged.
				string value;
				if (m_Type == typeof(string))
					value = (string)p_Value;
				else if (m_Type == typeof(double))
					value = ((double)p_Value).ToString(CultureInfo.InvariantCulture.NumberFormat);
				else if (m_Type == typeof(int))
					value = ((int)p_Value).ToString(CultureInfo.InvariantCulture.NumberFormat);
				else if (m_Type == typeof(DateTime))
					value = ((DateTime)p_Value).ToString(CultureInfo.InvariantCulture.NumberFormat);
				else
					throw new ApplicationException("Type not supported");

				m_Rows.SetValue(value , p_Position.Row - Grid.FixedRows);																
				OnValueChanged(new SourceGrid2.PositionEventArgs(p_Position, this));
				
			}

			public override void OnKeyDown(SourceGrid2.PositionKeyEventArgs e)
			{
				// Base key handling runs first. Ctrl+Home and Ctrl+End then replace the selection
				// with the first data row (grid row 1, below the header) or the last row.
				base.OnKeyDown (e);
				try
				{
					if(e.KeyEventArgs.Control == true && e.KeyEventArgs.KeyCode == Keys.Home)
					{
						Grid.Selection.Clear();
						Grid.Rows[1].Focus();
						Grid.Rows[1].Select = true;

					}
					else if(e.KeyEventArgs.Control == true && e.KeyEventArgs.KeyCode == Keys.End)
					{
						// RowsCount - 1 is the last grid row. With one header row and four
						// function keys, that is row 4.
						int lastRow = Grid.RowsCount - 1;
						Grid.Selection.Clear();
						Grid.Rows[lastRow].Focus();
						Grid.Rows[lastRow].Select = true;
					}
				}
				catch (Exception ex)
				{
					ErrorLog.Write(LogType.FL,ex);
					ErrorLog.Show(LogType.FL,ex);
				}
			}
		}
		#endregion
		#endregion
	}
}
