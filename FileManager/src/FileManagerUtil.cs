using System;
using System.Resources;

namespace FileManager
{

  /// <summary>
  /// Constants shared by the project files and the messages of their errors.
  /// </summary>
  public class FileManagerUtil
  {

    /// <summary>
    /// Relay names hold at most eight characters; the ninth place is kept for the terminator.
    /// </summary>
    public const int RelayNameLength = 9;

    /// <summary>
    /// Number of control inputs wired one to one in direct mode. Inputs 11, 12, 14 and 15 may hold
    /// the deletion, recording and stop entries.
    /// </summary>
    public const int DirectCISecCount = 15;

    /// <summary>
    /// Number of start numbers the inputs can code in binary mode (five input lines give 1 to 31).
    /// </summary>
    public const int BinaryCISecCount = 31;

    /// <summary>
    /// Key file section names are this prefix followed by the 1-based input or key number, for
    /// example "CtrlInput3" or "FuncKey2".
    /// </summary>
    public const string ControlInputSec = "CtrlInput";
    public const string FunctionKeySec = "FuncKey";

    /// <summary>
    /// What a key starts: nothing, a playlist (its number is kept beside it), a stop, the
    /// recording or the deletion.
    /// </summary>
    public const string None = "NONE";
    public const string CM = "CM";
    public const string CMStop = "STOP";
    public const string Recording = "REC";
    public const string Deletion = "DEL";

    /// <summary>
    /// Repetition count that stands for endless repetition; other counts are kept as written.
    /// </summary>
    public const string EndlessCount = "0";

    public const string ShuffleOn = "ON";
    public const string ShuffleOff = "OFF";
    public const string EmergencyOn = "ON";
    public const string EmergencyOff = "OFF";
    public const string ContMode = "CONT";
    public const string StepMode = "STEP";

    private static ResourceManager _messages = new ResourceManager (typeof (FileManagerUtil));

    /// <summary>
    /// Returns the text of the message with the given id from the library's string table.
    /// </summary>
    public static string GetMessage (string id)
    {
      return _messages.GetString (id);
    }
  }

}
