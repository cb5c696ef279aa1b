/*
 * Contract used by AdministrationController to list technical log files by date range, archive
 * selected ones and clean them.
 */
using CalreVik.Framework.FileSystem.Types;
using System;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Api.Services
{
    public interface IAdministrationService
    {
        IMemoryFile GetArchiveOfLogFiles(List<string> logFilesName);

        List<string> CleanLogFiles(List<string> logFilesName);
        List<string> GetLogFilesName(DateTime? minDate, DateTime? maxDate);
    }
}
