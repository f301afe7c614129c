/*
 * Supplies the SourceGrid2 virtual cell templates that draw and edit the playlist grid of a
 * PlayListCreation form. Data cells read and write PlayList objects in an ArrayList shared with
 * the form, mapping a grid row to a list index by subtracting the fixed rows. Inline editing runs
 * in two steps: OnEditStarting saves the old name or volume, and OnEditEnded compares against it
 * to validate the name, restore refused input and mark the form dirty. The first data column, the
 * link cell and the row header each open the per-playlist edit dialog through SpawnPlayListEdit
 * with the grid row.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid2.BehaviorModels;
using SourceGrid2.Cells.Virtual;

namespace TORNEVAN
{
/// <summary>
/// Column header.
/// </summary>
	class PlayListColumnHeaderTemplate : SourceGrid2.Cells.Virtual.ColumnHeader
	{
		String _caption;

		#region constructor
		
		/// <summary>
		/// Header cells get a button look and resizing in both directions; the caption is fixed at
		/// construction.
		/// </summary>
		public PlayListColumnHeaderTemplate(String p_Caption)
		{
			_caption = p_Caption;

			//Button behavior, resize behaviour is also set
			
			this.Behaviors.Add(new SourceGrid2.BehaviorModels.Button());
			this.Behaviors.Add(new Resize(SourceGrid2.CellResizeMode.Both));

			TextAlignment = ContentAlignment.MiddleCenter;
			Font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
		}
		
		#endregion
		
		#region ICell implementation
		
		public override Object GetValue(SourceGrid2.Position p_Position)
		{
			return _caption;
		}
		/// <summary>
		/// Writes are ignored, so the grid can never change the caption.
		/// </summary>
		public override void SetValue(SourceGrid2.Position p_Position, Object p_Value)
		{
		}
		#endregion
		#region IColumnHeaderDataModel
		/// <summary>
		/// Always reports no sort, and SetSortMode ignores requests, so header clicks never reorder
		/// the playlists.
		/// </summary>
		public override SourceGrid2.SortStatus GetSortStatus(SourceGrid2.Position p_Position)
		{
			return new SourceGrid2.SortStatus(SourceGrid2.GridSortMode.None, false);
		}
		public override void SetSortMode(SourceGrid2.Position p_Position, SourceGrid2.GridSortMode p_Mode)
		{
		}
		#endregion

	}

	/// <summary>
	/// Data columns  (#Rows*#columns)
	/// PlayList cell behavior is here.
	/// </summary>
	class PlayListCellTemplate : SourceGrid2.Cells.Virtual.CellVirtual
	{
		PLFields _columnIndex;			// position of column
		ArrayList _data;					// array to store rows in 1D form
		Type _type;		               // type of this column
		PlayListCreation _refPlayList;     // parent handler
		String _prevName;                 // to store previous name of playlist in inline editing
		String _prevVolume;               // to store previous volume of playlist in inline editing

		#region constructor
		/// <summary>
		/// p_Rows is kept by reference, not copied, so the cell sees playlists the form adds or
		/// removes; p_Type picks the editing data model and drives the conversions in GetValue and
		/// SetValue.
		/// </summary>
		public PlayListCellTemplate(PlayListCreation p_Form, PLFields p_ColumnAttribute, ArrayList p_Rows, Type p_Type)
		{
			this._columnIndex = p_ColumnAttribute;
			this._data = p_Rows;
			this.DataModel = SourceGrid2.Utility.CreateDataModel(p_Type);
			this._type = p_Type;
			this._refPlayList = p_Form;
			this._prevName = string.Empty;
			this._prevVolume = string.Empty;

			this.Behaviors.Add(new SourceGrid2.BehaviorModels.Resize(SourceGrid2.CellResizeMode.Both));
		}
		#endregion

		#region SourceGrid.CellVirtual.ICell implementation
		public override object GetValue(SourceGrid2.Position p_Position)
		{
			Object obj = null;
			switch(_columnIndex)
			{
				case PLFields.Id:
					// The Id column is computed from the grid row itself rather than stored, so it
					// follows row position.
					obj = String.Format(AppUtil.PlIdFmt, p_Position.Row);
					break;
				case PLFields.Name:
					// Data rows start after the fixed header rows; with one fixed row, grid row 3
					// reads _data[2].
					obj = ((PlayList)_data[p_Position.Row - this.Grid.FixedRows]).Name;
					break;
				case PLFields.Volume:
					obj = ((PlayList)_data[p_Position.Row - this.Grid.FixedRows]).Volume;
					break;
			}
			
			// Converts the raw value to the column's declared type using invariant culture; any
			// other type passes through unchanged.
			if(obj != null)
			{
				if(this._type == typeof(string))
					obj = obj.ToString();
				else if(this._type == typeof(double))
					obj = Convert.ToDouble(obj, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				else if(this._type == typeof(Int32))
					obj = Convert.ToInt32(obj, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				else if(this._type == typeof(DateTime))
					obj = DateTime.Parse(obj.ToString(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			}
			return obj;
		}

		/// <summary>
		/// Turns the edited value into an invariant-culture string first; an unsupported column
		/// type throws ApplicationException before any playlist is changed, and a null string
		/// becomes empty.
		/// </summary>
		public override void SetValue(SourceGrid2.Position p_Position, object p_Value)
		{
			String tmp;
			if(this._type == typeof(string))
			{
				tmp = (string)p_Value;
				if(tmp == null)
					tmp = string.Empty;
			}
			else if(this._type == typeof(double))
				tmp = ((double)p_Value).ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			else if(this._type == typeof(Int32))
				tmp = ((Int32)p_Value).ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			else if(this._type == typeof(DateTime))
				tmp = ((DateTime)p_Value).ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			else
				throw new ApplicationException("Type not supported");

			// Only Name and Volume are stored; a write to any other column is converted and then
			// dropped.
			switch(_columnIndex)
			{
				case PLFields.Name:
					((PlayList)_data[p_Position.Row - this.Grid.FixedRows]).Name = tmp;
					break;
				case PLFields.Volume:
					((PlayList)_data[p_Position.Row - this.Grid.FixedRows]).Volume = tmp;
					break;
			}

			// ValueChanged is raised for every column, including those whose value was not stored.
			this.OnValueChanged(new SourceGrid2.PositionEventArgs(p_Position, this));
		}

		// when double clicking, playlist editing dialog is shown
		public override void OnDoubleClick(SourceGrid2.PositionEventArgs e)
		{
			base.OnDoubleClick (e);

			// 1st row editing is not allowed
			if(e.Position.Row == 0)
				return;

			// only the first column opens the editing dialog by double clicking
			if(e.Position.Column > 0)
				return;

			// Without a parent form there is no dialog to open.
			if(_refPlayList == null)
				return;

			_refPlayList.SpawnPlayListEdit(e.Position.Row);
		}


		// copies original data of playlists before inline editing for ERROR check
		public override void OnEditStarting(SourceGrid2.PositionCancelEventArgs e)
		{
			// Row 0 goes straight to the base; in data rows only column 1 (name) and column 2
			// (volume) save their old text, and any other column returns without calling
			// base.OnEditStarting.
			if (0 != e.Position.Row)
			{
				if (1 == e.Position.Column)
				{
					_prevName = e.Cell.GetDisplayText(e.Position);
				}
				else if (2 == e.Position.Column)
				{
					_prevVolume = e.Cell.GetDisplayText(e.Position);
					if (0 == _prevVolume.Length)
					{
						// An empty volume is seeded with DefaultPLVolume before the editor opens.
						e.Cell.SetValue(e.Position, PlayListCreation.DefaultPLVolume);	// to avoid "1" default value
					}
				}
				else
				{
					return;
				}
			}
			base.OnEditStarting (e);
		}


		// gets current data of playlist after inline editing and check for ERROR
		public override void OnEditEnded(SourceGrid2.PositionCancelEventArgs e)
		{
			// Captured before the try so the finally block can use it even when a check throws.
			int curRow = e.Position.Row;
			try
			{
				if(e.Position.Row != 0)
				{
					String curData;
					curData = e.Cell.GetDisplayText(e.Position);
					if(e.Position.Column == 1)
					{
						// An unchanged name skips validation and leaves the form clean.
						if(0 == _prevName.CompareTo(curData))
						{
							// no changes
						}
						else if(false == AppUtil.ASCIIHWKatakana(curData))
						{
							// A name failing AppUtil.ASCIIHWKatakana is refused: the user is
							// warned and the saved old name is written back through SetValue.
							MessageBox.Show(_refPlayList, AppUtil.GetMessage("ID_ONLY_ENG_HWK"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							e.Cell.SetValue(e.Position, _prevName);
							_prevName = "";
						}
						else if(curData.Length > AppUtil.PlayListNameLen)
						{
							// A name longer than PlayListNameLen is likewise restored; the limit
							// is inserted into the message format.
							MessageBox.Show(_refPlayList, String.Format(AppUtil.GetMessage("ERR_PL_NAME_TOO_LONG"), AppUtil.PlayListNameLen), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							e.Cell.SetValue(e.Position, _prevName);
							_prevName = "";
						}
						else
						{
							if(0 != _prevName.CompareTo(curData))
							{
								_refPlayList.SetDirty();
							}
						}
					}

					if(e.Position.Column == 2)
					{
						// Volume gets no validation here; any difference from the saved text marks
						// the form dirty.
						if(0 != _prevVolume.CompareTo(curData))
						{
							_refPlayList.SetDirty();
						}
					}
				}
			}
			catch(Exception err)
			{
				// Exceptions are logged and not rethrown, so a failed check still ends the edit
				// normally.
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.Exception, err.Message);
			}
			finally
			{
				// Clearing the saved values makes the next edit start from fresh text.
				_prevName = string.Empty;
				_prevVolume = string.Empty;

				// On every path, passes the grid row less one to the form's menu update, then
				// refreshes paste status.
				_refPlayList.UpdateMenuItemStatusOfPlayList(curRow-1);
				_refPlayList.UpdatePasteStatus();
			}
		}

		public override void OnKeyDown(SourceGrid2.PositionKeyEventArgs e)
		{
			// Ctrl+Home focuses row 1, the first below the header, and returns without base
			// handling; Ctrl+End focuses the last row and then falls through to base.OnKeyDown.
			if((e.KeyEventArgs.Control) && (e.KeyEventArgs.KeyCode == Keys.Home))
			{
				_refPlayList.grdPlayList.Rows[1].Focus();
				return;
			}
			else if((e.KeyEventArgs.Control) && (e.KeyEventArgs.KeyCode == Keys.End))
			{
				_refPlayList.grdPlayList.Rows[_refPlayList.grdPlayList.RowsCount-1].Focus();
			}

			base.OnKeyDown (e);
		}

		#endregion
	}

	/// <summary>
	/// Link cell behavior is here. (To edit each playlist as sheet1)
	/// </summary>
	class PlayListCellLinkTemplate : SourceGrid2.Cells.Virtual.Link
	{
		PLFields _columnIndex;
		PlayListCreation _refPlayList;

		#region constructor
		public PlayListCellLinkTemplate(PlayListCreation p_Form, PLFields p_Column)
		{
			_refPlayList = p_Form;
			_columnIndex = p_Column;
			this.ForeColor = Color.Blue;
			this.Font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Underline);
		}
		#endregion

		#region implementations
		/// <summary>
		/// Only the EditLnk column shows text, fetched through AppUtil.GetMessage; any other column
		/// yields null.
		/// </summary>
		public override object GetValue(SourceGrid2.Position p_Position)
		{
			Object obj = null;
			if(_columnIndex == PLFields.EditLnk)
				obj = AppUtil.GetMessage("ID_PL_EDIT_LINK");
			return obj;
		}

		public override void SetValue(SourceGrid2.Position p_Position, object p_Value)
		{
		}

        /// <summary>
		// shows playlist edit dialog
		/// </summary>
		/// <param name="e"></param>
		public override void OnClick(SourceGrid2.PositionEventArgs e)
		{
			base.OnClick (e);
			try
			{
				// Opens the dialog for the clicked grid row; an error is shown in a dialog over
				// the grid instead of propagating.
				_refPlayList.SpawnPlayListEdit(e.Position.Row);
			}
			catch(Exception err)
			{
				SourceLibrary.Windows.Forms.ErrorDialog.Show(this.Grid, err, "Error");
			}
		}

		#endregion
	}

	/// <summary>
	/// Row header behavior is here (double clicking to show playlist edit dialog)
	/// </summary>
	class PlayListRowHeaderTemplate : SourceGrid2.Cells.Virtual.RowHeader
	{
		PlayListCreation _refPlayList;

		#region constructor
		public PlayListRowHeaderTemplate(PlayListCreation p_Form)
		{
			_refPlayList = p_Form;
			this.Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Shows the raw grid row index as the header label.
		/// </summary>
		public override object GetValue(SourceGrid2.Position p_Position)
		{
			return p_Position.Row;
		}
		public override void SetValue(SourceGrid2.Position p_Position, object p_Value)
		{
		}

        /// <summary>
		// shows playlist edit dialog
		/// </summary>
		/// <param name="e"></param>
		public override void OnDoubleClick(SourceGrid2.PositionEventArgs e)
		{
			base.OnClick (e);
			try
			{
				// Opens the dialog for this row; as with the link cell, errors are shown rather
				// than thrown.
				_refPlayList.SpawnPlayListEdit(e.Position.Row);
			}
			catch(Exception err)
			{
				SourceLibrary.Windows.Forms.ErrorDialog.Show(this.Grid, err, "Error");
			}
		}
		#endregion
	}
}
