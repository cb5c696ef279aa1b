/*
 * Declares listing, reading, archiving and deleting log files as IDiskFile objects, with the
 * content of an archive returned as an IMemoryFile.
 */
using CalreVik.Framework.FileSystem.Types;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Logs.Common
{
    public interface ILogsService
    {
        /// <summary>
        /// Both parameters are optional: subDirectoryName defaults to null and
        /// subDirectoryToExclude to false.
        /// </summary>
        IEnumerable<IDiskFile> GetLogsList(string subDirectoryName = null, bool subDirectoryToExclude = false);
        IDiskFile GetLog(string filePath);
        IDiskFile BuildArchive(IEnumerable<string> filePaths);
        void DeleteLogs(IEnumerable<string> filePaths);
        IMemoryFile GetArchiveContent(string logArchive);
        string ReadLog(IDiskFile file);
    }
}
