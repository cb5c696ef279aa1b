/*
 * Maps separator names to characters: Comma to ',' (44), Tab to tab (9), Semicolon to ';' (59) and
 * Space to ' ' (32). Other has no entry, so indexing the dictionary with it throws
 * KeyNotFoundException.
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
        public static Dictionary<string, Char> Separator = new Dictionary<string, char> { { Comma, Convert.ToChar(44) }, { Tab, Convert.ToChar(9) }, { Semicolon, Convert.ToChar(59) }, { Space, Convert.ToChar(32) },};
    }
}
