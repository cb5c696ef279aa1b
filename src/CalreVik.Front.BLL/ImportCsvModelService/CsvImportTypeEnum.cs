/*
 * Four CSV import kinds; Metadata, value 0, is the default.
 */
namespace CalreVik.Front.BLL.ImportCsvModelService;

public enum CsvImportTypeEnum
{
    Metadata,
    Association,
    DataQuality,
    Translation
}
