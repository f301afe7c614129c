using System;

namespace FileManager
{

  /// <summary>
  /// The project's key file: what each control input and function key starts. Every input or key
  /// has a category of its own (FileManagerUtil.ControlInputSec or FunctionKeySec followed by its
  /// number) holding the eight values that SetKeySettings takes.
  /// </summary>
  public class KeyFile
  {

    private const string _plNameKey = "PlName";
    private const string _ctrlIPNameKey = "CtrlIPName";
    private const string _destNameKey = "DestName";
    private const string _repFreqKey = "RepFreq";
    private const string _timeKey = "Time";
    private const string _shuffleModeKey = "ShuffleMode";
    private const string _emergencyKey = "Emergency";
    private const string _repModeKey = "RepMode";

    private INIFile _keys;

    /// <summary>
    /// Constructor that takes the file's path and reads it when it exists
    /// </summary>
    public KeyFile (string fileName)
    {
      _keys = new INIFile (fileName);
    }

    /// <summary>
    /// Stores the settings of one input or key, replacing what its section held.
    /// </summary>
    public void SetKeySettings (string section, string plName, string ctrlIPName, string destName,
      string repFreq, string time, string shuffleMode, string emergency, string repMode)
    {
      _keys.DeleteCategory (section);
      _keys.AddValue (section, _plNameKey, plName);
      _keys.AddValue (section, _ctrlIPNameKey, ctrlIPName);
      _keys.AddValue (section, _destNameKey, destName);
      _keys.AddValue (section, _repFreqKey, repFreq);
      _keys.AddValue (section, _timeKey, time);
      _keys.AddValue (section, _shuffleModeKey, shuffleMode);
      _keys.AddValue (section, _emergencyKey, emergency);
      _keys.AddValue (section, _repModeKey, repMode);
    }

    /// <summary>
    /// Reads the settings of one input or key. Returns false, leaving the values as they were,
    /// when the file has no such section; a missing value reads as empty.
    /// </summary>
    public bool ReadKeySettings (string section, ref string plName, ref string ctrlIPName,
      ref string destName, ref string repFreq, ref string time, ref string shuffleMode,
      ref string emergency, ref string repMode)
    {
      if (!_keys.ContainsCategory (section))
        return false;

      plName = ReadValue (section, _plNameKey);
      ctrlIPName = ReadValue (section, _ctrlIPNameKey);
      destName = ReadValue (section, _destNameKey);
      repFreq = ReadValue (section, _repFreqKey);
      time = ReadValue (section, _timeKey);
      shuffleMode = ReadValue (section, _shuffleModeKey);
      emergency = ReadValue (section, _emergencyKey);
      repMode = ReadValue (section, _repModeKey);
      return true;
    }

    public void Save ()
    {
      _keys.Save ();
    }

    private string ReadValue (string section, string key)
    {
      string value = _keys.GetValue (section, key);
      if (value == null)
        return string.Empty;
      return value;
    }
  }

}
