/*
 * Base for log listing services. Subclasses decide which files count as logs through GetLogsList,
 * and every other operation checks requested paths against that list before touching disk.
 * Reading, archiving and deleting all match full paths case-insensitively, so only listed files
 * can be returned or removed. Archives are written into the system temp folder under a timestamped
 * name and later fetched by bare file name from that same folder.
 */
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.FileArchive;
using CalreVik.Framework.FileSystem.Types;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CalreVik.BLL.Services.Logs.Common
{
    /// <summary>
    /// This service layer is abstract because it provided logs functionalities, 
    /// we only want to dissociate logs, configuration history and backup history
    /// but all of these logs are in a sense the same, we only want to generalize 
    /// it's behaviors and not the logs type
    /// </summary>
    public abstract class LogsService : ILogsService
    {
        #region Ctor

        private readonly IFileManager _fileManager;
        private readonly IArchiveManager _archiveManager;
        /// <summary>
        /// Shared by BuildArchive, which writes archives here, and GetArchiveContent, which reads
        /// them back. Both must use the same folder for a returned name to resolve.
        /// </summary>
        private readonly string _logsArchiveWorkingFolder = Path.GetTempPath();

        protected LogsService(IFileManager fileManager, IArchiveManager archiveManager)
        {
            _fileManager = fileManager;
            _archiveManager = archiveManager;
        }

        #endregion

        /// <summary>
        /// Get the list of all logs files on disk, where to find these files
        /// is defined in the concrete implementation of this service
        /// </summary>
        public abstract IEnumerable<IDiskFile> GetLogsList(string subDirectoryName = null, bool subDirectoryToExclude = false);

        /// <summary>
        /// To avoid reading all types of file on disk (since we trust the user input by asking the path directly 
        /// without having a list), we check if the path directly correspond to one of the available logs (if not
        /// the case, consider him as malicious and cancel the request)
        /// </summary>
        public IDiskFile GetLog(string filePath)
        {
            //The logs files are in a known location, instead of writing a complex code
            //with the risk of introducing a security breach (in case of arbitrary code, 
            //this could have been malicious), we just check that the file exists
            if (!_fileManager.Exists(filePath))
            {
                // Existence is checked before list membership, so a missing file reports
                // FileNotFoundException even when it would not be a log.
                throw new FileNotFoundException("file with path : " + filePath + " was not found");
            }
            //We check othe file is really a log file
            if (!IsValidLog(filePath))
            {
                //Same ArgumentException limit (hacker might have 
                //replaced a parameter in the request by an arbitrary 
                //value)
                throw new FunctionalException(FunctionalExceptionCodesEnum.FileIsNotALogFile,
                    "The requested file " + filePath + " seems to not be a log file. Aborting operation");
            }
            // Will be fast, idea of GetFilE() is to open access on disk
            return _fileManager.GetFile(filePath);
        }

        /// <summary>
        /// Calls GetLogsList with its defaults, so a path in any configured log folder is accepted.
        /// </summary>
        private bool IsValidLog(string filePath)
        {
            return GetLogsList().Any(f => f.FullName.Equals(filePath, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// To avoid reading all types of file on disk (since we trust the user input by asking the path directly 
        /// without having a list), we check if the path directly correspond to one of the available logs (if not
        /// the case, consider him as malicious and cancel the request)
        /// </summary>
        /// <param name="filePaths"><see cref="IDiskFile.FullName"/>/></param>
        private IEnumerable<string> FilterOnlyValidLogs(IEnumerable<string> filePaths)
        {
            //If the log files given as argument are not files initially
            // present in the ILoggingConfigurationManager. Then we consider 
            //the user sent something wrong (filter the files that does not
            // correspond to valid logs
            var filteredFile = filePaths.ToList();
            // Unknown paths are dropped rather than rejected. For example, three requested paths
            // with one unknown leaves two kept and logs an info message.
            var allLogs = GetLogsList().ToList();//We expect about 3 logs files of 1mb, so it is not a problem to get it all
            var lCountBeforeFilter = filteredFile.Count;
            filteredFile = filteredFile
                .Where(path => allLogs.Any(f => f.FullName.Equals(path, StringComparison.OrdinalIgnoreCase)))
                .ToList();
            //EXCEPTION being thrown in this part would make the application look
            //like not working at all and wouldn't be a problem with logs files (since the 
            //user isn't the one choosing the log files). So we just display a message in the logs
            if (lCountBeforeFilter != filteredFile.Count)
            {
                // A count difference is only logged, and the operation still proceeds with the
                // kept paths.
                Logger.Info("Some files were filtered between requested list and generated archive : " +
                                       "count before was " + lCountBeforeFilter + ", filtered list returned " +
                                       filteredFile.Count);
            }
            return filteredFile.ToList();
        }

        /// <summary>
        /// Create archive of files
        /// </summary>
        /// <param name="filePaths"><see cref="IDiskFile.FullName"/></param>
        public IDiskFile BuildArchive(IEnumerable<string> filePaths)
        {
            // Filtering happens first, so only listed log paths reach the archive manager.
            filePaths = FilterOnlyValidLogs(filePaths);
            //Create log archive in temp dir for performance
            var archivePath = Path.Combine(_logsArchiveWorkingFolder, "CalreVikUILogs_" + DateTime.Now.ToString("ddMMyyyy_HHmmssfff") + ".zip");
            //Here only the archive manager can fail since we already have the log list
            return _archiveManager.Create(archivePath, filePaths ,true);
        }

        public void DeleteLogs(IEnumerable<string> filePaths)
        {
            // Deletes only the paths that survived filtering, so an unknown path is skipped
            // without error.
            filePaths = FilterOnlyValidLogs(filePaths);
            foreach (var filePath in filePaths)
            {
                // DeleteFile takes the file object, so each path is first opened through the file
                // manager.
                var file = _fileManager.GetFile(filePath);
                _fileManager.DeleteFile(file);
            }
        }

        public IMemoryFile GetArchiveContent(string logArchive)
        {
            //NOTE : The archive manager created the archive and has a strong control over file name,
            // so only a plain file name inside the working folder is accepted here
            if (Path.GetFileName(logArchive) != logArchive || logArchive == "." || logArchive == "..")
            {
                // Accepts only a bare file name. For example, ..\logs.zip gives GetFileName
                // logs.zip, which differs from the input, so the request fails before the temp
                // folder is read. The names . and .. are refused as well.
                throw new ArgumentException("Invalid archive name : " + logArchive, nameof(logArchive));
            }
            // The archive is read from the temp folder and returned in memory with a zip content
            // type.
            return _fileManager.GetFile(Path.Combine(_logsArchiveWorkingFolder,logArchive)).GetAsMemoryFile("application/zip");
        }

        public string ReadLog(IDiskFile file)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }
            // Validated against the log list by full path, as in GetLog.
            if (!IsValidLog(file.FullName))
            {
                //Same ArgumentException log limit (hacker might have 
                //replaced a parameter in the request by an arbitrary 
                //value)
                throw new FunctionalException(FunctionalExceptionCodesEnum.FileIsNotALogFile,
                    "The requested file " + file.FullName + " seems to not be a log file. Aborting operation");
            }
            // Content is decoded with the platform's default encoding.
            return _fileManager.ReadContent(file, Encoding.Default);
        }

        //NLog
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
