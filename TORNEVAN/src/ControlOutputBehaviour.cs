/*
 * Tracks edits in the Settings form's control-output grid. OnEditStarting keeps the cell's
 * displayed text, and OnEditEnded compares it with the new text to mark the form dirty.
 * OnEditEnded also ties cells together: row 1's choice decides whether the row 2 cells in columns
 * 1 and 3 can be edited, and row 2 column 1 can lock column 3. Column 0 is ignored by both
 * handlers.
 */
using System;
using SourceGrid2.Cells;
using SourceGrid2.BehaviorModels;
using System.Windows.Forms;

namespace TORNEVAN
{
    public class ControlOutputBehaviour : BehaviorModelGroup
    {
        /// <summary>
        /// Holds the text from when the last edit started and is shared by both handlers, so
        /// OnEditStarting must run first for the same cell.
        /// </summary>
        string _prevValue;
        // To get access to the grid
        Settings _settingsRef;
        public ControlOutputBehaviour( Settings formRef ) : base()
        {
            _settingsRef = formRef;
        }

        public override void OnEditStarting(SourceGrid2.PositionCancelEventArgs e)
        {
            try
            {
                base.OnEditStarting(e);

                int focusRow = e.Position.Row;
                int focusCol = e.Position.Column;

                SourceGrid2.Grid grid = _settingsRef.ControlOutputGrid;

                if (focusCol == 0)
                {
                    // focus column
                    return;
                }

                _prevValue = grid[focusRow, focusCol].DisplayText;
            }
            catch (Exception ex)
            {
                _settingsRef.HandleException(ex);
            }
        }
        public override void OnEditEnded(SourceGrid2.PositionCancelEventArgs e)
        {
            try
            {
                base.OnEditEnded(e);

                int focusRow = e.Position.Row;
                int focusCol = e.Position.Column;

                SourceGrid2.Grid grid = _settingsRef.ControlOutputGrid;

                if (focusCol == 0)
                {
                	return;
                }
                string newValue = grid[focusRow, focusCol].DisplayText;

                // Row 1 holds the mode. When it reads the sync message, both time cells in row 2
                // become editable.
                if (focusRow == 1 && newValue.Equals(AppUtil.GetMessage("ID_STG_SYNC")))
                {
                    _settingsRef.ControlOutputGrid[2, 1].DataModel.EnableEdit = true;
                    _settingsRef.ControlOutputGrid[2, 3].DataModel.EnableEdit = true;
                } else if	(focusRow == 1 && !newValue.Equals(AppUtil.GetMessage("ID_STG_SYNC")))
                {
                    // Any other mode puts both time cells back to their minimums before locking
                    // them, so they hold those values while locked.
                    _settingsRef.ControlOutputGrid[2, 1].Value = _settingsRef.SyncOPTimeMinMin;
                    _settingsRef.ControlOutputGrid[2, 3].Value = _settingsRef.SyncOPTimeSecMin;
                    _settingsRef.ControlOutputGrid[2, 1].DataModel.EnableEdit = false;
                    _settingsRef.ControlOutputGrid[2, 3].DataModel.EnableEdit = false;
                    
                } else if (focusRow == 2 && focusCol == 1) {
                    // At the maximum minutes value, seconds are forced to their minimum and
                    // locked. Below it, seconds stay editable.
                    if (newValue.Equals(_settingsRef.SyncOPTimeMinMax)) {
                        grid[focusRow, 3].Value = _settingsRef.SyncOPTimeSecMin;
                        grid[focusRow, 3].DataModel.EnableEdit = false;
                    } else {
                            grid[focusRow, 3].DataModel.EnableEdit = true;
                    }
                } 

                // Only a change in the text sets the dirty flag, so an edit that ends on the same
                // text does not set it.
                if (!_prevValue.Equals(newValue)) {
                    _settingsRef.SetDirty( true );
                } 
            }
            catch (Exception ex)
            {
                _settingsRef.HandleException(ex);
            }
        }
    }//end class
}
