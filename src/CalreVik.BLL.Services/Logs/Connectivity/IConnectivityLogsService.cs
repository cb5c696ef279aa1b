/*
 * Adds to ILogsService a listing of log files selected by an execution Guid.
 */
using CalreVik.Framework.FileSystem.Types;
using CalreVik.BLL.Services.Logs.Common;
using System;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Logs.Connectivity
{
    public interface IConnectivityLogsService : ILogsService
    {
        IEnumerable<IDiskFile> GetLogsListForExecution(Guid executionGuid);
    }
}
