/*
 * Declares the shared base for export model builders: one method that takes an NLog ILogger.
 */
using NLog;

namespace CalreVik.BLL.Services.Export.Builder;

public interface IExportModelBuilder
{
    void SetupExportLogger(ILogger logger);
}
