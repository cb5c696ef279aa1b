/*
 * Converts procedure languages to and from text. None turns into an empty string, and any other
 * value uses its enum name. Parsing ignores letter case and returns None for null or empty input.
 * Enum.TryParse also accepts numeric text, so "3" gives Java. Any other unparseable text throws
 * ArgumentException.
 */
using System;

namespace CalreVik.Connectivity.Models.Cartography.Constants;

public enum ProcedureLanguageEnum
{
    None = 0,
    Sql = 1,
    Javascript = 2,
    Java = 3,
    Python = 4,
    Scala = 5
}

public static class ProcedureLanguageEnumExtensions
{
    public static string ProcedureLanguageEnumToString(this ProcedureLanguageEnum value)
    {
        if (value == ProcedureLanguageEnum.None)
            return string.Empty;
        return value.ToString() ?? "";
    }

    public static ProcedureLanguageEnum StringToProcedureLanguageEnum(string value)
    {
        if (string.IsNullOrEmpty(value))
            return ProcedureLanguageEnum.None;

        if (Enum.TryParse(value, true, out ProcedureLanguageEnum parsedValue))
        {
            return parsedValue;
        }

        throw new ArgumentException("Invalid value for ProcedureLanguageEnum: " + value);
    }
}
