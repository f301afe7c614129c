/*
 * Watches edits in the Settings form's system-operation grid. OnEditStarting keeps the cell's
 * displayed text in _prevValue. OnEditEnded compares that text with the new text: a change marks
 * the form dirty, and a change in row 0 may show a notice and reset the control-input settings. An
 * edit in row 1 always ends by reloading the control-input data on screen, whatever its value.
 */
using System;
using SourceGrid2.Cells;
using SourceGrid2.BehaviorModels;
using System.Windows.Forms;

namespace TORNEVAN
{
    public class SystemOperationBehaviour : BehaviorModelGroup
    {
        string _prevValue;
        // To get access to the grid
        Settings _settingsRef;
        public SystemOperationBehaviour( Settings formRef ) : base()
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

                SourceGrid2.Grid grid = _settingsRef.SystemOperationGrid;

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

                SourceGrid2.Grid grid = _settingsRef.SystemOperationGrid;
                if (focusCol == 0)
                {
                    // focus column
                    return;
                }

                string newValue = grid[focusRow, focusCol].DisplayText;
                // Row 0 reacts only to a real change, so choosing the same mode again shows no
                // message.
                if (!_prevValue.Equals(newValue))
                {
                    _settingsRef.SetDirty(true);


                    // A change to any mode except unitary shows the notice, and dual is included
                    // in that.
                    if (focusRow == 0 && !newValue.Equals(AppUtil.GetMessage("ID_STG_UNITARY")))
                    {
                        MessageBox.Show(
                                 AppUtil.GetMessage("MSG_STG_OPMODE_CHG"),
                                 AppUtil.ApplicationName,
                                 MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // Every mode except dual resets the control-input settings. A change to
                    // unitary therefore resets them without the notice.
                    if (focusRow == 0 && !newValue.Equals(AppUtil.GetMessage("ID_STG_DUAL")))
                    {
                        _settingsRef.NonDualControlInputSetting();
                    }
                }
                // Row 1 is handled outside the change check, so ending an edit there refreshes the
                // control-input data and marks the form dirty even when the text is unchanged.
                if (focusRow == 1)
                {
                    _settingsRef.SetControlInputDataOnScreen();
                    _settingsRef.InitializeControlInput();
                    _settingsRef.SetDirty(true);
                }
                       
            }
            catch (Exception ex)
            {
                 _settingsRef.HandleException(ex);
            }
        }
    }//end class
}
