/*
 * Declares archive building and reading: from file paths to an archive on disk or in memory, from
 * memory files to an in-memory archive, and from an archive stream back to memory files.
 */
using CalreVik.Framework.FileSystem.Types;

namespace CalreVik.Framework.FileSystem.FileArchive
{
    /// <summary>
    /// Builds and reads archives, on disk or in memory
    /// </summary>
    public interface IArchiveManager
    {
        IDiskFile Create(string archivePath, IEnumerable<string> filePaths, bool faultTolerant = true);
        IMemoryFile CreateInMemory(string zipName, IEnumerable<string> filePaths, bool faultTolerant = true, bool fileShareReadWrite = false);
        IMemoryFile CreateInMemory(string zipName, IEnumerable<IMemoryFile> memoryFiles, bool faultTolerant = true);
        IEnumerable<IMemoryFile> ExtractInMemory(Stream streamArchive);
    }
}
