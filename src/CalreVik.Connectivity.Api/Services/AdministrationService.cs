/*
 * Lists, zips and deletes the log files kept in the directory named by the NLog variable logdir.
 * Listing filters by date range and extension. Archiving and cleaning both take bare file names
 * from the caller, drop any containing characters invalid in a file name, and join the rest to the
 * log directory before handing them to the archive or file manager. The log directory is re-read
 * from the live NLog configuration on each call.
 */
using CalreVik.Connectivity.Api.Settings;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.FileArchive;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Logging.NLog.Internal;

using NLog;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.IO.Compression;
using System.Linq;

using static NLog.LogManager;

namespace CalreVik.Connectivity.Api.Services
{
    public class AdministrationService : IAdministrationService
    {

        private readonly IArchiveManager _zipManager;
        private readonly IFileManager _fileManager;
        private readonly NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();

        #region CTOR

        public AdministrationService(IArchiveManager zipManager, IFileManager fileManager)
        {
            _zipManager = zipManager;
            _fileManager = fileManager;
        }

        #endregion CTOR

        #region METHODS

        public List<string> GetLogFilesName(DateTime? minDate, DateTime? maxDate)
        {
            var logDirectory = GetLogDir();

            // A missing bound becomes an open one: 300 years back, or one day ahead of now.
            var usedMinDate = minDate ?? DateTime.Now.AddYears(-300);
            var usedMaxDate = maxDate ?? DateTime.Now.AddDays(1);

            var logFiles = _fileManager.GetFilesWithinDates(logDirectory, usedMinDate, usedMaxDate);
            // The extension check is case-sensitive, so a file ending in .LOG is not returned.
            var result = logFiles.Where(e => Path.GetExtension(e) == ".log" || Path.GetExtension(e) == ".txt").ToList();

            return result;
        }

        public IMemoryFile GetArchiveOfLogFiles(List<string> logFilesName)
        {
            _logger.Debug("Get archive of log files");

            // The caller's own list is trimmed of rejected names by GetLogFilesPath. When nothing
            // is left, null is returned instead of an archive.
            logFilesName = GetLogFilesPath(logFilesName);
            if(!logFilesName.Any())
            {
                return null;
            }
            
            // The archive name carries the current time in ddMMyy-hhmmss form.
            var archive = _zipManager.CreateInMemory($"ConnectivityLogs_{DateTime.Now:ddMMyy-hhmmss}.zip", logFilesName, true, true);

            return archive;
        }

        public List<string> CleanLogFiles(List<string> logFilesName)
        {
            _logger.Debug("Clean log files");

            var fullLogFilesName = GetLogFilesPath(logFilesName);

            var filesNonDeletedName = _fileManager.DeleteFiles(fullLogFilesName);

            return filesNonDeletedName;
        }

        private string GetLogDir()
        {
            // A missing variable leaves layout null, which falls through to the exception below;
            // only a SimpleLayout yields its text.
            NLog.LogManager.Configuration.Variables.TryGetValue("logdir", out var layout);

            var logDirectory = (layout as NLog.Layouts.SimpleLayout)?.Text;

            if (string.IsNullOrEmpty(logDirectory))
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.ENTRY_INVALID, "Log directory empty in settings file");
            }

            return logDirectory;
        }

        private List<string> GetLogFilesPath(List<string> logsName)
        {
            // Directory separators are invalid file name characters, so a name such as sub/app.log
            // is removed here; the list passed in is changed in place.
            logsName.RemoveAll(l => l.Any(c => Path.GetInvalidFileNameChars().Contains(c)));

            var logDirectory = GetLogDir();
            var result = logsName.Select(l => Path.Combine(logDirectory, l)).ToList();

            return result;
        }
        #endregion METHODS
    }
}
