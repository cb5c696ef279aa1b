using System.Collections.Generic;

namespace CalreVik.Framework.FileSystem.Excel.Type
{
    public class ExcelBook
    {
        /// <summary>
        /// Path of file for saving
        /// </summary>
        public string PathToWrite { get; set; }

        /// <summary>
        /// List of sheet to write
        /// </summary>
        public List<ExcelSheet> Sheets { get; set; }

        /// <inheritdoc />
        public ExcelBook()
        {
            // Defaults to an empty list, so a book with no sheets still produces a workbook
            // without any sheet.
            Sheets = new List<ExcelSheet>();
        }
    }
}
