using System;
using System.Collections;
using FileManager;

namespace TORNEVAN
{
	/// <summary>
	/// Loading of the setting setup screen and the copy, cut and delete of key rows.
	/// </summary>
	public partial class Settings
	{
		/// <summary>
		/// Reads the active project's setup file and key file into the screen and builds the five
		/// grids. The system operation grid comes first, because the other grids read its cells.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Settings_Load(object sender, System.EventArgs e)
		{
			try
			{
				EnableScreen(false);

				_setupFile = AppUtil.GetActiveProject().GetSetupFile();
				_keyFile = AppUtil.GetActiveProject().GetKeyFile();

				_settingsData = new SettingsScreenData();
				_settingsData.ControlInput = new KeyFileData(FileManagerUtil.BinaryCISecCount);
				_settingsData.FunctionKey = new KeyFileData(_functionKeyRowCount);

				_realHeaderModel = SourceGrid2.VisualModels.Header.RowHeader;
				_realRowHeaderModel = new SourceGrid2.BehaviorModels.RowHeader();
				_controlInputBehaviour = new ControlInputBehaviour(this);

				GetSystemOperationDataFromFile();
				InitializeSystemOperation();
				GetControlOutputDataFromFile();
				InitializeControlOutput();
				GetVoiceOutputDataFromFile();
				InitializeVoiceOutput();

				GetControlInputDataFromFile();
				// The control input grid is rebuilt whenever the control input mode changes, so it
				// is wired here, once.
				grdControlInput.GettingCell += new SourceGrid2.PositionEventHandler(grdControlInput_GettingCell);
				InitializeControlInput();
				grdControlInput.ContextMenu = mnuControlIP;
				mnuCIPEdit.Click += new EventHandler(mnuCIPEdit_Click);
				mnuCIPCopy.Click += new EventHandler(mnuCIPCopy_Click);
				mnuCIPCut.Click += new EventHandler(mnuCIPCut_Click);
				mnuCIPDel.Click += new EventHandler(mnuCIPDel_Click);
				mnuCIPPaste.Click += new EventHandler(mnuCIPPaste_Click);

				GetFunctionKeyDataFromFile();
				InitializeFunctionKey();

				grdControlInput.Selection.SelectionChange += new SourceGrid2.SelectionChangeEventHandler(CIP_Selection_SelectionChange);
				grdFunctionKey.Selection.SelectionChange += new SourceGrid2.SelectionChangeEventHandler(FK_Selection_SelectionChange);

				SetDirty(false);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
			finally
			{
				EnableScreen(true);
			}
		}

		/// <summary>
		/// Copies, cuts or deletes the selected rows of a key grid that hold a name. Copy and cut
		/// replace the clipboard with those rows; cut and delete clear them and mark the screen
		/// changed.
		/// </summary>
		/// <param name="grid">grdControlInput or grdFunctionKey</param>
		/// <param name="mode">copy, cut or delete</param>
		private void CopyToClipboard(ref SourceGrid2.GridVirtual grid, GRIDUPDATEMODE mode)
		{
			KeyFileData keyData;
			if (grid == grdControlInput)
				keyData = _settingsData.ControlInput;
			else
				keyData = _settingsData.FunctionKey;

			ArrayList namedRows = new ArrayList();
			for (int counter = 0; counter < grid.Selection.SelectedRows.Length; counter++)
			{
				// Grid rows are one ahead of the data because of the header row.
				int rowIndex = grid.Selection.SelectedRows[counter].Index - _keyFixedRows;
				if (rowIndex >= 0 && !keyData.PLName.GetValue(rowIndex).ToString().Equals(string.Empty))
					namedRows.Add(rowIndex);
			}
			if (namedRows.Count == 0)
				return;

			if (mode != GRIDUPDATEMODE.UPDATEMODE_DEL)
			{
				_clipboardData = new ClipboardRows(namedRows.Count);
				for (int counter = 0; counter < namedRows.Count; counter++)
				{
					int rowIndex = (int)namedRows[counter];
					ClipboardData rowData = new ClipboardData();
					rowData.PLName = keyData.PLName.GetValue(rowIndex).ToString();
					rowData.OPDest = keyData.OPDest.GetValue(rowIndex).ToString();
					rowData.RepMode = keyData.RepMode.GetValue(rowIndex).ToString();
					rowData.RepFreq = keyData.RepFreq.GetValue(rowIndex).ToString();
					rowData.IntTime = keyData.IntTime.GetValue(rowIndex).ToString();
					rowData.Shuffle = keyData.Shuffle.GetValue(rowIndex).ToString();
					rowData.Emergency = keyData.Emergency.GetValue(rowIndex).ToString();
					_clipboardData.DataCopied.SetValue(rowData, counter);
				}
			}

			if (mode != GRIDUPDATEMODE.UPDATEMODE_COPY)
			{
				foreach (int rowIndex in namedRows)
				{
					keyData.PLName.SetValue(_noneDisplay, rowIndex);
					keyData.OPDest.SetValue(string.Empty, rowIndex);
					keyData.RepMode.SetValue(string.Empty, rowIndex);
					keyData.RepFreq.SetValue(string.Empty, rowIndex);
					keyData.IntTime.SetValue(string.Empty, rowIndex);
					keyData.Shuffle.SetValue(string.Empty, rowIndex);
					keyData.Emergency.SetValue(string.Empty, rowIndex);
				}
				SetDirty(true);
			}

			grid.Refresh();
			if (grid == grdControlInput)
				CIP_Selection_SelectionChange(null, null);
			else
				FK_Selection_SelectionChange(null, null);
		}
	}
}
