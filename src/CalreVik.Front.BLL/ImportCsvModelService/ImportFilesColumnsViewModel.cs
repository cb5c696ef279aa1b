/*
 * Extends the CSV import column type with a header and a list of column values.
 */
using CalreVik.BLL.Services.Connectivity.EngineMapping.Csv;
using CalreVik.Contracts;

using System.Collections.Generic;


namespace CalreVik.Front.BLL.ImportCsvModelService
{
    /// <summary>
    /// ImportFilesColumns ViewModel
    /// </summary>
    public class ImportFilesColumnsViewModel : ImportFilesColumns
    {
        public List<string> ColumnsData { get; set; }

        /// <summary>
        /// Header value
        /// </summary>
        public string Header { get; set; }

        public ImportFilesColumnsViewModel() : base()
        {
            // Starts empty so values can be added without a null check, though the public setter
            // can still replace it.
            ColumnsData = new();
        }
    }
}
