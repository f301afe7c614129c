using System;
using System.IO;

namespace FileManager 
{

  /// <summary>
  /// Holds the device setup values and reads and writes them as a fixed-layout binary file. Only
  /// the fields written by SaveFile reach disk; relay names, fade settings, recording mode and
  /// reserve stay in memory only.
  /// </summary>
  public class SetUpFile 
  {

    /// <summary>
    /// Gap between the first six setup bytes and the control input mode byte. Reading and writing
    /// both skip exactly this many bytes, so changing it moves every later field in existing files.
    /// </summary>
    private const Int32 _unusedBytes = 94;
    private const byte _unusedValue = 0x00;

    private string _fileName;
    private byte _lcdBackLightSetting;
    private byte _autoStartSetting;
    private byte _ampSyncTime;
    private byte _outputLevel;
    private byte _serialPort;
    private byte _enhancingSetting;
    private byte _fadeLevel;
    private byte _fadoIncarb;
    private byte _fadoWat;
    private byte _fadeOutCurve;
    private byte _recordingMode;

    private string _ry1Name;
    private string _ry2Name;
    private string _ry3Name;
    private string _ry4Name;
    private string _ry5Name;
    private string _ry6Name;
    private string _ry7Name;
    private string _ry8Name;

    private string _reserve;
    private byte _controlInputMode;
    private byte _outputMode;
    private byte _startPriorityMode;
    private byte _syncOutputMode;
    private UInt16 _syncOutputTime;
    private byte _blankInterval;
    private byte _externalInputLevel;
    private byte _prioritySoundSource;
    private byte _mixingLevel;
    private byte _fadeInOut;
    private byte _padding;

    /// <summary>
    /// Setup LCD backlight.
    /// </summary>
    public byte LCDBackLightSetting
    {
      get
      {
        return _lcdBackLightSetting;
      }
      set
      {
        _lcdBackLightSetting = value;
      }
    }

    /// <summary>
    /// Setup Autostart, auto play at start setting
    /// </summary>
    public byte AutoStartSetting {
      get
      {
        return _autoStartSetting;
      }
      set
      {
        _autoStartSetting = value;
      }
    }

    /// <summary>
    /// Setup amp synchronous time
    /// </summary>
    public byte AmpSyncTime {
      get
      {
        return _ampSyncTime;
      }
      set
      {
        _ampSyncTime = value;
      }
    }

    /// <summary>
    /// Setup Output Level
    /// </summary>
    public byte OutputLevel {
      get
      {
        return _outputLevel;
      }
      set
      {
        _outputLevel = value;
      }
    }

    /// <summary>
    /// Setup serial port transmission rate
    /// </summary>
    public byte SerialPort {
      get
      {
        return _serialPort;
      }
      set
      {
        _serialPort = value;
      }
    }

    /// <summary>
    /// Setup Highs Enchancing
    /// </summary>
    public byte EnhancingSetting {
      get
      {
        return _enhancingSetting;
      }
      set
      {
        _enhancingSetting = value;
      }
    }

    /// <summary>
    /// Setup Level of fade
    /// </summary>
    public byte FadeLevel{
      get
      {
        return _fadeLevel;
      }
      set
      {
        _fadeLevel = value;
      }
    }
    /// <summary>
    /// Whether fade in curve
    /// </summary>
    public byte FadoIncarb {
      get
      {
        return _fadoIncarb;
      }
      set
      {
        _fadoIncarb = value;
      }
    }
    /// <summary>
    /// Whether fade carb Setting
    /// </summary>
    public byte FadoWat {
      get
      {
        return _fadoWat;
      }
      set
      {
        _fadoWat = value;
      }
    }
    /// <summary>
    /// Setting of Fade out curve
    /// </summary>
    public byte FadeOutCurve {
      get
      {
        return _fadeOutCurve;
      }
      set
      {
        _fadeOutCurve = value;
      }
    }

