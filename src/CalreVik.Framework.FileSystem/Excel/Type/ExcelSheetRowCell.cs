/*
 * Holds one cell's text, the column key that places it, and its column name.
 */
namespace CalreVik.Framework.FileSystem.Excel.Type
{
    public class ExcelSheetRowCell
    {
        public string Content { get; set; }
        public string ColumnKey { get; set; }
        public string ColumnName { get; set; }
    }
}
