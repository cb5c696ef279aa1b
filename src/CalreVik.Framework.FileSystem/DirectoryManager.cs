/*
 * Wraps System.IO directory access in IDiskDirectory and IDiskFile values. GetDirectory resolves a
 * path, creating the directory on request or throwing FileSystemException otherwise.
 * GetFilesFromDirectory and GetDirectoriesFromDirectory return lazy, optionally filtered
 * sequences. GetAllFilesInDirectories feeds each given directory through GetFilesFromDirectory and
 * collects the results into one list. No state is shared between calls except the static logger.
 */
using CalreVik.Framework.FileSystem.Exceptions;
using CalreVik.Framework.FileSystem.Types;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CalreVik.Framework.FileSystem
{
    public class DirectoryManager : IDirectoryManager
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public IDiskDirectory GetDirectory(string directoryPath, bool createIfNotExists = false)
        {
            // Get directory information from the provided path.
            var diskDirectory = new DirectoryInfo(directoryPath);

            // Handle the case of the directory not existing.
            if (!diskDirectory.Exists)
            {
                // A missing directory is created only when the caller asks for it, so the returned
                // object always refers to a directory that exists at return time.
                if (createIfNotExists)
                {
                    diskDirectory.Create();
                }
                else
                {
                    throw new FileSystemException(directoryPath, "The requested directory does not exist");
                }
            }

            // Generate the internal directory representation and returns it.
            return new DiskDirectory(diskDirectory);
        }

        public IEnumerable<IDiskFile> GetFilesFromDirectory(IDiskDirectory directory, Func<IDiskFile, bool> filter = null, bool includeSubdirectories = false)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(directory.FullName);
                // The query is deferred: DiskFile construction and filtering run as the caller
                // iterates, after this method has returned.
                var allFiles = directoryInfo.EnumerateFiles("*", includeSubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                    .Select(f => new DiskFile(f) as IDiskFile);

                // A null filter keeps every file.
                if (filter != null)
                {
                    allFiles = allFiles.Where(filter);
                }

                return allFiles;
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, with the directory
                // attached for context.
                throw new FileSystemException(directory, "Error while accessing directory", ex);
            }
        }

        public IEnumerable<IDiskDirectory> GetDirectoriesFromDirectory(IDiskDirectory directory, Func<IDiskDirectory, bool> filter = null, bool includeSubdirectories = false)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(directory.FullName);
                var allDirectories = directoryInfo.EnumerateDirectories("*", includeSubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                    .Select(d => new DiskDirectory(d) as IDiskDirectory);

                if (filter != null)
                {
                    // The predicate sees each directory as an IDiskDirectory, so it can match on
                    // FullName or Name.
                    allDirectories = allDirectories.Where(filter);
                }

                return allDirectories;
            }
            catch (Exception ex)
            {
                throw new FileSystemException(directory, "Error while accessing directory", ex);
            }
        }

        public IEnumerable<IDiskFile> GetAllFilesInDirectories(IEnumerable<IDiskDirectory> directories)
        {
            var returnedFiles = new List<IDiskFile>();

            // Count() enumerates the input once here, and the loop below enumerates it again.
            Logger.Debug($"Listing files from { directories.Count() } directories");
            foreach (var directory in directories)
            {
                // No filter is passed and subdirectories are not searched, so only files directly
                // inside each directory are collected.
                var directoryFiles = GetFilesFromDirectory(directory);

                // Sorting is per directory, not global: with directories A and B, all of A's files
                // come first, newest to oldest, then all of B's.
                returnedFiles.AddRange(directoryFiles.OrderByDescending(f => f.LastWriteTime));
            }

            Logger.Debug($"Found { returnedFiles.Count() } files in directories");

            return returnedFiles;
        }

        public void Create(string directory)
        {
            var diskDirectory = new DirectoryInfo(directory);
            // Calling this on an existing directory does nothing.
            if (!diskDirectory.Exists)
                diskDirectory.Create();
        }
    }
}
