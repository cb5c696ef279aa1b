/*
 * Defines string constants used as parameter keys, grouped into regions by connector family: base
 * connection settings, CSV, Talend, Genio, AllomData, Tableau and BI including Power BI, plus one
 * timeout key outside any region. The class holds no state and no methods, and callers read the
 * values directly.
 */
using System;

namespace CalreVik.Connectivity.Common.Constants
{
	/// <summary>
	/// Members are const, so each compiled caller gets its own copy of the values, and changing a
	/// value means rebuilding those callers too.
	/// </summary>
	public static class ParameterKeys
	{
		#region BASE
		/// <summary>
		/// The string value is the key, not the member name, and some differ from their names in
		/// case or spelling, such as Warehouse ("WareHouse"), UID ("Uid") and Limits ("Limit").
		/// </summary>
		public const string Instance = "Instance";
		public const string Login = "Login";
		public const string Password = "Password";
		public const string Schema = "Schema";
		public const string Account = "Account";
		public const string Role = "Role";
		public const string Server = "Server";
		public const string Warehouse = "WareHouse";
		public const string Site = "Site";
		public const string ServerProtocol = "SserverProtocol";

		public const string Port = "Port";
		public const string PortCMS = "PortCMS";
		public const string PortRESTFull = "PortRESTFull";
		public const string UID = "Uid";
		public const string DatabaseName = "DatabaseName";
		public const string Address = "Address";
		public const string Authentication = "Authentication";
		public const string DynamicParameter = "DynamicParameter";
		#endregion

		#region CSV
		public const string Path = "Path";
		public const string MappingColumn = "MappingColumn";
		public const string SeparatorColumn = "SeparatorColumn";
		public const string HeaderColumn = "HeaderColumn";

		public const string AutoMappingColumn = "AutoMappingColumn";
		public const string Delimiter = "Delimiter";
		#endregion

		#region TALEND
		public const string Language = "Language";
		#endregion

		#region GENIO
		public const string AssociationDefinition = "AssociationDefinition";
		public const string MetadataType = "MetadataType";
		public const string Project = "Project";
		public const string ProjectId = "ProjectId";
		public const string Url = "Url";
		public const string Version = "Version";
		public const string TypeTable = "TypeTable";
		public const string CreateParentOption = "CreateParentOption";
		#endregion

		#region AllomData
		public const string MetadataTypeAncestry = "MetadataTypeAncestry";
		public const string AssociationDefinitionAncestries = "AssociationDefinitionAncestries";
		#endregion

		#region Tableau
		public const string Limits = "Limit";
		#endregion

		#region BI
		public const string DocumentId = "DocumentId";
		public const string RepositoryId = "RepositoryId";

		public const string PropertiesPath = "PropertiesPath";
		//Power BI
		public const string ApplicationId = "ApplicationId";
		public const string WorkSpaceId = "WorkSpaceId";
		public const string IsDataSourceImport = "IsDataSourceImport";
		public const string AuthenticationTypeTableau = "AuthenticationTypeTableau";
		public const string ClientSecret = "ClientSecret";
		public const string TenantId = "TenantId";
		#endregion

		/// <summary>
		/// This key sits outside every region, so it is not tied to one connector family.
		/// </summary>
		public const string TimeOut = "TimeOut";
	}
}
