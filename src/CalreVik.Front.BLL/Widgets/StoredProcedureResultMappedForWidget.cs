/*
 * Maps one DataRow into a widget result, reading only the MetadataId column into Id. Load walks
 * every column of the row's table. Unmapped columns and values that fail to parse are logged as
 * warnings instead of throwing.
 */
using System;
using System.Data;
using NLog;

namespace CalreVik.Front.BLL.Widgets
{
    public class StoredProcedureResultMappedForWidget
    {
        private static Logger Logger { get; } = LogManager.GetCurrentClassLogger();

        public long? Id { get; set; }

        /// <summary>
        /// Loads the specified data row.
        /// </summary>
        /// <param name="dataRow">The data row.</param>
        public void Load(DataRow dataRow)
        {
            foreach (DataColumn column in dataRow.Table.Columns)
            {
                PopulateProperty(column, dataRow);
            }
        }

        private void PopulateProperty(DataColumn column, DataRow dataRow)
        {
            try
            {
                var value = dataRow[column.Ordinal].ToString();

                switch (column.ColumnName)
                {
                    case "MetadataId":
                        // A DBNull value becomes an empty string, so long.Parse throws and the
                        // catch logs it, leaving Id at its previous value.
                        Id = long.Parse(value);
                        break;
                    default:
                        {
                            Logger.Warn("No mapping for the column " + column.ColumnName);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "The empty value was assigned for the column " + column.ColumnName);
            }
        }
    }
}
