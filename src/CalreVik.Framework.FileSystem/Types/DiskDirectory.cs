/*
 * Keeps a directory's path and name as given at construction; Exists checks the disk again on
 * every call.
 */
using System.IO;

namespace CalreVik.Framework.FileSystem.Types
{
    /// <summary>
    /// A directory on the local file system.
    /// </summary>
    /// <seealso cref="CalreVik.Framework.FileSystem.Types.IDiskDirectory" />
    internal class DiskDirectory : IDiskDirectory
    {
        public string FullName { get; }

        public string Name { get; set; }

        public DiskDirectory(DirectoryInfo directory) : this(directory.FullName, directory.Name)
        {
        }

        /// <summary>
        /// Built from a path alone, Name stays null.
        /// </summary>
        public DiskDirectory(string path, string name = null)
        {
            FullName = path;
            Name = name;
        }

        public bool Exists()
        {
            return new DirectoryInfo(FullName).Exists;
        }
    }
}
