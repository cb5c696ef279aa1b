/*
 * Declares file operations on disk: getting a file, reading its text with an optional encoding,
 * deleting one or many files, and checking existence. It also finds files created between two
 * dates and saves memory files to a path.
 */
using System.Text;
using CalreVik.Framework.FileSystem.Types;

namespace CalreVik.Framework.FileSystem
{
    public interface IFileManager
    {
        IDiskFile GetFile(string filepath, bool allowNonExisting = false);
        string ReadContent(string filePath, Encoding encoding = null);
        string ReadContent(IDiskFile file, Encoding encoding = null);
        bool DeleteFile(IDiskFile item);
        List<string> DeleteFiles(List<string> filesPath);
        bool Exists(string filePath);
        IEnumerable<string> GetFilesWithinDates(string directory, DateTime minCreated, DateTime maxCreated);
        IDiskFile SaveToDisk(IMemoryFile memoryFile, string fullPath);
        IList<IDiskFile> SaveToDisk(IEnumerable<IMemoryFile> memoryFiles, string fullPath);
    }
}
