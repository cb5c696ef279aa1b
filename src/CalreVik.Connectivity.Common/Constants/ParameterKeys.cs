/*
 * Defines the string keys that name connection and import parameters, along with the kinds of
 * Snowflake authentication. Only the string values are matched, so a constant's value, including
 * its exact spelling and casing, is what other code relies on. Changing a value breaks the match
 * with any data stored under the old text, while renaming a constant changes nothing at run time.
 */
namespace CalreVik.Connectivity.Common.Constants
{
    /// <summary>
    /// Several values differ from their constant names, so look up the string and not the
    /// identifier when searching stored parameters.
    /// </summary>
    public static class ParameterKeys
    {
        public const string Instance = "Instance";
        public const string Login = "Login";
        public const string Password = "Password";
        public const string Schema = "Schema";
        public const string Account = "Account";
        public const string Role = "Role";
        public const string Server = "Server";
        /// <summary>
        /// Uppercase H in the value, unlike the constant name; matches that are case sensitive need
        /// "WareHouse".
        /// </summary>
        public const string Warehouse = "WareHouse";
        public const string Site = "Site";
        public const string ServerProtocol = "SserverProtocol";
        public const string Port = "Port";
        public const string PortCMS = "PortCMS";
        public const string PortRESTFull = "PortRESTFull";
        public const string UID = "Uid";
        public const string DatabaseName = "DatabaseName";
        public const string DatabaseNameList = "DatabaseNameList";
        public const string Address = "Address";
        public const string Authentication = "Authentication";
        public const string DynamicParameter = "DynamicParameter";
        public const string Path = "Path";
        public const string MappingColumn = "MappingColumn";
        public const string SeparatorColumn = "SeparatorColumn";
        public const string HeaderColumn = "HeaderColumn";
        public const string AutoMappingColumn = "AutoMappingColumn";
        public const string Delimiter = "Delimiter";
        public const string Language = "Language";
        public const string AssociationDefinition = "AssociationDefinition";
        public const string MetadataType = "MetadataType";
        public const string Project = "Project";
        public const string ProjectId = "ProjectId";
        public const string Url = "Url";
        public const string Version = "Version";
        public const string TypeTable = "TypeTable";
        public const string CreateParentOption = "CreateParentOption";
        public const string MetadataTypeAncestry = "MetadataTypeAncestry";
        public const string AssociationDefinitionAncestries = "AssociationDefinitionAncestries";
        /// <summary>
        /// The value is singular ("Limit") even though the constant name is plural; in the same
        /// way, SAS maps to "SASToken" and UID maps to "Uid".
        /// </summary>
        public const string Limits = "Limit";
        public const string DocumentId = "DocumentId";
        public const string RepositoryId = "RepositoryId";
        public const string PropertiesPath = "PropertiesPath";
        public const string Configuration = "Configuration";
        public const string ApplicationId = "ApplicationId";
        public const string WorkSpaceId = "WorkSpaceId";
        public const string IsDataSourceImport = "IsDataSourceImport";
        public const string AuthenticationTypeTableau = "AuthenticationTypeTableau";
        public const string ClientId = "ClientId";
        public const string ClientSecret = "ClientSecret";
        public const string TenantId = "TenantId";
        public const string TimeOut = "TimeOut";
        public const string SAS = "SASToken";
        public const string ClientEmail = "ClientEmail";
        public const string HostingType = "HostingType";
        public const string AuthenticationTypeSnowflake = "AuthenticationTypeSnowflake";
        public const string TokenPat = "TokenPat";
        public const string PrivateKey = "PrivateKey";
        public const string PrivateKeyPwd = "PrivateKeyPwd";
        public const string Scope = "Scope";
        public const string TokenEndPoint = "TokenEndPoint";
        public const string ElementType = "ElementType";
        public const string UseTimestamp = "UseTimestamp";
        public const string TimestampFormatFile = "TimestampFormatFile";
        public const string TimestampFormatFolder = "TimestampFormatFolder";
        public const string TechnologyTable = "TechnologyTable";
        public const string ImportFlowTableModelJson = "ImportFlowTableModelJson";
        /// <summary>
        /// Each of these four filter values is a ScheduleFilterTypeKeys value followed by a
        /// ScheduleFilterOperatorKeys value. For example, ElementInSchema plus Include gives
        /// "ElementInSchemaInclude", and Schema plus Exclude gives "SchemaExclude". Keep the two
        /// sets in step if either one changes.
        /// </summary>
        public const string ElementInSchemaFilterInclude = "ElementInSchemaInclude";
        public const string ElementInSchemaFilterExclude = "ElementInSchemaExclude";
        public const string SchemaFilterInclude = "SchemaInclude";
        public const string SchemaFilterExclude = "SchemaExclude";
        public const string Cluster = "Cluster";
        public const string AppName = "AppName";
        public const string WorkSchema = "WorkSchema";
        public const string IsEncrypt = "IsEncrypt";
        
    }

    /// <summary>
    /// Names the Snowflake authentication kinds as whole strings, with spaces and mixed casing,
    /// such as "Snowflake Jwt". They are not enum members, so a value that does not match is not
    /// rejected here.
    /// </summary>
    public static class SnowflakeAuthentificationType
    {
        public const string Snowflake = "Snowflake";
        public const string SnowflakeJwt = "Snowflake Jwt";
        public const string OAuth = "OAuth";
        public const string ProgrammaticAccessTokens = "Programmatic access tokens";
    }

}
