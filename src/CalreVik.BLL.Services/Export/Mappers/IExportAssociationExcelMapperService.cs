/*
 * Declares mapping of association exports into an ExcelBook, with a tracking-fields flag and a
 * language. Unlike the metadata mapper, it has no workflow flag.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.Framework.FileSystem.Excel.Type;

namespace CalreVik.BLL.Services.Export.Mappers;

public interface IExportAssociationExcelMapperService
{
    ExcelBook MapToExcelBook(List<AssociationExport> associationExports, bool exportTrackingFields, ILanguage language);
}
