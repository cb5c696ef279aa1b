/*
 * Builds zip archives on disk or in memory from file paths or in-memory files, and extracts an
 * archive into in-memory files. When faultTolerant is true, a file that fails to be added is
 * logged and skipped; otherwise the failure is rethrown. After a rethrow, the disk variant deletes
 * an archive it created and wraps the error in a TechnicalException. The path-based in-memory
 * overload reads each file through the file manager and hands the results to the stream-based
 * overload, which returns the archive in a MemoryStream at position 0. Extraction is lazy, and
 * entries are read only as the caller enumerates.
 */
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.FileSystem.Types;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace CalreVik.Framework.FileSystem.FileArchive
{
    public class ZipManager : IArchiveManager
    {
        private readonly IFileManager _fileManager;
        private readonly IDirectoryManager _directoryManager;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public ZipManager(IFileManager fileManager, IDirectoryManager directoryManager)
        {
            _fileManager = fileManager;
            _directoryManager = directoryManager;
        }

        public IDiskFile Create(string archivePath, IEnumerable<string> filePaths, bool faultTolerant = true)
        {
            List<string> erroredFiles = new List<string>();
            // This is checked before opening, so the cleanup below deletes only a file this call
            // created. ZipFile.Open in Create mode throws if the file already exists, so that case
            // goes straight to the catch and leaves the existing file untouched.
            bool archiveExisted = File.Exists(archivePath);

            try
            {
                Logger.Info($"Creating archive at \"{archivePath}\" with {filePaths.Count()} files to include inside");

                string directoryName = Path.GetDirectoryName(archivePath);
                _directoryManager.Create(directoryName);

                using (var archive = ZipFile.Open(archivePath, ZipArchiveMode.Create))
                    foreach (var file in filePaths)
                    {
                        try
                        {
                            // Each entry is stored under the file's name alone, so two paths
                            // ending in the same name produce two entries with that name.
                            archive.CreateEntryFromFile(file, Path.GetFileName(file));
                        }
                        catch (Exception ex)
                        {
                            erroredFiles.Add(file);
                            // In strict mode the rethrow leaves the using block, which closes the
                            // archive, and reaches the outer catch, which deletes it.
                            if (faultTolerant)
                                Logger.Warn(ex, $"Unable to add {file} to archive {archivePath}. Not all the files requested will be available in generated archive.");
                            else
                                throw;
                        }
                    }

                // The using block has already closed the archive by the time it is reopened here
                // as a file object.
                var result = _fileManager.GetFile(archivePath, false);

                if (erroredFiles.Any())
                    Logger.Warn("The following files have failed to be add in the archive : " + string.Join(Environment.NewLine + " - ", erroredFiles));

                return result;
            }
            catch (Exception ex)
            {
                //delete the incomplete zip because it is not possible to use it anymore and it will lock the file on the FS
                if (!archiveExisted)
                try
                {
                    Logger.Info("Error detected, deleting partially generated zip");
                    _fileManager.DeleteFile(new DiskFile(archivePath));
                }
                catch (Exception innerException)
                {
                    // A failed cleanup is only logged, so the error that is reported is still the
                    // original one.
                    Logger.Warn(innerException, "Unable to delete partially generated archive file");
                }

                // Every failure, including a strict-mode entry failure, comes out as a
                // TechnicalException with the archive code and the original exception as its inner
                // exception.
                throw new TechnicalException(TechnicalExceptionCodesEnum.ArchiveFile, $"Error while building archive \"{archivePath}\"", ex);
            }
        }

        public IMemoryFile CreateInMemory(string zipName, IEnumerable<string> filePaths, bool faultTolerant = true, bool fileShareReadWrite = false)
        {
            // The paths are enumerated once, and both null and empty input are rejected with
            // ArgumentNullException.
            var filePathsList = filePaths?.ToList();

            if (filePathsList is null || !filePathsList.Any())
                throw new ArgumentNullException(nameof(filePaths), "param was null or empty");

            IEnumerable<IMemoryFile> files;

            try
            {
                // All files are loaded eagerly with ToList, so a read failure surfaces here. In
                // fault-tolerant mode an unreadable file is logged and skipped.
                files = filePathsList.Select(f => TryGetMemoryFile(f, faultTolerant, fileShareReadWrite)).Where(f => f != null).ToList();
            }
            catch (Exception ex)
            {
                // In fault-tolerant mode TryGetMemoryFile already absorbs per-file failures, so
                // this catch handles any other error; in that mode the method then returns null
                // instead of an archive.
                if (faultTolerant)
                {
                    Logger.Warn(ex, $"Unable to retrieve files from disk. Not all the files requested will be available in generated archive.");
                    return null;
                }
                else
                    throw;
            }

            // Only the files that were read successfully reach the archive.
            return CreateInMemory(zipName, files, faultTolerant);
        }

        private IMemoryFile TryGetMemoryFile(string filePath, bool faultTolerant, bool fileShareReadWrite)
        {
            try
            {
                // Because of the exception filter, a read error in strict mode propagates
                // unchanged.
                return _fileManager.GetFile(filePath, false).GetAsMemoryFile(fileShareReadWrite: fileShareReadWrite);
            }
            catch (Exception ex) when (faultTolerant)
            {
                Logger.Warn(ex, $"Unable to retrieve {filePath} from disk. Not all the files requested will be available in generated archive.");
                return null;
            }
        }

        public IMemoryFile CreateInMemory(string zipName, IEnumerable<IMemoryFile> memoryFiles, bool faultTolerant = true)
        {
            if (zipName is null)
                throw new ArgumentNullException(nameof(zipName));

            if (memoryFiles is null)
                throw new ArgumentNullException(nameof(memoryFiles));

            // The stream is not disposed here, because it becomes the content of the returned
            // MemoryFile.
            MemoryStream zipMs = new MemoryStream();

            // leaveOpen keeps zipMs usable after the archive is disposed. The archive's data is
            // written to the stream on disposal, which is why the seek comes after the using
            // block.
            using (ZipArchive zip = new ZipArchive(zipMs, ZipArchiveMode.Update, true))
                foreach (var file in memoryFiles)
                {
                    try
                    {
                        var entry = zip.CreateEntry(file.Filename);
                        var fileStream = file.FileContent;
                        // Each source stream is rewound, so a file that was read before is still
                        // copied in full.
                        fileStream.Position = 0;
                        fileStream.CopyTo(entry.Open());
                    }
                    catch (Exception ex)
                    {
                        if (faultTolerant)
                            Logger.Warn(ex, $"Unable to add {file.Filename} to archive {zipName}. Not all the files requested will be available in generated archive.");
                        else
                            throw;
                    }
                }

            zipMs.Seek(0, SeekOrigin.Begin);

            return new MemoryFile(zipName, "zip", zipMs);
        }

        /// <summary>
        /// Because this is an iterator, the archive is opened only when enumeration starts, and
        /// disposing the archive also disposes streamArchive. Each entry is copied into its own
        /// MemoryStream rewound to 0 and named by the entry's Name, which drops any folder path.
        /// </summary>
        public IEnumerable<IMemoryFile> ExtractInMemory(Stream streamArchive)
        {
            using (ZipArchive zip = new ZipArchive(streamArchive))
            {
                foreach (ZipArchiveEntry zippedFile in zip.Entries)
                {
                    MemoryStream msFile = new MemoryStream();
                    using (Stream streamFile = zippedFile.Open())
                        streamFile.CopyTo(msFile);

                    msFile.Seek(0, SeekOrigin.Begin);
                    IMemoryFile memoryFile = new MemoryFile(zippedFile.Name, "zip", msFile);
                    yield return memoryFile;
                }
            }
        }
    }
}
