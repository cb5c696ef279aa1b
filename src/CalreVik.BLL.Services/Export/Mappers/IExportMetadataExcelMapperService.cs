/*
 * Declares mapping of metadata exports into an ExcelBook, with separate workflow and
 * tracking-field flags and a language.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.Framework.FileSystem.Excel.Type;

namespace CalreVik.BLL.Services.Export.Mappers;

public interface IExportMetadataExcelMapperService
{
    ExcelBook MapToExcelBook(List<MetadataExport> metadataExports, bool exportWorkflow, bool exportTrackingFields, ILanguage language);
}
