using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace CalreVik.Framework.Helpers
{
    /// <summary>
    /// String helpers shared by all layers
    /// </summary>
    public static class StringTools
    {
        private const string Ellipsis = "...";

        public static string SafeTrim(this string value)
        {
            return value?.Trim();
        }

        /// <summary>
        /// Cuts the text to maxLength and marks the cut with an ellipsis. With ellipsisInLength the
        /// ellipsis counts within maxLength, otherwise it is added after the maxLength characters.
        /// </summary>
        public static string SafeCutAndEllipsis(this string value, int maxLength, bool ellipsisInLength = false)
        {
            if (value == null || value.Length <= maxLength) return value;
            var keep = ellipsisInLength ? Math.Max(0, maxLength - Ellipsis.Length) : maxLength;
            return value.Substring(0, keep) + Ellipsis;
        }

        /// <summary>
        /// The text cut to maxLength characters at most
        /// </summary>
        public static string SafeSubstring(this string value, int maxLength)
        {
            if (value == null || value.Length <= maxLength) return value;
            return value.Substring(0, maxLength);
        }

        /// <summary>
        /// Removes the characters that are not letters or digits, or puts the replacement in
        /// their place
        /// </summary>
        public static string RemoveAllNonAlphaNumeric(this string value, string replacement = null)
        {
            if (string.IsNullOrEmpty(value)) return value;
            var builder = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                if (char.IsLetterOrDigit(c)) builder.Append(c);
                else if (replacement != null) builder.Append(replacement);
            }
            return builder.ToString();
        }

        public static string RemoveDiacritics(this string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            var builder = new StringBuilder(value.Length);
            foreach (var c in value.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    builder.Append(c);
            }
            return builder.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Removes the control characters (as a value pasted from Word can hold) that a JSON reading refuses,
        /// keeping tabs and line breaks.
        /// </summary>
        public static string RemoveForbiddenCharacter(this string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            return new string(value.Where(c => !char.IsControl(c) || c == '\t' || c == '\r' || c == '\n').ToArray());
        }

        /// <summary>
        /// Checks that a key holds only letters, plus the kinds of characters that are allowed.
        /// </summary>
        public static bool IsValid(string value, bool allowDigitsAndUnderscore, bool allowDiacritics, bool allowSpaces, bool allowPunctuation, bool allowEmpty)
        {
            if (string.IsNullOrEmpty(value)) return allowEmpty;
            foreach (var c in value)
            {
                if (c < 128 && char.IsLetter(c)) continue;
                if (allowDigitsAndUnderscore && (char.IsDigit(c) || c == '_')) continue;
                if (allowDiacritics && char.IsLetter(c)) continue;
                if (allowSpaces && c == ' ') continue;
                if (allowPunctuation && (char.IsPunctuation(c) || char.IsSymbol(c))) continue;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks that a key holds only letters, digits and underscores, plus dots when allowed.
        /// </summary>
        public static bool IsValid(this string value, bool allowDots)
        {
            return !string.IsNullOrEmpty(value)
                && value.All(c => (c < 128 && char.IsLetterOrDigit(c)) || c == '_' || (allowDots && c == '.'));
        }

        /// <summary>
        /// A CSV line is empty when it holds only separators, quotes and white spaces.
        /// </summary>
        public static bool IsEmptyCsvLine(string line, char separator = ';', char quote = '"')
        {
            return string.IsNullOrWhiteSpace(line) || line.All(c => c == separator || c == quote || char.IsWhiteSpace(c));
        }

        public static string ByteToHexString(byte[] bytes)
        {
            if (bytes == null) return null;
            return Convert.ToHexString(bytes).ToLowerInvariant();
        }

        public static bool HaveSpaceCharacter(string value)
        {
            return value != null && value.Any(char.IsWhiteSpace);
        }

        /// <summary>
        /// Active Directory logon name: user, DOMAIN\user or user@domain
        /// </summary>
        public static bool ValidADUserName(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return false;
            return Regex.IsMatch(value, @"^([A-Za-z0-9][A-Za-z0-9.-]*\\)?[^\\/\[\]:;|=,+*?<>""@\s]+(@[A-Za-z0-9.-]+)?$");
        }

        public static int? SafeParseStringToNullableInt(string value)
        {
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : null;
        }

        public static decimal? SafeParseStringToNullableDecimal(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return null;
            if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var result)) return result;
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out result) ? result : null;
        }

        public static bool ContainsCaseAndAccentInsensitive(this string source, string value)
        {
            if (source == null || value == null) return false;
            return CultureInfo.InvariantCulture.CompareInfo.IndexOf(source, value,
                CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) >= 0;
        }

        /// <summary>
        /// Hides the values of password arguments (--password="x", -psw "x", -pwd x) for logging.
        /// </summary>
        public static string CollapsePasswordInCommandArgument(string arguments)
        {
            if (string.IsNullOrEmpty(arguments)) return arguments;
            return Regex.Replace(arguments,
                @"(-{1,2}\w*(?:password|psw|pwd)\w*)(=|\s+)(""(?:[^""]|"""")*""|\S+)",
                "$1$2\"XXXXXXXX\"", RegexOptions.IgnoreCase);
        }
            /// <summary>
        /// Parses the text into T (enums by name or value, other types with the invariant culture);
        /// null when the text is empty or does not parse.
        /// </summary>
        public static T? SafeParseAs<T>(this string value, bool ignoreCase = false) where T : struct
        {
            if (string.IsNullOrWhiteSpace(value)) return null;
            var text = value.Trim();
            if (typeof(T).IsEnum)
                return Enum.TryParse<T>(text, ignoreCase, out var enumValue) ? enumValue : null;
            if (typeof(T) == typeof(bool))
            {
                if (bool.TryParse(text, out var b)) return (T)(object)b;
                if (text == "1" || text == "0") return (T)(object)(text == "1");
                return null;
            }
            try
            {
                return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return null;
            }
        }
    }
}
