using System;

namespace FileManager
{

  /// <summary>
  /// Raised when a project file cannot be created, read or written. The inner exception holds the
  /// error that caused it.
  /// </summary>
  public class FileException : Exception
  {

    /// <summary>
    /// Constructor that takes the message to show and the error behind it
    /// </summary>
    public FileException (string message, Exception inner) : base (message, inner)
    {
    }
  }

}
