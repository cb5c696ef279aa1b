using System.Globalization;

namespace CalreVik.Framework.Helpers
{
    /// <summary>
    ///     Helpers for DateTime
    /// </summary>
    public class DateTimeTools
    {
        /// <summary>
        ///     Remove the decimal part of the Ticks of the DateTime
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static DateTime GetDateTimeWithoutMilliseconds(DateTime value)
        {
            // Subtracts the sub-second remainder, e.g. 12:00:05.7341234 becomes 12:00:05, keeping
            // the Kind unchanged.
            return value.AddTicks(-(value.Ticks%TimeSpan.TicksPerSecond));
        }

        /// <summary>
        ///     Convert a date format into the corresponding regex value.
        /// </summary>
        /// <param name="dateFormat"></param>
        /// <returns></returns>
        public static string DateFormatToRegex(string dateFormat)
        {
            // Input is lower-cased first, so month and minute tokens both read as "mm"; each token
            // becomes a digit count, e.g. "dd/MM/yyyy" gives \d{2}/\d{2}/\d{4}. Separators such as
            // '.' are not escaped.
            return dateFormat.ToLower().Replace("yyyy", @"\d{4}")
                .Replace("yy", @"\d{2}")
                .Replace("mm", @"\d{2}")
                .Replace("dd", @"\d{2}")
                .Replace("hh", @"\d{2}")
                .Replace("mm", @"\d{2}")
                .Replace("sss", @"\d{3}")
                .Replace("ss", @"\d{2}");
        }

        public static DateTime ParseDateTime(string input, CultureInfo culture)
        {
            if (TryParseDateTime(input, culture, out var result))
            {
                return result;
            }
            // The message lists every accepted pattern joined by " or " so the caller sees which
            // layouts were expected.
            throw new FormatException(
                $"The format '{input}' is not a valid {culture.EnglishName} date ({string.Join(" or ", GetDateTimeFormats(culture))}.");

        }

        public static bool TryParseDateTime(string input, CultureInfo culture, out DateTime result)
        {
            var formats = GetDateTimeFormats(culture);
            // Exact parsing: input must match one of the listed patterns in the given culture,
            // otherwise false with result set to default.
            return DateTime.TryParseExact(input, formats, culture, DateTimeStyles.None, out result);
        }

        /// <summary>
        /// Date formats handled by the application in csv or excel. Be aware that only US and FR are supported. By default will use US format
        /// </summary>
        /// <returns></returns>
        private static string[] GetDateTimeFormats(CultureInfo culture)
        {
            // Any French-language culture (fr-FR, fr-CA, ...) uses day-first; every other culture
            // falls back to month-first US layouts.
            if (culture.TwoLetterISOLanguageName == "fr")
            {
                return new[] { "dd/MM/yyyy", "dd/MM/yyyy H:mm:ss", "dd/MM/yyyy HH:mm:ss"};
            }
            return new[] { "MM/dd/yyyy", "MM/dd/yyyy H:mm:ss", "MM/dd/yyyy HH:mm:ss"};
        }

        /// <summary>
        ///     Return the greatest date of a collection (non nullable)
        /// </summary>
        /// <param name="dates"></param>
        /// <returns></returns>
        public static DateTime? Max(params DateTime?[] dates)
        {
            // Null entries are skipped; returns null when the array is empty or holds only nulls.
            DateTime? maxDate = null;
            foreach (var date in dates)
            {
                if (date.HasValue)
                {
                    if (maxDate == null || date.Value > maxDate)
                    {
                        maxDate = date;
                    }
                }
            }
            return maxDate;
        }

        public static string FormatToLightDisplay(DateTime? dataTime)
        {
            var result = string.Empty;
			if(dataTime.HasValue)
			{
				// Day-first two-digit year regardless of culture, e.g. 2024-03-07 gives
				// "07/03/24"; null gives an empty string.
				result =  dataTime.Value.ToString("dd/MM/yy");
			}
            return result;
        }

    }
}
