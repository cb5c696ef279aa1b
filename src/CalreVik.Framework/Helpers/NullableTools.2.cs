/*
 * Helpers for nullable value types: one prints a value with a fallback text, and the other
 * converts a string to a nullable value that is null whenever conversion fails.
 */
using System;


namespace CalreVik.Framework.Helpers
{
    public static class NullableTools
    {
        public static string SafeToString<T>(T? value, string fallback = "null") where T : struct
        {
            if (value == null)
            {
                return fallback;
            }

            // Uses the value's own ToString, so numbers and dates follow the current culture.
            return value.Value.ToString();
        }


        #region String parser

        /// <summary>
        /// Parse a string as a nullable and return null if the string is null or
        /// if it fails to parse (instead of throwing an exception).
        /// This methids is never supposed to fail.
        /// Found there: https://codereview.stackexchange.com/a/22471
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        public static TSource? TryParse<TSource>(this string input) where TSource : struct
        {
            try
            {
                // "12".TryParse<int>() gives 12, while "abc" or null throws inside ChangeType and
                // comes back as null.
                return (TSource?) Convert.ChangeType(input, typeof(TSource));
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion
    }
}