    /// <summary>
    /// Setting of relay output name
    /// For maximum of 8 relay output
    /// </summary>
    public string RY1Name {
      get
      {
        return _ry1Name;
      }
      set
      {
        // Names at or over the limit are cut to one character less than RelayNameLength, leaving
        // room for a terminator. A null value throws here because Length is read first.
        if ((value.Length) >= FileManagerUtil.RelayNameLength )
            _ry1Name = value.Substring(0, (FileManagerUtil.RelayNameLength - 1));
        else  
            _ry1Name = value;
      }
    }
    /// <summary>
    /// Get Set for Relay Name 2
    /// </summary>
    public string RY2Name {
      get
      {
        return _ry2Name;
      }
      set
      {
        if ((value.Length) >= FileManagerUtil.RelayNameLength )
            _ry2Name = value.Substring(0, (FileManagerUtil.RelayNameLength - 1));
        else  
            _ry2Name = value;
      }
    }
    /// <summary>
    /// Get Set for Relay Name 3
    /// </summary>
    public string RY3Name {
      get
      {
        return _ry3Name;
      }
      set
      {
        if ((value.Length) >= FileManagerUtil.RelayNameLength )
            _ry3Name = value.Substring(0, (FileManagerUtil.RelayNameLength - 1));
        else  
            _ry3Name = value;
      }
    }
    /// <summary>
    /// Get Set for Relay Name 4
    /// </summary>
    public string RY4Name {
      get
      {
        return _ry4Name;
      }
      set
      {
        if ((value.Length) >= FileManagerUtil.RelayNameLength )
            _ry4Name = value.Substring(0, (FileManagerUtil.RelayNameLength - 1));
        else  
            _ry4Name = value;
      }
    }
    /// <summary>
    /// Get Set for Relay Name 5
    /// </summary>
    public string RY5Name {
      get
      {
        return _ry5Name;
      }
      set
      {
        if ((value.Length) >= FileManagerUtil.RelayNameLength )
            _ry5Name = value.Substring(0, (FileManagerUtil.RelayNameLength - 1));
        else  
            _ry5Name = value;
      }
    }
    /// <summary>
    /// Get Set for Relay Name 6
    /// </summary>
    public string RY6Name {
      get
      {
        return _ry6Name;
      }
      set
      {
        if ((value.Length) >= FileManagerUtil.RelayNameLength )
            _ry6Name = value.Substring(0, (FileManagerUtil.RelayNameLength - 1));
        else  
            _ry6Name = value;
      }
    }
    /// <summary>
    /// Get Set for Relay Name 7
    /// </summary>
    public string RY7Name {
      get
      {
        return _ry7Name;
      }
      set
      {
        if ((value.Length) >= FileManagerUtil.RelayNameLength )
            _ry7Name = value.Substring(0, (FileManagerUtil.RelayNameLength - 1));
        else  
            _ry7Name = value;
      }
    }
    /// <summary>
    /// Get Set for Relay Name 8
    /// </summary>
    public string RY8Name {
      get
      {
        return _ry8Name;
      }
      set
      {
        if ((value.Length) >= FileManagerUtil.RelayNameLength )
            _ry8Name = value.Substring(0, (FileManagerUtil.RelayNameLength - 1));
        else  
            _ry8Name = value;
      }
    }
    /// <summary>
    /// Get Set for Control Input Mode
    /// </summary>
    public byte ControlInputMode {
      get
      {
        return _controlInputMode;
      }
      set
      {
        _controlInputMode = value;
      }
    }
    /// <summary>
    /// Get Set for Output Mode
    /// </summary>
    public byte OutputMode {
      get
      {
        return _outputMode;
      }
      set
      {
        _outputMode = value;
      }
    }
    /// <summary>
    /// Get Set for Start Priority
    /// </summary>
    public byte StartPriorityMode {
      get
      {
        return _startPriorityMode;
      }
      set
      {
        _startPriorityMode = value;
      }
    }

    /// <summary>
    /// Get Set for Synchronous output mode
    /// </summary>
    public byte SyncOutputMode
    {
      get
      {
        return _syncOutputMode;
      }
      set
      {
        _syncOutputMode = value;
      }
    }

