using System;
using System.Collections.Generic;
using System.IO;

namespace FileManager
{

  /// <summary>
  /// A text file of [category] sections, each holding key=value lines. Categories and keys keep
  /// the order in which they were added, and the file is only written by Save.
  /// </summary>
  public class INIFile
  {

    private string _fileName;
    private List<string> _categories = new List<string> ();
    private Dictionary<string, List<KeyValuePair<string, string>>> _values =
      new Dictionary<string, List<KeyValuePair<string, string>>> ();

    /// <summary>
    /// Constructor that takes the file's path and reads it when it exists
    /// </summary>
    public INIFile (string fileName)
    {
      _fileName = fileName;
      if (File.Exists (_fileName))
        Load ();
    }

    /// <summary>
    /// Adds an empty category; an existing one is left as it is.
    /// </summary>
    public void AddCategory (string category)
    {
      if (ContainsCategory (category))
        return;

      _categories.Add (category);
      _values[category] = new List<KeyValuePair<string, string>> ();
    }

    /// <summary>
    /// Removes the category and every value in it.
    /// </summary>
    public void DeleteCategory (string category)
    {
      _categories.Remove (category);
      _values.Remove (category);
    }

    public void DeleteAllCategories ()
    {
      _categories.Clear ();
      _values.Clear ();
    }

    /// <summary>
    /// Sets the key's value, adding the category and the key when they are missing.
    /// </summary>
    public void AddValue (string category, string key, string value)
    {
      AddCategory (category);
      List<KeyValuePair<string, string>> pairs = _values[category];

      for (int i = 0; i < pairs.Count; i++)
      {
        if (pairs[i].Key == key)
        {
          pairs[i] = new KeyValuePair<string, string> (key, value);
          return;
        }
      }
      pairs.Add (new KeyValuePair<string, string> (key, value));
    }

    /// <summary>
    /// Returns the key's value, or null when the category or the key is missing.
    /// </summary>
    public string GetValue (string category, string key)
    {
      if (!ContainsCategory (category))
        return null;

      foreach (KeyValuePair<string, string> pair in _values[category])
      {
        if (pair.Key == key)
          return pair.Value;
      }
      return null;
    }

    public bool ContainsCategory (string category)
    {
      return _values.ContainsKey (category);
    }

    public string[] GetCategories ()
    {
      return _categories.ToArray ();
    }

    /// <summary>
    /// Replaces what is held with the file's contents. Lines before the first category, blank
    /// lines and lines without '=' are skipped.
    /// </summary>
    public void Load ()
    {
      DeleteAllCategories ();
      string category = null;

      foreach (string rawLine in File.ReadAllLines (_fileName))
      {
        string line = rawLine.Trim ();
        if (line.StartsWith ("[") && line.EndsWith ("]"))
        {
          category = line.Substring (1, line.Length - 2);
          AddCategory (category);
          continue;
        }

        // The value is everything after the first '=' of the line as it was read, so values may
        // contain '=' and keep their spaces.
        int separator = line.IndexOf ('=');
        if (category != null && separator > 0)
          AddValue (category, line.Substring (0, separator), rawLine.Substring (rawLine.IndexOf ('=') + 1));
      }
    }

    /// <summary>
    /// Writes every category and its values to the file, replacing what it held.
    /// </summary>
    public void Save ()
    {
      using (StreamWriter writer = new StreamWriter (_fileName, false))
      {
        foreach (string category in _categories)
        {
          writer.WriteLine ("[" + category + "]");
          foreach (KeyValuePair<string, string> pair in _values[category])
            writer.WriteLine (pair.Key + "=" + pair.Value);
          writer.WriteLine ();
        }
      }
    }
  }

}
