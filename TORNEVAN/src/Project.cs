using System;
using System.IO;
using FileManager;

namespace TORNEVAN
{
	/// <summary>
	/// A project is a folder holding the device's setup file, key file and playlist file. Opening a
	/// folder creates whichever of them is missing, with default values.
	/// </summary>
	public class Project
	{
		private const string _setupFileName = "setup.dat";
		private const string _keyFileName = "keyconf.ini";
		private const string _playlistFileName = "playlist.pl";

		private string _folder;
		private SetUpFile _setupFile;
		private KeyFile _keyFile;
		private PlFile _playlistFile;

		public Project(string folder)
		{
			_folder = folder;

			string setupPath = Path.Combine(folder, _setupFileName);
			_setupFile = new SetUpFile();
			if (File.Exists(setupPath))
				_setupFile.Open(setupPath);
			else
				_setupFile.Create(setupPath);

			string keyPath = Path.Combine(folder, _keyFileName);
			_keyFile = new KeyFile(keyPath);
			if (!File.Exists(keyPath))
				_keyFile.Save();

			string playlistPath = Path.Combine(folder, _playlistFileName);
			_playlistFile = new PlFile(playlistPath);
			if (!File.Exists(playlistPath))
				_playlistFile.Save();
		}

		public string Folder
		{
			get { return _folder; }
		}

		public SetUpFile GetSetupFile()
		{
			return _setupFile;
		}

		public KeyFile GetKeyFile()
		{
			return _keyFile;
		}

		public PlFile GetPlaylistFile()
		{
			return _playlistFile;
		}
	}
}
