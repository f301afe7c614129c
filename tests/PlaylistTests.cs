/*
 * Drives the Playlist screen and its edit dialog through ProgramDriver, which starts the program
 * on a scratch project folder. Each test seeds playlist.pl with Playlists before the program
 * starts. It opens the screen from its button and edits cells by double-clicking them and pressing
 * Enter. Modal questions are answered in order by ProgramDriver.Dialogs. The results are checked
 * on the grid and in the file saved through the main window's File menu, which is read back with
 * INIFile.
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
    /// The Playlist screen and its edit dialog, opened from the main window on a project folder.
    /// </summary>
    public class PlaylistTests
    {
        /// <summary>
        /// Writes playlists into a new project's playlist file: "slot|name|volume|tune,volume,blank;...".
        /// </summary>
        private static Action<string> Playlists(params string[] playlists)
        {
            // ProgramDriver calls this delegate before it starts the program, so the screen finds
            // these playlists when it first opens.
            return delegate(string folder)
            {
                PlFile file = new PlFile(Path.Combine(folder, "playlist.pl"));
                foreach (string playlist in playlists)
                {
                    // "002|Morning|5|7,10,905" splits into slot "002", name "Morning", volume "5"
                    // and one tune with file 7, volume 10 and blank 905.
                    string[] parts = playlist.Split('|');
                    file.PlayList.AddValue(parts[0], AppUtil.PlNameKey, parts[1]);
                    file.PlayList.AddValue(parts[0], AppUtil.PlVolumeKey, parts[2]);
                    // A spec with three fields, such as "999|Last|0", writes only a name and a
                    // volume.
                    string[] tunes = parts.Length > 3 ? parts[3].Split(';') : new string[0];
                    for (int i = 0; i < tunes.Length; i++)
                    {
                        string[] tune = tunes[i].Split(',');
                        // Tune keys are numbered from 1, so the first tune in the spec becomes
                        // tune 1.
                        file.PlayList.AddValue(parts[0], String.Format(AppUtil.PlTuneKeyFmt, i + 1), tune[0]);
                        file.PlayList.AddValue(parts[0], String.Format(AppUtil.PlTuneVolKeyFmt, i + 1), tune[1]);
                        file.PlayList.AddValue(parts[0], String.Format(AppUtil.PlTuneBlankKeyFmt, i + 1), tune[2]);
                    }
                }
                file.Save();
            };
        }

        private static string Name(PlayListCreation screen, int slot)
        {
            // Slot n is on row n: the grid has MaxPlayListSections + 1 rows and slot 001 is on row
            // 1.
            return Row(screen.grdPlayList, slot)[(int)PLFields.Name];
        }

        private static INIFile Saved(ProgramDriver program)
        {
            return new INIFile(program.FilePath("playlist.pl"));
        }

        private static void EditCell(GridVirtual grid, int row, PLFields column, string text)
        {
            // The double-click opens the cell's editor, and Enter commits the text written into
            // it.
            grid.DoubleClickCell(row, (int)column);
            grid.EditorControl.Text = text;
            grid.SendKey(Keys.Enter);
        }

        private static void Click(Form dialog, string button)
        {
            // The button is a private field of the dialog, so it is reached by reflection.
            ProgramDriver.Get<Button>(dialog, button).PerformClick();
        }

        [Fact]
        public void OpeningShowsEverySlotWithThePlaylistsOfTheFile()
        {
            using (ProgramDriver program = new ProgramDriver(Playlists("002|Morning|5|7,10,905", "999|Last|0")))
            {
                PlayListCreation screen = program.Open<PlayListCreation>("btnOLPlaylists");
                // Every slot gets a row, including the empty ones.
                Assert.Equal(AppUtil.MaxPlayListSections + 1, screen.grdPlayList.RowsCount);
                // An empty slot shows blank name and volume but still shows the edit link.
                Assert.Equal(new[] { "001", "", "", Msg("ID_PL_EDIT_LINK") }, Row(screen.grdPlayList, 1));
                Assert.Equal(new[] { "002", "Morning", "5", Msg("ID_PL_EDIT_LINK") }, Row(screen.grdPlayList, 2));
                Assert.Equal(new[] { "999", "Last", "0", Msg("ID_PL_EDIT_LINK") }, Row(screen.grdPlayList, 999));
            }
        }

        [Fact]
        public void InlineNamesAreCheckedAndSaveFillsTheDefaults()
        {
            using (ProgramDriver program = new ProgramDriver(Playlists("001|Morning|5")))
            {
                PlayListCreation screen = program.Open<PlayListCreation>("btnOLPlaylists");
                GridVirtual grid = screen.grdPlayList;
                // The two rejections are checked by their message texts in order: first the
                // non-ASCII "Café", then a name one character too long.
                Assert.Equal(new[] { Msg("ID_ONLY_ENG_HWK"), String.Format(Msg("ERR_PL_NAME_TOO_LONG"), AppUtil.PlayListNameLen) },
                    ProgramDriver.Dialogs(delegate
                    {
                        EditCell(grid, 1, PLFields.Name, "Caf\u00E9");
                        EditCell(grid, 1, PLFields.Name, new string('x', AppUtil.PlayListNameLen + 1));
                    }, ProgramDriver.Answer(DialogResult.OK), ProgramDriver.Answer(DialogResult.OK)));
                // A rejected edit leaves both the old name and the clean state as they were.
                Assert.Equal("Morning", Name(screen, 1));
                Assert.False(screen.IsDirty());

                // A name of exactly PlayListNameLen characters is accepted.
                EditCell(grid, 1, PLFields.Name, new string('x', AppUtil.PlayListNameLen));
                // The Volume editor is a ComboBox, so the value is picked as an item rather than
                // typed.
                grid.DoubleClickCell(3, (int)PLFields.Volume);
                ((ComboBox)grid.EditorControl).SelectedItem = "3";
                grid.SendKey(Keys.Enter);
                EditCell(grid, 4, PLFields.Name, "Late");
                Assert.True(screen.IsDirty());

                program.Menu("mnuFileSave");
                INIFile saved = Saved(program);
                Assert.Equal(new[] { "001", "003", "004" }, saved.GetCategories());
                // Slot 003 got only a volume and is saved with the name "P003". Slot 004 got only
                // a name and is saved with volume "9".
                Assert.Equal(new[] { new string('x', AppUtil.PlayListNameLen), "P003", "3", "Late", "9" }, new[] { saved.GetValue("001", AppUtil.PlNameKey),
                    saved.GetValue("003", AppUtil.PlNameKey), saved.GetValue("003", AppUtil.PlVolumeKey), saved.GetValue("004", AppUtil.PlNameKey), saved.GetValue("004", AppUtil.PlVolumeKey) });

                // After the restart the screen is built again from the saved file, so row 4 proves
                // that the defaults were written.
                program.Restart();
                screen = program.Open<PlayListCreation>("btnOLPlaylists");
                Assert.Equal(new[] { "004", "Late", "9", Msg("ID_PL_EDIT_LINK") }, Row(screen.grdPlayList, 4));
            }
        }

        [Fact]
        public void TheEditDialogChangesTheTunesOnOkOnly()
        {
            using (ProgramDriver program = new ProgramDriver(Playlists("001|Morning|5|7,8,905;9,10,0")))
            {
                PlayListCreation screen = program.Open<PlayListCreation>("btnOLPlaylists");
                // A click on the edit link opens the dialog. The delegate adds a third tune, sets
                // its file and blank, removes tune 1 and confirms with OK.
                ProgramDriver.Dialogs(delegate { screen.grdPlayList.ClickCell(1, (int)PLFields.EditLnk); }, delegate(Form dialog)
                {
                    GridVirtual tunes = ProgramDriver.Get<GridVirtual>(dialog, "grdTunes");
                    Click(dialog, "btnAdd");
                    tunes.DoubleClickCell(3, (int)PLEditFields.FileNo);
                    ((NumericUpDown)tunes.EditorControl).Value = 42;
                    tunes.SendKey(Keys.Enter);
                    tunes.DoubleClickCell(3, (int)PLEditFields.Blank);
                    tunes.EditorControl.Text = "0:1:500";
                    tunes.SendKey(Keys.Enter);
                    tunes.ClickCell(1, (int)PLEditFields.Id);
                    Click(dialog, "btnRemove");
                    Click(dialog, "btnOK");
                });

                // A double-click on the Id cell opens the same dialog. Tune 9 has moved up to row
                // 1, and its blank 0 is shown as "00:00:000". The removal made here is discarded
                // by Cancel.
                ProgramDriver.Dialogs(delegate { screen.grdPlayList.DoubleClickCell(1, (int)PLFields.Id); }, delegate(Form dialog)
                {
                    Assert.Equal(new[] { "1", "9", "10", "00:00:000" }, Row(ProgramDriver.Get<GridVirtual>(dialog, "grdTunes"), 1));
                    Click(dialog, "btnRemove");
                    Click(dialog, "btnCancel");
                });

                screen.grdPlayList.ClickCell(1, (int)PLFields.Name);
                ProgramDriver.Dialogs(delegate { program.Menu("mnuEditModify"); }, delegate(Form dialog)
                {
                    Assert.Equal(new[] { "2", "42", "5", "00:01:500" }, Row(ProgramDriver.Get<GridVirtual>(dialog, "grdTunes"), 2));
                    ProgramDriver.Get<TextBox>(dialog, "txtName").Text = "Noon";
                    Click(dialog, "btnOK");
                });

                program.Menu("mnuFileSave");
                INIFile saved = Saved(program);
                // The blank entered as "0:1:500" is expected in the file as "15". Tune3 is null
                // because only two tunes remain.
                Assert.Equal(new[] { "Noon", "9", "10", "0", "42", "5", "15", null }, new[] { saved.GetValue("001", AppUtil.PlNameKey),
                    saved.GetValue("001", "Tune1"), saved.GetValue("001", "TuneVolume1"), saved.GetValue("001", "TuneBlank1"),
                    saved.GetValue("001", "Tune2"), saved.GetValue("001", "TuneVolume2"), saved.GetValue("001", "TuneBlank2"), saved.GetValue("001", "Tune3") });
            }
        }

        [Fact]
        public void SlotsAreCopiedCutPastedAndDeletedWithTheirQuestions()
        {
            using (ProgramDriver program = new ProgramDriver(Playlists("001|A|1", "002|B|2", "004|D|4")))
            {
                PlayListCreation screen = program.Open<PlayListCreation>("btnOLPlaylists");
                GridVirtual grid = screen.grdPlayList;
                grid.ClickCell(1, (int)PLFields.Name);
                ProgramDriver.Get<MenuItem>(screen, "mnuCopy").PerformClick();

                // Pasting on a slot in use asks first: No and Cancel keep it, Yes and Yes to all replace it.
                grid.ClickCell(2, (int)PLFields.Name);
                ProgramDriver.Dialogs(delegate
                {
                    ProgramDriver.Get<MenuItem>(screen, "mnuPaste").PerformClick();
                    ProgramDriver.Get<MenuItem>(screen, "mnuPaste").PerformClick();
                }, ProgramDriver.Answer(DialogResult.No), ProgramDriver.Answer(DialogResult.Cancel));
                Assert.Equal("B", Name(screen, 2));
                ProgramDriver.Dialogs(delegate { ProgramDriver.Get<MenuItem>(screen, "mnuPaste").PerformClick(); }, ProgramDriver.Answer(DialogResult.Yes));
                Assert.Equal("A", Name(screen, 2));
                grid.ClickCell(4, (int)PLFields.Name);
                // The main menu's paste asks with the slot number in its message, and an OK answer
                // also replaces the slot.
                Assert.Equal(new[] { String.Format(Msg("MSG_PL_PASTE_REPLACE"), 4) },
                    ProgramDriver.Dialogs(delegate { program.Menu("mnuEditPaste"); }, ProgramDriver.Answer(DialogResult.OK)));
                Assert.Equal("A", Name(screen, 4));

                // The main window's Edit menu cuts into the clipboard; an empty slot takes it without a question.
                grid.ClickCell(2, (int)PLFields.Name);
                program.Menu("mnuEditCut");
                grid.ClickCell(3, (int)PLFields.Name);
                // The empty list shows that no dialog opened for the empty slot.
                Assert.Empty(ProgramDriver.Dialogs(delegate { program.Menu("mnuEditPaste"); }));
                Assert.Equal(new[] { "", "A", "A" }, new[] { Name(screen, 2), Name(screen, 3), Name(screen, 4) });

                grid.ClickCell(1, (int)PLFields.Name);
                // Delete asks every time. The check inside the action runs after the No answer,
                // while the second question is still to come.
                Assert.Equal(new[] { Msg("MSG_PL_DELETE_CONFIRM"), Msg("MSG_PL_DELETE_CONFIRM") }, ProgramDriver.Dialogs(delegate
                {
                    ProgramDriver.Get<MenuItem>(screen, "mnuDelete").PerformClick();
                    Assert.Equal("A", Name(screen, 1));
                    ProgramDriver.Get<MenuItem>(screen, "mnuDelete").PerformClick();
                }, ProgramDriver.Answer(DialogResult.No), ProgramDriver.Answer(DialogResult.Yes)));
                Assert.Equal("", Name(screen, 1));

                program.Menu("mnuFileSave");
                // Only slots that still hold a playlist are saved, so 001 and 002 are missing from
                // the file.
                Assert.Equal(new[] { "003", "004" }, Saved(program).GetCategories());
            }
        }
    }
}
