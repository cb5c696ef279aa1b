/*
 * Declares directory access: getting a directory by path and optionally creating it, listing its
 * files or subdirectories with an optional filter and recursion, gathering the files of several
 * directories, and creating a directory.
 */
using CalreVik.Framework.FileSystem.Types;

namespace CalreVik.Framework.FileSystem
{
    public interface IDirectoryManager
    {
        IDiskDirectory GetDirectory(string directoryPath, bool createIfNotExists = false);
        IEnumerable<IDiskFile> GetFilesFromDirectory(IDiskDirectory directory, Func<IDiskFile, bool> filter = null, bool includeSubdirectories = false);
        IEnumerable<IDiskDirectory> GetDirectoriesFromDirectory(IDiskDirectory directory, Func<IDiskDirectory, bool> filter = null, bool includeSubdirectories = false);
        IEnumerable<IDiskFile> GetAllFilesInDirectories(IEnumerable<IDiskDirectory> directories);
        void Create(string directory);
    }
}
