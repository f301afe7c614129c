/*
 * Tests start-up, the main window's screens and one text rule by driving the running program
 * through ProgramDriver. ProgramDriver builds a project folder, can let a callback write files
 * into it first, and is disposed at the end of each test. Screens are opened from the OL bar or
 * from the menus. Modal message boxes are answered in order by the handlers passed to
 * ProgramDriver.Dialogs.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using FileManager;
using SourceGrid2;
using Xunit;

namespace TORNEVAN.Tests
{
    /// <summary>
    /// The start, the main window's screens and the program's own rules.
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void TheStartOpensTheFolderAndCreatesOnlyItsMissingFiles()
        {
            // The callback writes setup.dat before start-up, so the test expects that file to be
            // read as written. It also expects keyconf.ini and playlist.pl, which the callback
            // does not write, to be created.
            using (ProgramDriver program = new ProgramDriver(delegate(string folder)
            {
                SetUpFile setup = new SetUpFile(Path.Combine(folder, "setup.dat"));
                setup.OutputMode = 0x01;
                setup.Save();
            }))
            {
                Assert.Equal(program.Folder, AppUtil.GetActiveProject().Folder);
                Assert.True(File.Exists(program.FilePath("keyconf.ini")));
                Assert.True(File.Exists(program.FilePath("playlist.pl")));
                Assert.Equal(0x01, AppUtil.GetActiveProject().GetSetupFile().OutputMode);
            }
        }

        [Fact]
        public void TheSplashScreenClosesWhenAskedAsSoonAsItIsShown()
        {
            // Close is requested straight after the show call, before the splash form may exist.
            SplashScreen.ShowSplashScreen();
            SplashScreen.CloseForm();
            Thread.Sleep(500);
            // A splash form made after the close request would still be here.
            Assert.Null(SplashScreen.SplashForm);
        }

        [Fact]
        public void ScreensOpenFromTheOLBarAndTheToolsMenuOnlyOnce()
        {
            using (ProgramDriver program = new ProgramDriver())
            {
                Settings settings = program.Open<Settings>("btnOLSettings");
                program.Menu("mnuToolsSettings");
                Assert.Equal(AppUtil.GetMessage("ID_STG_UNITARY"), settings.SystemOperationGrid[0, 1].DisplayText);

                program.Menu("mnuToolsPlaylists");
                PlayListCreation playlists = (PlayListCreation)program.MainWindow.ActiveMdiChild;
                // Opening an already open screen again activates it rather than adding a child,
                // which is why only two children remain.
                program.Open<PlayListCreation>("btnOLPlaylists");
                // The grid has one header row plus one row per playlist section, and row 1 is
                // numbered with three digits as 001.
                Assert.Equal(AppUtil.MaxPlayListSections + 1, playlists.grdPlayList.RowsCount);
                Assert.Equal("001", playlists.grdPlayList.GetCell(1, 0).GetDisplayText(new Position(1, 0)));

                Assert.Equal(2, program.MainWindow.MdiChildren.Length);
                Assert.Same(playlists, program.MainWindow.ActiveMdiChild);
            }
        }

        [Fact]
        public void AScreenWithChangesAsksWhetherToSaveThemOnClosing()
        {
            using (ProgramDriver program = new ProgramDriver())
            {
                PlayListCreation playlists = program.Open<PlayListCreation>("btnOLPlaylists");
                playlists.grdPlayList.DoubleClickCell(1, (int)PLFields.Name);
                playlists.grdPlayList.EditorControl.Text = "Morning";
                playlists.grdPlayList.SendKey(Keys.Enter);

                // Cancel on the save question keeps the screen open, and the same answer also
                // stops the main window from closing.
                ProgramDriver.Dialogs(delegate { program.Menu("mnuFileClose"); }, ProgramDriver.Answer(DialogResult.Cancel));
                Assert.False(playlists.IsDisposed);
                ProgramDriver.Dialogs(delegate { program.MainWindow.Close(); }, ProgramDriver.Answer(DialogResult.Cancel));
                Assert.True(program.MainWindow.Visible);

                // A save that fails leaves the screen open with its changes.
                File.Delete(program.FilePath("playlist.pl"));
                // A directory at the playlist file's path makes the write fail: Yes asks for the
                // save and OK dismisses the resulting message.
                Directory.CreateDirectory(program.FilePath("playlist.pl"));
                ProgramDriver.Dialogs(delegate { program.Menu("mnuFileClose"); }, ProgramDriver.Answer(DialogResult.Yes), ProgramDriver.Answer(DialogResult.OK));
                Assert.False(playlists.IsDisposed);
                Directory.Delete(program.FilePath("playlist.pl"));

                ProgramDriver.Dialogs(delegate { program.Menu("mnuFileClose"); }, ProgramDriver.Answer(DialogResult.Yes));
                Assert.Empty(program.MainWindow.MdiChildren);
                Assert.Contains("Name=Morning", File.ReadAllText(program.FilePath("playlist.pl")));
                // After the save and close, the title has no trailing asterisk and Cut is disabled
                // because no screen is open.
                Assert.False(program.MainWindow.Text.EndsWith("*"));
                Assert.False(ProgramDriver.Get<MenuItem>(program.MainWindow, "mnuEditCut").Enabled);
            }
        }

        [Fact]
        public void PlaylistNamesTakePrintableAsciiAndHalfWidthKatakanaOnly()
        {
            // Space, tilde, colon and digits count as printable ASCII, and half-width katakana and
            // the empty string pass. Full-width katakana, an accented Latin letter and a tab fail.
            Assert.True(AppUtil.ASCIIHWKatakana("Morning ~ 7:30!"));
            Assert.True(AppUtil.ASCIIHWKatakana("\uFF71\uFF72\uFF9F"));
            Assert.True(AppUtil.ASCIIHWKatakana(""));
            Assert.False(AppUtil.ASCIIHWKatakana("\u30A2"));
            Assert.False(AppUtil.ASCIIHWKatakana("caf\u00E9"));
            Assert.False(AppUtil.ASCIIHWKatakana("tab\there"));
        }
    }
}
