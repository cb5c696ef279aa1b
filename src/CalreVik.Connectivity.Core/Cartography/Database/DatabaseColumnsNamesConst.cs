/*
 * Holds the column and key names used when reading rows returned by database catalog queries,
 * grouped by the kind of object they describe. Each member is a string constant, so it is baked
 * into any code that uses it at compile time. Most values are upper case, but the routine name and
 * all grant-privilege values are lower case, and Database, ForeignKey and PrimaryKey are mixed
 * case. Wherever a lookup compares names by exact case, the value has to match the source's casing
 * exactly.
 */
namespace CalreVik.Connectivity.Core.Cartography.Database
{
    public class DatabaseColumnsNamesConst
    {
        #region Schema, Database

        public const string TableName = "TABLE_NAME";

        public const string TableSchema = "TABLE_SCHEMA";

        public const string TableComment = "TABLE_COMMENT";

        public const string SynonymName = "SYNONYM_NAME";

        public const string Name = "NAME";

        public const string FunctionName = "FUNCTION_NAME";

        public const string DatabaseName = "DATABASE_NAME";

        public const string SchemaName = "SCHEMA_NAME";

        public const string ProcedureName = "PROCEDURE_NAME";

        public const string IsSecure = "IS_SECURE";

        public const string ParentName = "PARENT_NAME";

        public const string ViewName = "VIEW_NAME";
        #endregion Schema, Database

        #region Column
        public const string ColumnName = "COLUMN_NAME";

        public const string Comment = "COMMENT";

        public const string Comments = "COMMENTS";

        public const string Definition = "DEFINITION";

        /// <summary>
        /// The member is named CreationDate, but the column it reads is CREATE_TIME, so searches by
        /// value must use the latter.
        /// </summary>
        public const string CreationDate = "CREATE_TIME";

        public const string NumericPrecision = "NUMERIC_PRECISION";

        public const string NumericScale = "NUMERIC_SCALE";

        public const string OrdinalPosition = "ORDINAL_POSITION";

        public const string DataType = "DATA_TYPE";

        public const string CharacterMaximumLength = "CHARACTER_MAXIMUM_LENGTH";

        public const string IsNullable = "IS_NULLABLE";

        public const string ColumnComment = "COLUMN_COMMENT";

        /// <summary>
        /// Mixed case, unlike the other column names in this region.
        /// </summary>
        public const string Database = "Database";

        #endregion Column

        #region Routine

        /// <summary>
        /// Lower case, unlike the other routine columns in this region.
        /// </summary>
        public const string RoutineName = "routine_name";

        public const string RoutineDefinition = "ROUTINE_DEFINITION";

        public const string RoutineComment = "ROUTINE_COMMENT";

        #endregion Routine

        #region View

        public const string ViewDefinition = "VIEW_DEFINITION";

        #endregion View

        #region ForeignKey

        /// <summary>
        /// The member name is spelled ContraintName while its value is the usual CONSTRAINT_NAME.
        /// </summary>
        public const string ContraintName = "CONSTRAINT_NAME";

        /// <summary>
        /// ForeignKey and PrimaryKey hold their own names as values, in mixed case.
        /// </summary>
        public const string ForeignKey = "ForeignKey";

        public const string PrimaryKey = "PrimaryKey";

        #endregion ForeignKey
        #region GrantPrivileges

        /// <summary>
        /// Every value in this region is lower case.
        /// </summary>
        public const string Property = "property";

        public const string PropertyValue = "property_value";

        public const string ObjectKind = "object_kind";

        public const string ParentEntity = "parent_entity";

        public const string ObjectName = "object_name";

        public const string Privilege = "privilege";

        #endregion GrantPrivileges
    }
}
