/*
 * Builds random strings of uppercase letters and digits from one shared Random, seeded once when
 * the type loads.
 */
using System;
using System.Text;

namespace CalreVik.Framework.Helpers
{
    public static class StringGenerationTools
    {
        private static readonly Random Random = new Random();

        /// <summary>
        /// Generates a random string with a given length. From this: https://stackoverflow.com/a/1344242 
        /// </summary>
        /// <param name="length">The length.</param>
        /// <returns></returns>
        public static string GenerateRandomString(int length)
        {
            const string validCharacters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            var builder = new StringBuilder(length);
            for (var i = 0; i < length; ++i)
            {
                // Next(36) yields an index from 0 to 35 for each character, and a length of 0
                // gives an empty string.
                builder.Append(validCharacters[Random.Next(validCharacters.Length)]);
            }
            return builder.ToString();
        }

    }
}
