using System;

namespace FileManager
{
    /// <summary>
    /// Provides structure utility for other File Manager class objects
    /// </summary>
    public struct FPath
    {
        /// <summary>
        /// Source holds storage media files and dest holds files in CPU memory.
        /// </summary>
        public string sourcePath; //source files (storage media) path
        public string destPath; //dest files (cpu memory) path
    }

    /// <summary>
    /// Recent Project structure
    /// </summary>
    public struct RecentProject
    {
        /// <summary>
        /// One entry in the list of recently used projects.
        /// </summary>
        public string Name;
        public string Path;
        public DateTime Date;
    }
}
