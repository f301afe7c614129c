using System;

namespace FileManager
{

  /// <summary>
  /// The project's playlist file. Each playlist is a category of the INI file holding its name,
  /// its volume and its tunes.
  /// </summary>
  public class PlFile
  {

    private INIFile _playList;

    /// <summary>
    /// Constructor that takes the file's path and reads it when it exists
    /// </summary>
    public PlFile (string fileName)
    {
      _playList = new INIFile (fileName);
    }

    public INIFile PlayList
    {
      get
      {
        return _playList;
      }
    }

    public void Save ()
    {
      _playList.Save ();
    }

    /// <summary>
    /// Reloads the playlists from disk, dropping changes that were not saved.
    /// </summary>
    public void Refresh ()
    {
      _playList.Load ();
    }
  }

}
