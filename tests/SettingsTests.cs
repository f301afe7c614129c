/*
 * Tests the Settings screen end to end. Project writes setup.dat and keyconf.ini into a fresh
 * folder before ProgramDriver starts the program, and the screen is opened from the OL bar. Grid
 * cells are edited through Choose and Spin the way a user would, and dialogs are filled by
 * handlers that ProgramDriver.Dialogs calls in order. Most tests then check the shown text through
 * Msg, Row and Text, the dirty flag, the files after a save, and what a Restart reads back. Rows
 * in the input and key grids are numbered from 1, with row 0 above them as the header.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FileManager;
using SourceGrid2;
using Xunit;
using static TORNEVAN.Tests.ProgramDriver;

namespace TORNEVAN.Tests
{
    /// <summary>
    /// The Settings screen, opened from the main window on a project folder.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Writes a setup file and a key file into a new project folder.
        /// </summary>
        private static Action<string> Project(Action<SetUpFile> setup, Action<KeyFile> keys)
        {
            // Runs on the new folder. The setup callback changes the SetUpFile before it is saved,
            // so any value the callback leaves alone is saved as a new SetUpFile holds it.
            return delegate(string folder)
            {
                SetUpFile setupFile = new SetUpFile(Path.Combine(folder, "setup.dat"));
                if (setup != null)
                    setup(setupFile);
                setupFile.Save();
                // The key file holds every input, as a save in binary mode writes them, and every
                // key; reading stops at the first missing section.
                KeyFile keyFile = new KeyFile(Path.Combine(folder, "keyconf.ini"));
                for (int input = 1; input <= FileManagerUtil.BinaryCISecCount; input++)
                    Special(keyFile, input, FileManagerUtil.None);
                // Four function key sections are written, each holding only None.
                for (int key = 1; key <= 4; key++)
                    keyFile.SetKeySettings(FileManagerUtil.FunctionKeySec + key, FileManagerUtil.None, "", "", "", "", "", "", "");
                // The keys callback runs after the blank sections are written, so its entries
                // replace them instead of being overwritten.
                if (keys != null)
                    keys(keyFile);
                keyFile.Save();
            };
        }

        /// <summary>
        /// Writes a playlist entry with fixed extras: frequency 3, time 150 seconds, shuffle and
        /// emergency on, and step mode. OpeningShowsWhatTheSetupAndKeyFilesHold reads these back as
        /// 3, 02min 30sec, ON, EMERGENCY and SINGLE.
        /// </summary>
        private static void Key(KeyFile keys, string section, string playlist, string dest = "1")
        {
            keys.SetKeySettings(section, FileManagerUtil.CM, playlist, dest, "3", "150",
                FileManagerUtil.ShuffleOn, FileManagerUtil.EmergencyOn, FileManagerUtil.StepMode);
        }

        /// <summary>
        /// Fills only the entry field of an input section and leaves the other fields empty; None
        /// marks an unused input.
        /// </summary>
        private static void Special(KeyFile keys, int input, string entry)
        {
            keys.SetKeySettings(FileManagerUtil.ControlInputSec + input, entry, "", "", "", "", "", "", "");
        }

        /// <summary>
        /// Both grids are found by control name rather than through a field of Settings.
        /// </summary>
        private static GridVirtual Inputs(Settings settings)
        {
            return ProgramDriver.Get<GridVirtual>(settings, "grdControlInput");
        }

        private static GridVirtual Keys(Settings settings)
        {
            return ProgramDriver.Get<GridVirtual>(settings, "grdFunctionKey");
        }

        /// <summary>
        /// Picks an item of a list cell as the user does: a click opens the list, Enter commits.
        /// </summary>
        private static void Choose(Grid grid, int row, int column, object item)
        {
            grid.ClickCell(row, column);
            ((ComboBox)grid.EditorControl).SelectedItem = item;
            grid.SendKey(System.Windows.Forms.Keys.Enter);
        }

        /// <summary>
        /// Sets a numeric cell through its up-down editor and commits the value with Enter, in the
        /// same way as Choose.
        /// </summary>
        private static void Spin(Grid grid, int row, int column, int value)
        {
            grid.ClickCell(row, column);
            ((NumericUpDown)grid.EditorControl).Value = value;
            grid.SendKey(System.Windows.Forms.Keys.Enter);
        }

        /// <summary>
        /// Fills the start number dialog with a playlist and its settings, then presses OK.
        /// </summary>
        private static Action<Form> StartNumber(string playlist, params string[] outputs)
        {
            // Each output is a checkbox name suffix, so "2" checks chkOP2, and checkboxes that are
            // not named keep what the dialog set.
            return delegate(Form dialog)
            {
                ProgramDriver.Get<ComboBox>(dialog, "cmbPlayList").SelectedItem = playlist;
                foreach (string output in outputs)
                    ProgramDriver.Get<CheckBox>(dialog, "chkOP" + output).Checked = true;
                ProgramDriver.Get<Button>(dialog, "btnOK").PerformClick();
            };
        }

        [Fact]
        public void OpeningShowsWhatTheSetupAndKeyFilesHold()
        {
            using (ProgramDriver program = new ProgramDriver(Project(delegate(SetUpFile setup)
            {
                setup.OutputMode = 0x01;
                setup.ControlInputMode = 0x01;
                setup.SyncOutputMode = 0x02;
                setup.SyncOutputTime = 150;
                setup.MixingLevel = 7;
            }, delegate(KeyFile keys)
            {
                Key(keys, FileManagerUtil.ControlInputSec + "1", "7", "1,2");
                Key(keys, FileManagerUtil.ControlInputSec + "2", "12");
                keys.SetKeySettings(FileManagerUtil.FunctionKeySec + "1", FileManagerUtil.CM, "999", "2", FileManagerUtil.EndlessCount, "0",
                    FileManagerUtil.ShuffleOff, FileManagerUtil.EmergencyOff, FileManagerUtil.ContMode);
            })))
            {
                Settings settings = program.Open<Settings>("btnOLSettings");
                // The test expects OutputMode 0x01, ControlInputMode 0x01 and SyncOutputMode 0x02
                // to show as DUAL, BINARY and EMERGENCY.
                Assert.Equal(Msg("ID_STG_DUAL"), settings.SystemOperationGrid[0, 1].DisplayText);
                Assert.Equal(Msg("ID_STG_BINARY"), settings.SystemOperationGrid[1, 1].DisplayText);
                Assert.Equal(Msg("ID_STG_EMERGENCY"), settings.ControlOutputGrid[1, 1].DisplayText);
                // SyncOutputTime 150 seconds is split into 2 minutes and 30 seconds. MixingLevel 7
                // shows as 70%, the level times ten.
                Assert.Equal("2", settings.ControlOutputGrid[2, 1].DisplayText);
                Assert.Equal("30", settings.ControlOutputGrid[2, 3].DisplayText);
                Assert.Equal("70%", settings.VoiceOutputGrid[3, 1].DisplayText);

                // Binary input mode gives one row per binary section plus the header row.
                Assert.Equal(FileManagerUtil.BinaryCISecCount + 1, Inputs(settings).RowsCount);
                // Columns run number, playlist, destination, mode, frequency, time, shuffle,
                // emergency. Playlist 7 is padded to 007, and 150 seconds shows as 02min 30sec.
                Assert.Equal(new[] { "1", "007", "1,2", Msg("ID_STG_SINGLE"), "3", "02min 30sec", Msg("ID_STG_ON"), Msg("ID_STG_EMERGENCY") },
                    Row(Inputs(settings), 1));
                Assert.Equal("012", Text(Inputs(settings), 2, 1));
                // The endless count shows as ENDLESS and time 0 shows as 00min 00sec, while the
                // three-digit 999 is shown unchanged.
                Assert.Equal(new[] { "1", "999", "2", Msg("ID_STG_CONT"), Msg("ID_STG_ENDLESS"), "00min 00sec", Msg("ID_STG_OFF"), Msg("ID_STG_USUALLY") },
                    Row(Keys(settings), 1));
                // Loading the files does not count as a change.
                Assert.False(settings.IsDirty());
            }
        }

        [Fact]
        public void ANewProjectShowsTheDefaults()
        {
            using (ProgramDriver program = new ProgramDriver())
            {
                Settings settings = program.Open<Settings>("btnOLSettings");
                // With no files written, the test expects unitary output, direct input, 5 seconds
                // and level 7 as the defaults.
                Assert.Equal(Msg("ID_STG_UNITARY"), settings.SystemOperationGrid[0, 1].DisplayText);
                Assert.Equal(Msg("ID_STG_DIRECT"), settings.SystemOperationGrid[1, 1].DisplayText);
                Assert.Equal("5" + Msg("ID_STG_SECS"), settings.ControlOutputGrid[0, 1].DisplayText);
                Assert.Equal("7", settings.VoiceOutputGrid[0, 1].DisplayText);
                Assert.Equal(FileManagerUtil.DirectCISecCount + 1, Inputs(settings).RowsCount);
                // There are four function key rows plus the header, and an unused key shows only
                // its number.
                Assert.Equal(5, Keys(settings).RowsCount);
                Assert.Equal(new[] { "4", "", "", "", "", "", "", "" }, Row(Keys(settings), 4));
            }
        }

        [Fact]
        public void ChangedSetupValuesAreSavedAsTheirCodesAndShowAgain()
        {
            using (ProgramDriver program = new ProgramDriver())
            {
                Settings settings = program.Open<Settings>("btnOLSettings");
                Choose(settings.SystemOperationGrid, 2, 1, Msg("ID_STG_LEVEL_AHEAD"));
                Choose(settings.SystemOperationGrid, 4, 1, Msg("ID_STG_KEY_SYNC"));
                Choose(settings.ControlOutputGrid, 0, 1, "12" + Msg("ID_STG_SECS"));
                Spin(settings.ControlOutputGrid, 2, 1, 2);
                Spin(settings.ControlOutputGrid, 2, 3, 30);
                Choose(settings.ControlOutputGrid, 3, 1, Msg("ID_STG_ON"));
                Choose(settings.VoiceOutputGrid, 1, 1, Msg("ID_STG_EXT"));
                Choose(settings.VoiceOutputGrid, 2, 1, "4" + Msg("ID_STG_SECS"));
                Choose(settings.VoiceOutputGrid, 3, 1, "90%");
                // Each committed cell edit marks the screen dirty, and the main window then
                // reports the project as changed.
                Assert.True(settings.IsDirty());
                Assert.True(program.MainWindow.HasProjectChanged);

                // A save that fails leaves the screen open with its changes.
                File.Delete(program.FilePath("setup.dat"));
                Directory.CreateDirectory(program.FilePath("setup.dat"));
                // Yes asks for the save, and OK dismisses the error raised because setup.dat is a
                // directory.
                Dialogs(delegate { program.Menu("mnuFileClose"); }, Answer(DialogResult.Yes), Answer(DialogResult.OK));
                Assert.False(settings.IsDisposed);
                Directory.Delete(program.FilePath("setup.dat"));

                // With the directory gone, File Save writes setup.dat and clears the dirty flag.
                program.Menu("mnuFileSave");
                Assert.False(settings.IsDirty());
                SetUpFile saved = new SetUpFile();
                saved.Open(program.FilePath("setup.dat"));
                // The test expects each chosen item to be stored as a code: LEVEL_AHEAD as 0x03,
                // KEY_SYNC as 0x02, 12 seconds as 12, ON and EXT as 0x01, 4 seconds as 4, and 90%
                // as 9.
                Assert.Equal(new byte[] { 0x03, 0x02, 12, 0x01, 0x01, 4, 9 }, new byte[] { saved.StartPriorityMode, saved.LCDBackLightSetting,
                    saved.AmpSyncTime, saved.BlankInterval, saved.PrioritySoundSource, saved.FadeInOut, saved.MixingLevel });
                // 2 minutes and 30 seconds are saved as 2 × 60 + 30 = 150 seconds.
                Assert.Equal(150, saved.SyncOutputTime);

                // Restart reads the saved files anew, so the values shown afterwards must come
                // from disk.
                program.Restart();
                settings = program.Open<Settings>("btnOLSettings");
                Assert.Equal(Msg("ID_STG_LEVEL_AHEAD"), settings.SystemOperationGrid[2, 1].DisplayText);
                Assert.Equal("30", settings.ControlOutputGrid[2, 3].DisplayText);
                Assert.Equal("90%", settings.VoiceOutputGrid[3, 1].DisplayText);
            }
        }

        [Fact]
        public void TheSyncTimeIsLockedOutsideSyncModeAndItsSecondsAtSixtyMinutes()
        {
            using (ProgramDriver program = new ProgramDriver())
            {
                Grid output = program.Open<Settings>("btnOLSettings").ControlOutputGrid;
                // Sets a sync time of 5 minutes 20 seconds so that the reset can be seen.
                Spin(output, 2, 1, 5);
                Spin(output, 2, 3, 20);

                // Choosing BUSY, which leaves sync mode, resets both parts to 0, and a click on
                // them then opens no editor.
                Choose(output, 1, 1, Msg("ID_STG_BUSY"));
                Assert.Equal("0", output[2, 1].DisplayText);
                Assert.Equal("0", output[2, 3].DisplayText);
                output.ClickCell(2, 1);
                Assert.Null(output.EditorControl);

                Choose(output, 1, 1, Msg("ID_STG_SYNC"));
                // Seconds are set before minutes because moving to 60 minutes forces the seconds
                // back to 0 and locks them, so the longest time is 60:00.
                Spin(output, 2, 3, 20);
                Spin(output, 2, 1, 60);
                Assert.Equal("0", output[2, 3].DisplayText);
                output.ClickCell(2, 3);
                Assert.Null(output.EditorControl);

                // Below 60 minutes the seconds cell is editable again.
                Spin(output, 2, 1, 59);
                output.ClickCell(2, 3);
                Assert.NotNull(output.EditorControl);
            }
        }

        [Fact]
        public void TheControlInputModeSetsTheRowsAndDropsTheSpecialEntries()
        {
            // With no setup callback the project starts in direct input mode, where inputs 11, 12
            // and 15 hold deletion, recording and stop entries.
            using (ProgramDriver program = new ProgramDriver(Project(null, delegate(KeyFile keys)
            {
                Key(keys, FileManagerUtil.ControlInputSec + "1", "5");
                Special(keys, 11, FileManagerUtil.Deletion);
                Special(keys, 12, FileManagerUtil.Recording);
                Special(keys, 15, FileManagerUtil.CMStop);
            })))
            {
                Settings settings = program.Open<Settings>("btnOLSettings");
                Assert.Equal(new[] { Msg("ID_STG_DEL"), Msg("ID_STG_REC"), Msg("ID_STG_STP1") },
                    new[] { Text(Inputs(settings), 11, 1), Text(Inputs(settings), 12, 1), Text(Inputs(settings), 15, 1) });

                // Switching to binary mode changes the row count and empties those special
                // entries, while the playlist entry 005 at input 1 stays.
                Choose(settings.SystemOperationGrid, 1, 1, Msg("ID_STG_BINARY"));
                Assert.Equal(FileManagerUtil.BinaryCISecCount + 1, Inputs(settings).RowsCount);
                Assert.Equal(new[] { "", "", "", "005" },
                    new[] { Text(Inputs(settings), 11, 1), Text(Inputs(settings), 12, 1), Text(Inputs(settings), 15, 1), Text(Inputs(settings), 1, 1) });

                // Switching back to direct mode does not restore the dropped entries.
                Choose(settings.SystemOperationGrid, 1, 1, Msg("ID_STG_DIRECT"));
                Assert.Equal(FileManagerUtil.DirectCISecCount + 1, Inputs(settings).RowsCount);
                Assert.Equal("", Text(Inputs(settings), 11, 1));
            }
        }

        [Fact]
        public void LeavingDualModeClearsStopTwoAndOtherModesThanUnitaryShowTheirMessage()
        {
            // Output code 0x01 is dual mode, where a stop entry at input 14 shows as STP2.
            using (ProgramDriver program = new ProgramDriver(Project(delegate(SetUpFile setup) { setup.OutputMode = 0x01; },
                delegate(KeyFile keys) { Special(keys, 14, FileManagerUtil.CMStop); })))
            {
                Settings settings = program.Open<Settings>("btnOLSettings");
                Assert.Equal(Msg("ID_STG_STP2"), Text(Inputs(settings), 14, 1));

                // Moving to unitary raises no message but clears the stop entry at input 14.
                Assert.Empty(ProgramDriver.Dialogs(delegate { Choose(settings.SystemOperationGrid, 0, 1, Msg("ID_STG_UNITARY")); }));
                Assert.Equal("", Text(Inputs(settings), 14, 1));

                // Moving to 4UNITARY raises the operation mode change message, which is answered
                // with OK.
                Assert.Equal(new[] { Msg("MSG_STG_OPMODE_CHG") },
                    ProgramDriver.Dialogs(delegate { Choose(settings.SystemOperationGrid, 0, 1, Msg("ID_STG_4UNITARY")); }, ProgramDriver.Answer(DialogResult.OK)));
            }
        }

        [Fact]
        public void TheStartNumberDialogFillsARowThatSaveWritesToTheKeyFile()
        {
            using (ProgramDriver program = new ProgramDriver())
            {
                Settings settings = program.Open<Settings>("btnOLSettings");
                // Double-clicking row 3 opens the start number dialog. The test expects index 0 of
                // the frequency and shuffle lists to mean ENDLESS and ON, and 2 minutes to show as
                // 02min 00sec.
                ProgramDriver.Dialogs(delegate { Inputs(settings).DoubleClickCell(3, 1); }, delegate(Form dialog)
                {
                    ProgramDriver.Get<ComboBox>(dialog, "cmbPlayList").SelectedItem = "007";
                    ProgramDriver.Get<ComboBox>(dialog, "cmbRepFreq").SelectedIndex = 0;
                    ProgramDriver.Get<NumericUpDown>(dialog, "updMin").Value = 2;
                    ProgramDriver.Get<ComboBox>(dialog, "cmbShuffle").SelectedIndex = 0;
                    ProgramDriver.Get<Button>(dialog, "btnOK").PerformClick();
                });
                // Fields the handler leaves alone keep their defaults: destination 1, CONT mode
                // and emergency USUALLY.
                Assert.Equal(new[] { "3", "007", "1", Msg("ID_STG_CONT"), Msg("ID_STG_ENDLESS"), "02min 00sec", Msg("ID_STG_ON"), Msg("ID_STG_USUALLY") },
                    Row(Inputs(settings), 3));

                // The key row is selected first because mnuFKEdit opens the dialog for the current
                // row.
                Keys(settings).ClickCell(2, 1);
                ProgramDriver.Dialogs(delegate { ProgramDriver.Get<MenuItem>(settings, "mnuFKEdit").PerformClick(); }, StartNumber("042"));
                Assert.Equal("042", Text(Keys(settings), 2, 1));

                program.Menu("mnuFileSave");
                string plName = "", number = "", dest = "", freq = "", time = "", shuffle = "", emergency = "", mode = "";
                KeyFile saved = new KeyFile(program.FilePath("keyconf.ini"));
                // Save writes the 2 minutes as 120 seconds and USUALLY as EmergencyOff.
                // ReadKeySettings returns true for a section that exists.
                Assert.True(saved.ReadKeySettings(FileManagerUtil.ControlInputSec + "3", ref plName, ref number, ref dest, ref freq, ref time, ref shuffle, ref emergency, ref mode));
                Assert.Equal(new[] { FileManagerUtil.CM, "007", "1", FileManagerUtil.EndlessCount, "120", FileManagerUtil.ShuffleOn, FileManagerUtil.EmergencyOff, FileManagerUtil.ContMode },
                    new[] { plName, number, dest, freq, time, shuffle, emergency, mode });
                // An input that was never edited is saved as a None entry.
                Assert.True(saved.ReadKeySettings(FileManagerUtil.ControlInputSec + "4", ref plName, ref number, ref dest, ref freq, ref time, ref shuffle, ref emergency, ref mode));
                Assert.Equal(FileManagerUtil.None, plName);

                program.Restart();
                settings = program.Open<Settings>("btnOLSettings");
                Assert.Equal("007", Text(Inputs(settings), 3, 1));
                Assert.Equal("042", Text(Keys(settings), 2, 1));
            }
        }

        [Fact]
        public void SpecialEntriesAreOfferedAtTheirOwnInputsInDirectModeOnly()
        {
            // Dual output mode is set so that input 14 can take a second stop entry.
            using (ProgramDriver program = new ProgramDriver(Project(delegate(SetUpFile setup) { setup.OutputMode = 0x01; }, null)))
            {
                Settings settings = program.Open<Settings>("btnOLSettings");
                ProgramDriver.Dialogs(delegate
                {
                    // Each double-click opens one dialog, and the handlers serve them in order:
                    // DEL, REC, then STP twice.
                    Inputs(settings).DoubleClickCell(11, 0);
                    Inputs(settings).DoubleClickCell(12, 0);
                    Inputs(settings).DoubleClickCell(14, 0);
                    Inputs(settings).DoubleClickCell(15, 0);
                }, StartNumber(Msg("ID_STG_DEL")), StartNumber(Msg("ID_STG_REC")), StartNumber(Msg("ID_STG_STP")), StartNumber(Msg("ID_STG_STP")));
                // The same STP choice shows as STP2 at input 14 and as STP1 at input 15.
                Assert.Equal(new[] { Msg("ID_STG_DEL"), Msg("ID_STG_REC"), Msg("ID_STG_STP2"), Msg("ID_STG_STP1") },
                    new[] { Text(Inputs(settings), 11, 1), Text(Inputs(settings), 12, 1), Text(Inputs(settings), 14, 1), Text(Inputs(settings), 15, 1) });

                Choose(settings.SystemOperationGrid, 1, 1, Msg("ID_STG_BINARY"));
                int offered = 0;
                // In binary mode the test expects the dialog at input 11 to list one item more
                // than the playlist sections. Setting Cancel closes the dialog without a change.
                ProgramDriver.Dialogs(delegate { Inputs(settings).DoubleClickCell(11, 0); }, delegate(Form dialog)
                {
                    offered = ProgramDriver.Get<ComboBox>(dialog, "cmbPlayList").Items.Count;
                    dialog.DialogResult = DialogResult.Cancel;
                });
                Assert.Equal(1 + AppUtil.MaxPlayListSections, offered);
            }
        }

        [Fact]
        public void RowsAreCopiedCutPastedAndDeletedUnderThePasteRules()
        {
            using (ProgramDriver program = new ProgramDriver(Project(null, delegate(KeyFile keys)
            {
                Key(keys, FileManagerUtil.ControlInputSec + "1", "1");
                Key(keys, FileManagerUtil.ControlInputSec + "2", "2");
                Special(keys, 11, FileManagerUtil.Deletion);
            })))
            {
                Settings settings = program.Open<Settings>("btnOLSettings");
                GridVirtual inputs = Inputs(settings);
                // Holding Shift during the second click extends the selection from row 1 to row 2.
                // The override is then reset so that later clicks are plain.
                inputs.ClickCell(1, 1);
                inputs.TestModifierKeys = System.Windows.Forms.Keys.Shift;
                inputs.ClickCell(2, 1);
                inputs.TestModifierKeys = null;
                ProgramDriver.Get<MenuItem>(settings, "mnuCIPCopy").PerformClick();

                inputs.ClickCell(5, 1);
                // Pasting the two copied rows at row 5 fills rows 5 and 6, destination included.
                ProgramDriver.Get<MenuItem>(settings, "mnuCIPPaste").PerformClick();
                Assert.Equal(new[] { "001", "002" }, new[] { Text(inputs, 5, 1), Text(inputs, 6, 1) });
                Assert.Equal("1", Text(inputs, 5, 2));

                // Pasting stops at the first row that already holds an entry.
                inputs.ClickCell(4, 1);
                ProgramDriver.Get<MenuItem>(settings, "mnuCIPPaste").PerformClick();
                // From row 4 the paste writes 001 there and stops at row 5, which already holds
                // 001, so row 6 keeps 002.
                Assert.Equal(new[] { "001", "001", "002" }, new[] { Text(inputs, 4, 1), Text(inputs, 5, 1), Text(inputs, 6, 1) });

                // The main window's Edit menu acts on the grid that has the focus.
                inputs.ClickCell(6, 1);
                program.Menu("mnuEditCut");
                // Cut empties the row and keeps it for the next paste, which then writes 002 at
                // row 7.
                Assert.Equal("", Text(inputs, 6, 1));
                inputs.ClickCell(7, 1);
                program.Menu("mnuEditPaste");
                Assert.Equal("002", Text(inputs, 7, 1));

                inputs.ClickCell(7, 1);
                // Delete clears the whole row, destination included.
                ProgramDriver.Get<MenuItem>(settings, "mnuCIPDel").PerformClick();
                Assert.Equal(new[] { "", "" }, new[] { Text(inputs, 7, 1), Text(inputs, 7, 2) });

                // A deletion entry keeps its name only at input 11; function keys never keep it.
                inputs.ClickCell(11, 1);
                ProgramDriver.Get<MenuItem>(settings, "mnuCIPCopy").PerformClick();
                inputs.ClickCell(8, 1);
                ProgramDriver.Get<MenuItem>(settings, "mnuCIPPaste").PerformClick();
                // The deletion entry copied from input 11 is dropped when pasted at input 8, and
                // it is dropped at function key 1 as well.
                Assert.Equal("", Text(inputs, 8, 1));
                Keys(settings).ClickCell(1, 1);
                ProgramDriver.Get<MenuItem>(settings, "mnuFKPaste").PerformClick();
                Assert.Equal("", Text(Keys(settings), 1, 1));

                // Edits made through the menus mark the screen dirty.
                Assert.True(settings.IsDirty());
            }
        }

        [Fact]
        public void TheStartNumberDialogKeepsItsOwnRules()
        {
            using (ProgramDriver program = new ProgramDriver(Project(delegate(SetUpFile setup) { setup.OutputMode = 0x01; }, null)))
            {
                Settings settings = program.Open<Settings>("btnOLSettings");
                bool disabledForNone = false, enabledForPlaylist = false, oneOutputKept = false, exclusive = false;
                ProgramDriver.Dialogs(delegate { Inputs(settings).DoubleClickCell(1, 0); }, delegate(Form dialog)
                {
                    ComboBox playlist = ProgramDriver.Get<ComboBox>(dialog, "cmbPlayList");
                    CheckBox op1 = ProgramDriver.Get<CheckBox>(dialog, "chkOP1");
                    CheckBox op2 = ProgramDriver.Get<CheckBox>(dialog, "chkOP2");
                    NumericUpDown minutes = ProgramDriver.Get<NumericUpDown>(dialog, "updMin");
                    NumericUpDown seconds = ProgramDriver.Get<NumericUpDown>(dialog, "updSec");

                    // With no playlist chosen, the repetition mode list and the output boxes are
                    // disabled, and choosing 005 enables them.
                    disabledForNone = !ProgramDriver.Get<ComboBox>(dialog, "cmbRepMode").Enabled && !op1.Enabled;
                    playlist.SelectedItem = "005";
                    enabledForPlaylist = ProgramDriver.Get<ComboBox>(dialog, "cmbRepMode").Enabled && op1.Enabled && op2.Enabled;

                    // Unchecking the only checked output is refused, so at least one output stays
                    // checked.
                    op1.Checked = false;
                    oneOutputKept = op1.Checked;
                    // Checking output 2 unchecks output 1, and the row later shows destination 2.
                    op2.Checked = true;
                    exclusive = op2.Checked && !op1.Checked;

                    // The first OK, with 99 minutes 10 seconds, brings up a message that the
                    // second handler answers with OK, and the dialog stays open. The second OK,
                    // with 98 minutes 50 seconds, is accepted.
                    minutes.Value = 99;
                    seconds.Value = 10;
                    ProgramDriver.Get<Button>(dialog, "btnOK").PerformClick();
                    minutes.Value = 98;
                    seconds.Value = 50;
                    ProgramDriver.Get<Button>(dialog, "btnOK").PerformClick();
                }, ProgramDriver.Answer(DialogResult.OK));
                Assert.True(disabledForNone);
                Assert.True(enabledForPlaylist);
                Assert.True(oneOutputKept);
                Assert.True(exclusive);
                Assert.Equal(new[] { "005", "2", "98min 50sec" }, new[] { Text(Inputs(settings), 1, 1), Text(Inputs(settings), 1, 2), Text(Inputs(settings), 1, 5) });
            }
        }
    }
}
