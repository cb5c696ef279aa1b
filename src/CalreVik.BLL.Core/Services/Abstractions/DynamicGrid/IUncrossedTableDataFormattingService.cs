/*
 * Formats one table cell as a string, with separate methods for boolean, date-time and string
 * values. Each call receives the DataColumn and the DataRow that together identify the cell.
 */
using System.Data;

namespace CalreVik.BLL.Core.Services.Abstractions.DynamicGrid
{
    public interface IUncrossedTableDataFormattingService
    {
        string FormatBoolean(DataColumn column, DataRow dataRow);
        string FormatDateTime(DataColumn column, DataRow dataRow);
        string FormatString(DataColumn column, DataRow dataRow);
    }
}
