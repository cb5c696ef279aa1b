/*
 * Declares one call that produces an ExportResult from an ExportParameter.
 */
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.Export.Result;

namespace CalreVik.BLL.Services.Export;

public interface IExportAssociationService
{
    ExportResult GetExportForParameter(ExportParameter exportParameter);
}
