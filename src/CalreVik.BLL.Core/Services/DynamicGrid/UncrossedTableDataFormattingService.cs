/*
 * Turns one cell of a DataRow, picked by the column's ordinal, into display text for boolean,
 * date-time and string columns. Each method reads the cell on its own, and no state is kept
 * between calls.
 */
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Utilities.DataTypes;
using System;
using System.Data;
using System.Text.RegularExpressions;

namespace CalreVik.BLL.Core.Services.DynamicGrid
{
    public class UncrossedTableDataFormattingService : IUncrossedTableDataFormattingService
    {
        public string FormatBoolean(DataColumn column, DataRow dataRow)
        {
            // The text "0", the text "False" and an empty string from DBNull map to False. Any
            // other value maps to True.
            string cellularValue = dataRow[column.Ordinal].ToString();
            // The comparison with "False" ignores case, so "false" and "FALSE" also map to False.
            return cellularValue != "0" && cellularValue != String.Empty && !String.Equals(cellularValue, bool.FalseString, StringComparison.OrdinalIgnoreCase) ? bool.TrueString : bool.FalseString;
        }

        public string FormatDateTime(DataColumn column, DataRow dataRow)
        {
            string cellularValue = dataRow[column.Ordinal].ToString();

            // A DBNull or empty cell returns an empty string. Anything else goes through
            // DateTime.Parse, which uses the current culture and throws if the text cannot be
            // parsed.
            if (dataRow[column.Ordinal].GetType() != typeof(DBNull) && !String.IsNullOrEmpty(dataRow[column.Ordinal].ToString()))
            {
                DateTime? dateTimeWithUserTimeZone = ConvertDateTimeToTimeZoneUser(cellularValue);
                // The result is shown as day/month/year and 24-hour time. A null result from the
                // time zone conversion interpolates to an empty string.
                return $"{dateTimeWithUserTimeZone:dd/MM/yyyy HH:mm}";
            }

            return String.Empty;
        }

        public string FormatString(DataColumn column, DataRow dataRow)
        {
            // Double quotes are escaped with a backslash first. Then, only when the text holds a
            // CR or LF, the whole value is wrapped in quotes. For example, a"b followed by a
            // newline and c becomes "a\"b\nc", with the quotes added around it.
            string cellularValue = dataRow[column.Ordinal].ToString().Replace("\"", "\\\"");

            if (Regex.IsMatch(cellularValue, @"[\n\r]"))
            {
                cellularValue = $"\"{cellularValue}\"";
            }

            return cellularValue;
        }

        private DateTime? ConvertDateTimeToTimeZoneUser(string dateTime)
        {
            return DataTypeConversionManager.ConvertToTimeZoneUser(DateTime.Parse(dateTime));
        }
    }
}
