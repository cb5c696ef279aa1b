/*
 * Parses a string of decimal digits into a long, with no sign, whitespace or culture handling.
 */
using System;

namespace CalreVik.Framework.Helpers
{
    public static class LongTools
    {
        /// <summary>
        /// Parse int64 string as fast as possible.
        /// Found here : https://stackoverflow.com/a/3029115
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static long LongParseFast(string value)
        {
            char n;
            int i;

            long result = 0;
            for (i = 0; i < value.Length; i++)
            {
                n = value[i];
                // ':' is the character right after '9', so only 0-9 pass, and a sign or space
                // throws.
                if (n >= '0' && n < ':')
                {
                    // Each digit shifts the total left one place, so "123" goes 1, 12, 123. An
                    // empty string gives 0.
                    result = 10 * result + (n - '0');
                }
                else
                {
                    throw new FormatException(string.Format("'{0}' was not a valid digit", n));
                }
            }

            return result;
        }
    }
}
