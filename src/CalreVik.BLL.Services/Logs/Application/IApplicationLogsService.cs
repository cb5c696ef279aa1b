using CalreVik.BLL.Services.Logs.Common;

namespace CalreVik.BLL.Services.Logs.Application
{
    /// <summary>
    /// Log files of the application, read from the folders of the logging configuration's file targets.
    /// </summary>
    public interface IApplicationLogsService : ILogsService
    {
    }
}
