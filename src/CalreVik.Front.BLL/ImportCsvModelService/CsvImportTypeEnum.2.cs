namespace CalreVik.Front.BLL.ImportCsvModelService
{
    /// <summary>
    ///     Enum to define the csv import type
    /// </summary>
    public enum CsvImportTypeEnum
    {
        /// <summary>
        /// Kind of CSV import; the order sets the integer values.
        /// </summary>
        Metadata,

        Association,

        DataQuality,

        Translation,
        NONE
    }
}
