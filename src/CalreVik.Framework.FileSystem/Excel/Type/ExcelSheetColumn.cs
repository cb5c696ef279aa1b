using System;

namespace CalreVik.Framework.FileSystem.Excel.Type
{
    public class ExcelSheetColumn
    {
        /// <summary>
        /// Label for the section header
        /// </summary>
        public string HeaderLabel { get; set; }

        /// <summary>
        /// Column ID
        /// </summary>
        public long ColumnId { get; set; }

        /// <summary>
        /// Column Group Id
        /// </summary>
        public Nullable<long> ColumnGroupId { get; set; }

        /// <summary>
        /// Column Index
        /// </summary>
        public Nullable<long> IndexColumn { get; set; }

        /// <summary>
        /// Null parts are omitted. For example, IndexColumn 3, no group and ColumnId 12 give
        /// "3_12". Cells must use the same format to align with their column.
        /// </summary>
        public string ColumnKey => $"{(IndexColumn.HasValue ? $"{IndexColumn}_" : "")}{(ColumnGroupId.HasValue ? $"{ColumnGroupId}_" : "")}{ColumnId}";
    }
}
