/*
 * Turns a double-click on a control-input grid row into a call on the Settings form, and hands any
 * exception to the form's HandleException so it does not leave the grid event.
 */
using System;
using SourceGrid2.Cells;
using SourceGrid2.BehaviorModels;
using SourceGrid2;

namespace TORNEVAN
{
    public class ControlInputBehaviour : BehaviorModelGroup
    {
        // To get access to the grid
        Settings _settingsRef;
        public ControlInputBehaviour( Settings formRef ) : base()
        {
            _settingsRef = formRef;
        }
        public override void OnDoubleClick(PositionEventArgs e)
        {
            try
            {
                base.OnDoubleClick(e);
                // The grid row minus the form's fixed rows is the data index; with one fixed row,
                // grid row 3 gives 2.
                _settingsRef.SpawnCtrlIPStartNoEdit( e.Position.Row - _settingsRef.FixedRows );
            }
            catch (Exception ex)
            {
                _settingsRef.HandleException(ex);
            }
        }
    }//end class
}
