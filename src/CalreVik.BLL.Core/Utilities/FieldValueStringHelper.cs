/*
 * Returns the first character of the trimmed input, or the fallback ("#" by default) for null,
 * empty or whitespace input.
 */
namespace CalreVik.BLL.Core.Utilities
{
    public class FieldValueStringHelper
    {
        public static string SafeGetFirstLetter(string input, string fallback = "#")
        {
            if (string.IsNullOrWhiteSpace(input))
                return fallback;

            input = input.Trim();

            if (input.Length < 1)
                return fallback;

            return input.Substring(0, 1);
        }
    }
}
