/*
 * Names the CSV separator options and maps four of them to their characters, built from character
 * codes.
 */
using System;
using System.Collections.Generic;

namespace CalreVik.Contracts.Constants.CsvSeparator
{
    public static class CsvSeparators
    {
        public const string Comma = "Comma";
        public const string Tab = "Tab";
        public const string Semicolon = "Semicolon";
        public const string Space = "Space";
        public const string Other = "Other";

        /// <summary>
        /// Other has no entry, so reading Separator[Other] throws KeyNotFoundException; that option
        /// needs TryGetValue or ContainsKey.
        /// </summary>
        public static Dictionary<string, char> Separator = new Dictionary<string, char>
        {
            {Comma, Convert.ToChar(44)},
            {Tab, Convert.ToChar(9)},
            {Semicolon, Convert.ToChar(59)},
            {Space, Convert.ToChar(32)}
        };
    }
}
