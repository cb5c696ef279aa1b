/*
 * Declares one call that produces an ExportResult from an ExportParameter, with the same signature
 * as the association export.
 */
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.Export.Result;

namespace CalreVik.BLL.Services.Export;

public interface IExportMetadataService
{
    ExportResult GetExportForParameter(ExportParameter exportParameter);
}
