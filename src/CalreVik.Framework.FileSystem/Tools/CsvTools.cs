/*
 * Builds CSV text in a caller-owned StringBuilder, one field and one line at a time.
 */
using System;
using System.Xml.Serialization;

namespace CalreVik.Framework.FileSystem.Tools
{
    public class CsvTools
    {
        public void AppendValue(System.Text.StringBuilder stringBuilder, string value, string fieldSeparator = ";", bool isLast = false)
        {
            // Quoting is triggered only by ";", whatever fieldSeparator is: a;"b becomes "a;""b".
            if (value.Contains(";"))
                value = "\"" + value.Replace("\"", "\"\"") + "\"";

            stringBuilder.Append(value);
            if (!isLast)
                stringBuilder.Append(fieldSeparator);
        }

        public void NewLine(System.Text.StringBuilder stringBuilder)
        {
            stringBuilder.Append(Environment.NewLine);
        }
    }
}
