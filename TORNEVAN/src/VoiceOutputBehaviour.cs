/*
 * Marks the Settings form dirty when an edit in its voice-output grid changes a cell's displayed
 * text. Exceptions from either handler go to the form's HandleException.
 */
using System;
using SourceGrid2.Cells;
using SourceGrid2.BehaviorModels;
using System.Windows.Forms;

namespace TORNEVAN
{
    public class VoiceOutputBehaviour : BehaviorModelGroup
    {
        /// <summary>
        /// Holds the text captured when the last edit started. OnEditEnded compares against it, so
        /// the start handler must run first for the same cell.
        /// </summary>
        string _prevValue;
        // To get access to the grid
        Settings _settingsRef;
        public VoiceOutputBehaviour( Settings formRef ) : base()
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

                SourceGrid2.Grid grid = _settingsRef.VoiceOutputGrid;

                // Column 0 is skipped in both handlers, so its edits never reach the comparison.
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

                SourceGrid2.Grid grid = _settingsRef.VoiceOutputGrid;
                if (focusCol == 0)
                {
                    // focus column
                    return;
                }
                string newValue = grid[focusRow, focusCol].DisplayText;
                // The comparison uses string equality on display text, which is ordinal and
                // case-sensitive, so a change only in letter case still counts as a change.
                if (!_prevValue.Equals(newValue))
                {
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
