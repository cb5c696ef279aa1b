using System.Collections.Generic;

namespace CalreVik.Framework.FileSystem.Excel.Type
{
    public class ExcelSheetRow
    {
        /// <summary>
        /// List with each element is the content of a column.
        /// The order is important because it is the column order.
        /// </summary>
        public List<ExcelSheetRowCell> Cells { get; set; }

        /// <summary>
        /// Only used to identify the row in truncation warnings.
        /// </summary>
        public long EntityId { get; set; }

        /// <summary>
        /// Constructor of ExcelSheetRow
        /// </summary>
        public ExcelSheetRow()
        {
            Cells = new List<ExcelSheetRowCell>();
        }
    }
}
