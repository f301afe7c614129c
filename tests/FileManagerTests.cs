/*
 * Writes each FileManager project file into a temporary folder and reads it back, both through the
 * library and as raw bytes or INI categories. xUnit creates a new instance for every test, so the
 * constructor gives each test an empty folder and Dispose deletes it afterwards. Tests therefore
 * share no files. The setup file tests compare exact byte offsets, so they must change whenever
 * the 112-byte layout changes.
 */
using System;
using System.IO;
using FileManager;
using Xunit;

namespace TORNEVAN.Tests
{
    /// <summary>
    /// The project files of the FileManager library, saved and read back from a scratch folder.
    /// </summary>
    public class FileManagerTests : IDisposable
    {
        private readonly string _folder;

        public FileManagerTests()
        {
            // The "N" format gives 32 hex digits with no hyphens, so tests that run side by side
            // never share a folder.
            _folder = Path.Combine(Path.GetTempPath(), "fm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The delete is recursive, so files the test left behind are removed with the folder.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void SetUpFileValuesComeBackInThe112ByteLayout()
        {
            string path = Path.Combine(_folder, "setup.dat");
            SetUpFile setup = new SetUpFile();
            // Create binds the object to a path; without it Save has nowhere to write and returns
            // false, as the next test shows.
            Assert.True(setup.Create(path));
            setup.OutputMode = 0x02;
            setup.ControlInputMode = 0x01;
            setup.SyncOutputTime = 150;
            setup.MixingLevel = 7;
            Assert.True(setup.Save());

            // The raw bytes are read apart from SetUpFile, so a reader and writer that agree on a
            // wrong layout still fail here.
            byte[] bytes = File.ReadAllBytes(path);
            Assert.Equal(112, bytes.Length);
            Assert.Equal(0x01, bytes[100]);     // control input mode follows 6 setup bytes and 94 unused ones
            Assert.Equal(0x02, bytes[101]);
            // 150 fits in the low byte, so the high byte at 105 must be 0.
            Assert.Equal(150, bytes[104]);      // sync time, little-endian
            Assert.Equal(0, bytes[105]);

            SetUpFile reopened = new SetUpFile();
            Assert.True(reopened.Open(path));
            Assert.Equal(0x02, reopened.OutputMode);
            Assert.Equal(0x01, reopened.ControlInputMode);
            Assert.Equal(150, reopened.SyncOutputTime);
            Assert.Equal(7, reopened.MixingLevel);
            // Only MixingLevel was set, yet ExternalInputLevel is expected to read back as 7 as
            // well.
            Assert.Equal(0x07, reopened.ExternalInputLevel);
        }

        [Fact]
        public void SetUpFileRefusesAnEmptyNameAndAShortFile()
        {
            SetUpFile setup = new SetUpFile();
            // An empty name makes Create and Open return false instead of throwing, and Save on an
            // unbound object fails the same way.
            Assert.False(setup.Create(""));
            Assert.False(setup.Open(""));
            Assert.False(setup.Save());

            string path = Path.Combine(_folder, "short.dat");
            File.WriteAllBytes(path, new byte[50]);
            // A 50-byte file ends before the 112-byte layout does, so Open throws a FileException
            // with the SETUP_OPEN_ERR message that wraps the EndOfStreamException.
            FileException ex = Assert.Throws<FileException>(() => setup.Open(path));
            Assert.Equal(FileManagerUtil.GetMessage("SETUP_OPEN_ERR"), ex.Message);
            Assert.IsType<EndOfStreamException>(ex.InnerException);
        }

        [Fact]
        public void PlFileKeepsWhatIsSavedAndForgetsWhatIsNot()
        {
            string path = Path.Combine(_folder, "playlist.pl");
            PlFile file = new PlFile(path);
            file.PlayList.AddCategory("P001");
            // An '=' and a trailing space in the value must survive the round trip unchanged.
            file.PlayList.AddValue("P001", "Name", "Morning=1 ");
            // AddValue on a category that was never added creates it, which is why P002 is listed
            // after reopening.
            file.PlayList.AddValue("P002", "Volume", "5");
            file.Save();

            PlFile reopened = new PlFile(path);
            Assert.Equal(new[] { "P001", "P002" }, reopened.PlayList.GetCategories());
            Assert.Equal("Morning=1 ", reopened.PlayList.GetValue("P001", "Name"));
            Assert.Null(reopened.PlayList.GetValue("P001", "Volume"));
            Assert.Null(reopened.PlayList.GetValue("P003", "Name"));

            // Refresh reloads from disk, so the unsaved deletion is lost and P001 comes back.
            reopened.PlayList.DeleteCategory("P001");
            reopened.Refresh();
            Assert.True(reopened.PlayList.ContainsCategory("P001"));

            reopened.PlayList.DeleteAllCategories();
            reopened.Save();
            Assert.Empty(new INIFile(path).GetCategories());
        }

        [Fact]
        public void KeyFileReadsBackTheEightValuesOfASection()
        {
            string path = Path.Combine(_folder, "keyconf.ini");
            KeyFile keys = new KeyFile(path);
            keys.SetKeySettings(FileManagerUtil.ControlInputSec + "3", FileManagerUtil.CM, "7", "1,3", "5", "150",
                FileManagerUtil.ShuffleOn, FileManagerUtil.EmergencyOff, FileManagerUtil.ContMode);
            keys.Save();

            string plName = "", ctrlIPName = "", destName = "", repFreq = "", time = "", shuffle = "", emergency = "", repMode = "";
            KeyFile reopened = new KeyFile(path);
            Assert.True(reopened.ReadKeySettings(FileManagerUtil.ControlInputSec + "3", ref plName, ref ctrlIPName,
                ref destName, ref repFreq, ref time, ref shuffle, ref emergency, ref repMode));
            Assert.Equal(new[] { FileManagerUtil.CM, "7", "1,3", "5", "150", FileManagerUtil.ShuffleOn, FileManagerUtil.EmergencyOff, FileManagerUtil.ContMode },
                new[] { plName, ctrlIPName, destName, repFreq, time, shuffle, emergency, repMode });

            // Reading a missing section returns false and leaves every ref argument as it was, so
            // plName still holds the value from the last successful read.
            Assert.False(reopened.ReadKeySettings(FileManagerUtil.FunctionKeySec + "1", ref plName, ref ctrlIPName,
                ref destName, ref repFreq, ref time, ref shuffle, ref emergency, ref repMode));
            Assert.Equal(FileManagerUtil.CM, plName);
        }

        [Fact]
        public void ScrBinConvertsIntoTheOutputFileAndFailsOnAMissingInput()
        {
            string input = Path.Combine(_folder, "plist.xml");
            string output = Path.Combine(_folder, "plist.bin");
            File.WriteAllText(input, "<plist/>");

            // A return of 0 means success, and for this input the output file has the same text.
            Assert.Equal(0, ScrBin.scr2bin_plist_convert(input, output));
            Assert.Equal("<plist/>", File.ReadAllText(output));
            Assert.NotEqual(0, ScrBin.bin2scr_keyconf_convert(Path.Combine(_folder, "missing.bin"), output));
        }
    }
}