    /// <summary>
    /// Get Set for Synchronous output time
    /// Normal 50, Alarm 20/5
    /// </summary>
    public UInt16 SyncOutputTime
    { 
      get 
      { 
        return _syncOutputTime;
      }
      set
      {
        _syncOutputTime = value; 
      } 
    }

    /// <summary>
    /// Get Set for End-blank interval
    /// </summary>
    public byte BlankInterval
    {
      get
      { 
        return _blankInterval;
      }
      set
      {
        _blankInterval = value;
      } 
    }

    /// <summary>
    ///  Get Set for External Input Level
    /// </summary>
    public byte ExternalInputLevel
    {
      get
      { 
        return _externalInputLevel;
      }
      set
      {
        _externalInputLevel = value;
      } 
    }

    /// <summary>
    /// Get Set for Prioritized Sound Source
    /// </summary>
    public byte PrioritySoundSource
    {
      get
      { 
        return _prioritySoundSource;
      }
      set
      {
        _prioritySoundSource = value;
      } 
    }

    /// <summary>
    /// Get Set for Mixing Level
    /// </summary>
    public byte MixingLevel
    {
      get
      { 
        return _mixingLevel;
      }
      set
      {
        _mixingLevel = value;
      } 
    }

    /// <summary>
    /// Get Set for FadeInOut
    /// </summary>
    public byte FadeInOut
    {
      get
      { 
        return _fadeInOut;
      }
      set
      {
        _fadeInOut = value;
      } 
    }


    /// <summary>
    /// Constructor that take in a file name
    /// </summary>
    public SetUpFile (string file)
    {
      // A null name becomes empty, and SaveFile then tries to create a file with an empty path and
      // throws FileException.
      if (file != null)
        _fileName = file;
      else
        _fileName = "";

      PopulateDefaultValues();
      // This constructor always writes defaults to disk, overwriting any existing file at that
      // path.
      SaveFile();
    }

    /// <summary>
    /// Constructor do not take in any parameters
    /// </summary>
    public SetUpFile ()
    {
      _fileName = "";
      // No file is touched; Save and SaveAs return false until Create or Open sets a name.
      PopulateDefaultValues();
    }


    /// <summary>
    /// Create a new file by setting the file name
    /// </summary>
    public bool Create (string fileName)
    {
      // A null argument keeps the current file name, so Create(null) resets the current file to
      // defaults.
      if (fileName != null)
      {
        if (fileName.Length == 0)
          return false;
        else
          _fileName = fileName;
      }

      try
      {
        // Truncates or creates the file before defaults are written, so a path that cannot be
        // created fails here.
        FileStream fs = new FileStream (_fileName, FileMode.Create);
        fs.Close ();
        PopulateDefaultValues ();
        SaveFile ();
        return true;
      }
      catch (Exception ex)
      {
        // The name is cleared on failure so later Save calls return false rather than write to a
        // bad path.
        _fileName = "";
        throw new FileException (
          FileManagerUtil.GetMessage("SETUP_CREATE_ERR"), ex);
      }
    }

    /// <summary>
    /// Open a new file by setting the filename.
    /// If no parameter is passed, then it will use the filename set in
    /// the constructor.
    /// </summary>
    public bool Open (string fileName)
    {
      string file;

      // A null argument reopens the current file, which is how Refresh reloads from disk.
      if (fileName == null)
      {
        if (_fileName.Length == 0)
          return false;
        else
          file = _fileName;
      }
      else
      {
        if (fileName.Length == 0)
          return false;
        else
          file = fileName;
      }

      // The name is set before reading because PopulateValuesFromFile opens _fileName.
      _fileName = file;

      try
      {
        PopulateValuesFromFile();
        return true;
      }
      catch (FileException ex)
      {
        // Only FileException is caught; the name is cleared so the object is left without a file
        // after a failed read.
        _fileName = "";
        throw ex;
      }
    }


    /// <summary>
    /// Save the setup information back the the file.
    /// </summary>
    public bool Save ()
    {
      if (_fileName.Length == 0)
        return false;

      SaveFile();
      return true;
    }

