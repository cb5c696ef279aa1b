using System.Text;

namespace CalreVik.Framework.FileSystem.Tools
{
    /// <summary>
    /// CSV writing on a StringBuilder, with the rules of CsvTools
    /// </summary>
    public static class CsvStringBuilderExtensions
    {
        private static readonly CsvTools Tools = new CsvTools();

        public static void AppendValue(this StringBuilder stringBuilder, string value, string fieldSeparator = ";", bool isLast = false)
        {
            Tools.AppendValue(stringBuilder, value, fieldSeparator, isLast);
        }
    }
}
