/*
 * Holds the fixed column and key names used when reading MySQL metadata. Most match
 * INFORMATION_SCHEMA column names in upper case, while a few use other casing, so callers must
 * pass each value exactly as written.
 */
namespace CalreVik.Connectivity.MySQL
{
    /// <summary>
    /// Each member is a compile-time constant, so its value is copied into calling code at build
    /// time, and a change here only reaches callers that are rebuilt.
    /// </summary>
    public static class ColumnNameConsts
    {
        public const string TableName = "TABLE_NAME";
        public const string TableSchema = "TABLE_SCHEMA";
        public const string TableComment = "TABLE_COMMENT";
        public const string NumericPrecision = "NUMERIC_PRECISION";
        public const string NumericScale = "NUMERIC_SCALE";
        public const string OrdinalPosition = "ORDINAL_POSITION";
        public const string DataType = "DATA_TYPE";
        public const string CharacterMaximumLength = "CHARACTER_MAXIMUM_LENGTH";
        public const string IsNullable = "IS_NULLABLE";
        public const string ColumnName = "COLUMN_NAME";
        public const string ColumnComment = "COLUMN_COMMENT";
        public const string SchemaName = "SCHEMA_NAME";
        public const string Database = "Database";
        /// <summary>
        /// Unlike most neighbours this value is lower case, so any casing change alters the exact
        /// key string callers look up.
        /// </summary>
        public const string RoutineName = "routine_name";
        public const string RoutineDefinition = "ROUTINE_DEFINITION";
        public const string RoutineComment = "ROUTINE_COMMENT";
        public const string ViewDefinition = "VIEW_DEFINITION";
        public const string ContraintName = "CONSTRAINT_NAME";
        public const string ForeignKey = "ForeignKey";
        public const string PrimaryKey = "PrimaryKey";
    }
}
