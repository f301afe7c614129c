/*
 * Passes a double-click on a function-key grid row to the Settings form as a data index, and sends
 * any exception to the form's HandleException.
 */
using System;
using SourceGrid2.Cells;
using SourceGrid2.BehaviorModels;
using SourceGrid2;

namespace TORNEVAN
{
    public class FunctionKeyBehaviour : BehaviorModelGroup
    {
        // To get access to the grid
        Settings _settingsRef;
        public FunctionKeyBehaviour( Settings formRef ) : base()
        {
            _settingsRef = formRef;
        }
 
        public override void OnDoubleClick(PositionEventArgs e)
        {
            try
            {
                base.OnDoubleClick(e);
                // The row minus the form's fixed rows is the data index; with one fixed row, grid
                // row 2 gives 1.
                _settingsRef.SpawnFunKeyStartNoEdit( e.Position.Row - _settingsRef.FixedRows );
            }
            catch (Exception ex)
            {
                _settingsRef.HandleException(ex);
            }
        }
    }
}
