/*
 * Converts table element kinds to and from text. On output, None becomes an empty string and other
 * kinds use their enum names. On input, null or empty gives None.
 */
using System;

namespace CalreVik.Connectivity.Models.Cartography.Constants
{
    public enum TableElementTypeEnum
    {
        None = 0,
        Table = 1,
        View = 2,
        MaterializedView = 3,
        Synonym = 4,
        Stream = 5,
        ScalarFunction = 6,
        TableFunction = 7,
        AggregateFunction = 8,
        WindowFunction = 9
    }

    public static class TableElementTypeEnumExtensions
    {
        public static string TableElementTypeToString(this TableElementTypeEnum value)
        {
            // Enum names have no spaces, so MaterializedView comes out as "MaterializedView".
            return value == TableElementTypeEnum.None ? string.Empty : value.ToString();
        }

        public static TableElementTypeEnum StringToTableElementType(string value)
        {
            if (string.IsNullOrEmpty(value))
                return TableElementTypeEnum.None;

            // Input is lower-cased before matching, so "VIEW" and "View" both give View.
            // Multi-word kinds need a single space, as in "scalar function". Only the seven
            // spellings listed here are accepted, and all other text throws ArgumentException.
            return value.ToLower() switch
            {
                "table" => TableElementTypeEnum.Table,
                "view" => TableElementTypeEnum.View,
                "materialized view" => TableElementTypeEnum.MaterializedView,
                "synonym" => TableElementTypeEnum.Synonym,
                "stream" => TableElementTypeEnum.Stream,
                "scalar function" => TableElementTypeEnum.ScalarFunction,
                "table function" => TableElementTypeEnum.TableFunction,
                _ => throw new ArgumentException("Invalid value: " + value)
            };
        }
    }
}
