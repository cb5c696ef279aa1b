/*
 * Describes a file on disk: its name parts, parent directory, times and length, the last three
 * possibly null. The file can be copied into memory with a MIME type, deleted, and have its size
 * formatted for a culture.
 */
using System.Globalization;

namespace CalreVik.Framework.FileSystem.Types
{
    public interface IDiskFile : IFileSystemElement
    {
        string NameWithoutExtension { get; set; }
        IDiskDirectory Directory { get; }
        string Extension { get; }
        DateTime? LastWriteTime { get; }
        DateTime? CreationTime { get; }
        long? Length { get; set; }

        /// <summary>
        /// Copies the file's content into a memory file
        /// </summary>
        IMemoryFile GetAsMemoryFile(string mimeType = "application/octet-stream", bool fileShareReadWrite = false);

        void Delete();

        string GetFormattedLength(CultureInfo culture);
    }
}
