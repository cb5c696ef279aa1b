/*
 * Handles single files: resolving paths to IDiskFile, reading text, deleting, listing by creation
 * date and writing IMemoryFile content to disk. ReadContent by path goes through GetFile first, so
 * a missing file fails before any stream is opened. SaveToDisk makes sure the parent directory
 * exists through DirectoryManager.Create, then returns a freshly resolved IDiskFile. Most failures
 * surface as FileSystemException, while DeleteFiles logs failures and continues.
 */
using CalreVik.Framework.FileSystem.Exceptions;
using CalreVik.Framework.FileSystem.Types;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;

namespace CalreVik.Framework.FileSystem
{
    public class FileManager : IFileManager
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// With allowNonExisting set, a missing file still yields a DiskFile, but its Length and
        /// timestamps stay null.
        /// </summary>
        public IDiskFile GetFile(string filepath, bool allowNonExisting = false)
        {
            var fileInfo = new FileInfo(filepath);

            // Handle the case of the file not existing.
            if (!fileInfo.Exists && !allowNonExisting)
                throw new FileSystemException(filepath, "The requested file does not exist");

            // Generate the internal file representation and returns it.
            return new DiskFile(fileInfo);
        }

        public string ReadContent(string filePath, Encoding encoding = null)
        {
            // A missing file throws FileSystemException from GetFile, outside the try of the
            // overload below.
            var file = GetFile(filePath);
            return ReadContent(file, encoding);
        }
        public string ReadContent(IDiskFile file, Encoding encoding = null)
        {
            try
            {
                // Sharing ReadWrite and Delete lets the file be read while other processes keep
                // writing to it or deleting it.
                using (var fileStream = new FileInfo(file.FullName).Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                {
                    // With no encoding given, the reader detects it from a byte order mark.
                    using (var reader = encoding == null
                        ? new StreamReader(fileStream, true)
                        : new StreamReader(fileStream, encoding))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, $"Error while reading file {file?.FullName}");
                // A null file also lands here, because file.FullName throws inside the try, and it
                // is rethrown with a null path.
                throw new FileSystemException(file?.FullName, "Error while reading", ex);
            }
        }


        /// <summary>
        /// Returns true only when the file existed and was deleted, and false when it was already
        /// gone.
        /// </summary>
        public bool DeleteFile(IDiskFile item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            try
            {
                Logger.Debug($"Attempts to delete file {item.FullName}");
                // If the file exists, we attempt to delete it.
                if (item.Exists())
                {
                    // We used the declared file path
                    // The file has already been examined and is known to exist, no need to re-evaluate that state.
                    item.Delete();
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                throw new FileSystemException(item, "Error while deleting file", ex);
            }
        }

        /// <summary>
        /// Deletion is best effort: missing paths are skipped silently, a failure is logged, and
        /// the result lists only the deleted paths, in input order.
        /// </summary>
        public List<string> DeleteFiles(List<string> filesPath)
        {
            List<string> deletedFiles = new List<string>();
            foreach (string filePath in filesPath)
            {
                if (File.Exists(filePath))
                {
                    try
                    {
                        File.Delete(filePath);
                        deletedFiles.Add(filePath);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn(ex, $"Unable to delete file {filePath}");
                    }
                }
            }

            return deletedFiles;
        }

        public bool Exists(string filePath)
        {
            return new FileInfo(filePath).Exists;
        }

        /// <summary>
        /// Both bounds are inclusive, only top-level files are checked, and names are returned
        /// without their directory; as an iterator, the directory is read only when the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<string> GetFilesWithinDates(string directory, DateTime minCreated, DateTime maxCreated)
        {
            DirectoryInfo diskDirectory = new DirectoryInfo(directory);
            foreach (FileInfo fileInfo in diskDirectory.GetFiles())
            {
                if (fileInfo.CreationTime >= minCreated && fileInfo.CreationTime <= maxCreated)
                    yield return fileInfo.Name;
            }
        }

        public IDiskFile SaveToDisk(IMemoryFile memoryFile, string fullPath)
        {

            var dm = new DirectoryManager();
            // The parent directory is created first so that opening the file for writing below
            // does not fail on a missing folder.
            dm.Create(Path.GetDirectoryName(fullPath));
            // An existing file at this path is overwritten.
            using (var sw = new StreamWriter(fullPath))
            {
                // Rewinding makes the whole content get copied even if the stream was read before;
                // this requires a seekable stream.
                memoryFile.FileContent.Position = 0;
                // Bytes are copied straight to the underlying stream, so the content is written
                // without text re-encoding.
                memoryFile.FileContent.CopyTo(sw.BaseStream);
                sw.Flush();
            }

            Logger.Debug("The file have been saved to " + fullPath);
            return GetFile(fullPath);
        }

        public IList<IDiskFile> SaveToDisk(IEnumerable<IMemoryFile> memoryFiles, string fullPath)
        {
            // Each file goes into the given folder under its own Filename, and ToList saves all of
            // them immediately.
            return memoryFiles.Select(memoryFile => SaveToDisk(memoryFile, System.IO.Path.Combine(fullPath, memoryFile.Filename))).ToList();
        }
    }
}