    /// <summary>
    /// Save the setup data as a different file.
    /// </summary>
    public bool SaveAs (string file)
    {
      if (file == null || file.Length == 0)
        return false;

      /* First save it to the current file */
      if (_fileName.Length == 0)
        return false;

      try
      {
        // Writes the current values to the current file first, then copies that file, so both
        // files end up with the same contents and the object keeps pointing at the original.
        SaveFile();

        /* Then copy to the new file. */
        FileInfo fi = new FileInfo (_fileName);
        // Overwrites the target if it already exists.
        fi.CopyTo (file, true);
      }
      catch (Exception ex)
      {
        throw new FileException (FileManagerUtil.GetMessage("SETUP_SAVEAS_ERR"), ex);
      }

      return true;
    }

    /// <summary>
    /// Close the currently opened file.  This will save and close the open file.
    /// If there is not currently the file that is open, then will just try to create
    /// a new file with the name specified in the constructor.
    /// </summary>
    public void Close ()
    {
      /* Save and close the file.  After this call, the user should not be using this object
       * other than setting it to null.
       */
      SaveFile();
      // After this, Save and SaveAs return false until a new file is created or opened.
      _fileName = "";
    }


    /// <summary>
    /// Reloads values from the current file and returns false when no file name is set.
    /// </summary>
    public bool Refresh ()
    {
      return Open(null);
    }


    /// <summary>
    /// This method populates all the private data variables with default values
    /// </summary>
    private void PopulateDefaultValues ()
    {
      //Setup
      _lcdBackLightSetting = 0x00;
      _autoStartSetting = 0x00;
      // Value 0x05 is the midpoint that stands for no offset.
      _ampSyncTime = 0x05; // +/- 0
      _outputLevel = 0x05; // +/- 0
      _serialPort = 0x00;
      _enhancingSetting = 0x00;
      _fadeLevel = 0x04;
      _fadoIncarb = 0x04;
      _fadoWat = 0x04;
      _fadeOutCurve = 0x04;
      _recordingMode = 0x01; // 16 Bit WAV

      _ry1Name = "00000000";
      _ry2Name = "00000000";
      _ry3Name = "00000000";
      _ry4Name = "00000000";
      _ry5Name = "00000000";
      _ry6Name = "00000000";
      _ry7Name = "00000000";
      _ry8Name = "00000000";

      _reserve = "0000000000000000";
      _controlInputMode = 0x00;
      _outputMode = 0x00;
      _startPriorityMode = 0x00;
      _syncOutputMode = 0x00;
      // A raw value of 0 selects the 50 ms time, not zero time.
      _syncOutputTime = 0x00;  // 50 msc
      _blankInterval = 0x00;  // 0.5sec
      _externalInputLevel = 0x07;  // 0dB
      _prioritySoundSource = 0x00;  // Prioritized Sound Source: OFF
      _mixingLevel = 0x03;  // -0dB
      _fadeInOut = 0x00;  // OFF
      _padding = 0x00;
    }


    /// <summary>
    /// This method takes in the currnt values in the private data variables and save it to file.
    /// </summary>
    private bool SaveFile ()
    {
      FileStream fs = null;
      BinaryWriter dw = null;

      try
      {
        // FileMode.Create truncates, so the whole record is rewritten on each save and nothing
        // from the old file survives.
        fs = new FileStream (_fileName, FileMode.Create);
        dw = new BinaryWriter (fs);

        // Field order here must match PopulateValuesFromFile byte for byte: 6 setup bytes, 94
        // unused, 4 mode bytes, a 2-byte time, 5 level bytes, 1 padding byte, for 112 bytes in
        // total.
        dw.Seek (0, SeekOrigin.Begin);

        dw.Write (_lcdBackLightSetting);
        dw.Write (_autoStartSetting);
        dw.Write (_ampSyncTime);
        dw.Write (_outputLevel);
        dw.Write (_serialPort);
        dw.Write (_enhancingSetting);

        /* Writer unused bytes */
        byte unused = _unusedValue;
        for (int i = 0; i < _unusedBytes; i++)
          dw.Write (unused);

        dw.Write(_controlInputMode);
        dw.Write(_outputMode);
        dw.Write(_startPriorityMode);
        dw.Write(_syncOutputMode);
        // BinaryWriter writes the UInt16 little-endian in 2 bytes, so 50 is written as 0x32 0x00.
        dw.Write(_syncOutputTime);
        dw.Write(_blankInterval);
        dw.Write(_externalInputLevel);
        dw.Write(_prioritySoundSource);
        dw.Write(_mixingLevel);
        dw.Write(_fadeInOut);
        byte padding = 0;
        dw.Write(padding);

        // The writer and stream are closed early as well as in finally; closing them twice is
        // harmless.
        dw.Close();
        fs.Close ();
      }
      catch (Exception ex)
      {
        throw new FileException (
          FileManagerUtil.GetMessage("SETUP_SAVE_ERR"), ex);
      }
      finally
      {
        if (dw != null)
          dw.Close ();

        if (fs != null)
          fs.Close ();
      }

      return true;
    }

