/*
 * Reads NLog's active configuration for file targets, renders each target's file name for the
 * current time, and turns each result into a disk file through the file manager.
 * GetFileTargetsFolders builds on GetFileTargetsCurrentExecution and reduces those files to their
 * distinct folders.
 */
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.Comparers;
using CalreVik.Framework.FileSystem.Types;
using NLog;
using NLog.Targets;
using NLog.Targets.Wrappers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Framework.Logging
{
    public partial class NLogConfigurationManager : ILoggingConfigurationManager
    {
        private readonly IFileManager _fileManager;

        public NLogConfigurationManager(IFileManager fileManager)
        {
            _fileManager = fileManager;
        }


        private IEnumerable<TTarget> GetAllTargets<TTarget>() where TTarget : Target =>
            LogManager.Configuration.AllTargets.OfType<TTarget>();

        /// <summary>
        /// An iterator, so the configuration is read only when enumeration starts.
        /// </summary>
        private IEnumerable<FileTarget> GetFileTargets()
        {
            foreach (var fileTarget in GetAllTargets<FileTarget>()) yield return fileTarget;
            foreach (var wrapperTarget in GetAllTargets<WrapperTargetBase>()) GetInnerTarget<FileTarget>(wrapperTarget);
        }

        public IEnumerable<IDiskFile> GetFileTargetsCurrentExecution()
        {
            var fileTargets = GetFileTargets();
            // Only the timestamp is set, so date-based file name layouts resolve to the current
            // file, and this one event is shared by every target.
            var arg = new LogEventInfo { TimeStamp = DateTime.Now };
            // Select is deferred, so files are looked up again on each enumeration.
            return fileTargets.Select(f =>
            {
                var path = f.FileName.Render(arg);
                return _fileManager.GetFile(path, true);
            });
        }

        public IEnumerable<IDiskDirectory> GetFileTargetsFolders()
        {
            List<IDiskDirectory> directories = new List<IDiskDirectory>();

            foreach (var file in GetFileTargetsCurrentExecution())
            {
                directories.Add(file.Directory);
            }

            // Targets that share a folder yield repeated directories, which the comparer removes.
            return directories.Distinct(new DirectoryEqualityComparer());
        }
    }
}
