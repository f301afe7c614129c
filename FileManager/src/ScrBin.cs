using System;
using System.Runtime.InteropServices;

namespace FileManager
{
    /// <summary>
    /// Easiest to just use the shared library wrapped function to convert between
    /// the scenario schema ASCII.XML format to the binary format.
    /// </summary>
    public class ScrBin
    {
        #region PInvoke DLL Imports
        /// <summary>
        /// Converts Scenario File.  Need to convert the plist including voice message and key file
        /// since the plist include pointers for the voice set and key files.
        /// </summary>       
        [DllImport(@"scrbin.dll", EntryPoint = "Exp_scr2bin_plist_convert", CharSet = CharSet.Ansi)]
        public static extern short scr2bin_plist_convert(String input_sch_fileName, String output_bin_fileName);

        /// <summary>
        /// Converts key file
        /// </summary>
        [DllImport(@"scrbin.dll", EntryPoint = "Exp_scr2bin_keyconf_convert", CharSet = CharSet.Ansi)]
        public static extern short scr2bin_keyconf_convert(String input_sch_fileName, String output_bin_fileName);

        /// <summary>
        /// Converts key binary file to ASCII.XML format
        /// </summary>
        [DllImport(@"scrbin.dll", EntryPoint = "Exp_bin2scr_keyconf_convert", CharSet = CharSet.Ansi)]
        public static extern short bin2scr_keyconf_convert(String input_bin_fileName, String output_sch_fileName);

        /// <summary>
        /// Converts plist binary file to ASCII.XML format
        /// </summary>
        [DllImport(@"scrbin.dll", EntryPoint = "Exp_bin2scr_plist_convert", CharSet = CharSet.Ansi)]
        public static extern short bin2scr_plist_convert(String input_bin_fileName, String output_sch_fileName);
        #endregion
    }
}