    /// <summary>
    /// This method takes a string and number of spaces to set in the string.
    /// </summary>
    /// <param name="str"></param>
    /// <param name="numberOfTrailingSpaces"></param>    
    public string AddTrailingSpaces (string str, Int32 numberOfTrailingSpaces)
    {
      // Appends spaces one at a time, so AddTrailingSpaces("AB", 3) returns "AB   ". A count of
      // zero or less returns str unchanged.
      string returnString = string.Empty;

      for (int i = 0; i < numberOfTrailingSpaces; i++)
        returnString += ' ';

      returnString = str + returnString;
      return returnString;
    }

    /// <summary>
    /// This method reads all the data from file into private data variables
    /// </summary>
    private void PopulateValuesFromFile ()
    {
      FileStream fs = null;
      BinaryReader dr = null;

      try
      {
        fs = new FileStream (_fileName, FileMode.Open);

        // An empty file loads defaults instead of failing on a short read, so a file produced by
        // Create's truncation alone still opens.
        if (fs.Length == 0)
        {
          PopulateDefaultValues ();
          return;
        }

        dr = new BinaryReader (fs);

        //Setup
        _lcdBackLightSetting = dr.ReadByte();
        _autoStartSetting = dr.ReadByte();
        _ampSyncTime = dr.ReadByte();
        _outputLevel = dr.ReadByte();
        _serialPort = dr.ReadByte();
        _enhancingSetting = dr.ReadByte ();
        // Skips the unused block; its contents are ignored on load and rewritten as zeros on save.
        dr.ReadBytes(_unusedBytes);

        _controlInputMode = dr.ReadByte ();
        _outputMode = dr.ReadByte ();
        _startPriorityMode = dr.ReadByte ();
        _syncOutputMode = dr.ReadByte ();
        // Read little-endian to match the writer. The trailing padding byte is not read.
        _syncOutputTime = dr.ReadUInt16 ();
        _blankInterval = dr.ReadByte ();
        _externalInputLevel = dr.ReadByte ();
        _prioritySoundSource = dr.ReadByte();
        _mixingLevel = dr.ReadByte();
        _fadeInOut = dr.ReadByte();

      }
      catch (Exception ex)
      {
        // A file shorter than the layout ends in EndOfStreamException, surfaced here as
        // FileException. Fields read before the failure keep their new values.
        throw new FileException(
          FileManagerUtil.GetMessage("SETUP_OPEN_ERR"), ex);
      }
      finally
      {
        if (dr != null)
          dr.Close ();

        if (fs != null)
          fs.Close ();
      }
    }
    /// <summary>
    /// Gets the actual length of the array with zero byte terminated
    /// </summary>
    /// <param name="obj">Byte array to find the length of</param>
    /// <returns>The number of bytes before the terminating NULL byte</returns>
    private Int32 Length(byte[] obj)
    {
      // Counts bytes up to the first zero, so {0x41, 0x42, 0, 0x43} gives 2, and an array with no
      // zero gives its full length.
      Int32 count = 0;

      if (obj.Length == 0)
        return 0;

      for (int i = 0; i < obj.Length; i++)
      {
        if (obj[i] == 0)
          break;

        count++;
      }

      return count;
    }  
  }

}
