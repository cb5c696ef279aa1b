/*
 * Defines the string keys that name application features, grouped under comment headers:
 * management, portal access, security, imports, customization, settings and administration
 * information. Each member is a compile-time const, so its value is copied into every assembly
 * that reads it, and a changed value reaches that assembly only after it is rebuilt. Code that
 * compares keys sees only the stored string, and that string often differs from the member name.
 * CSV imports use a Csv_ prefix, customization uses Custom_, and database, ETL and visualization
 * sources carry no group prefix at all.
 */
using System.Diagnostics.CodeAnalysis;

namespace CalreVik.Contracts.Constants.ApplicationFeatures;

#pragma warning disable format
[SuppressMessage("ReSharper", "InconsistentNaming")]
public static class ApplicationFeaturesKeys
{
    public const string Development = "Development";

    ///management

    public const string Management_WorkflowManagement = "Management_WorkflowManagement";
    public const string Management_UserCommentsManagement = "Management_UserCommentsManagement";
    public const string Management_DataQualityManagement = "Management_DataQualityManagement";
    public const string Management_ImpactAnalysisManagement = "Management_ImpactAnalysisManagement";
    public const string Management_Tasks = "Management_Tasks";
    /// <summary>
    /// nameof yields the member's own identifier, so this value is
    /// "Management_Administration_Tasks"; renaming the member silently changes the stored key as
    /// well.
    /// </summary>
    public const string Management_Administration_Tasks = nameof(Management_Administration_Tasks);

    ///portal

    public const string Documentation_Visualization = "Documentation_Visualization";
    public const string FunctionalityAccess_ReadUserComments = "FunctionalityAccess_ReadUserComments";
    public const string FunctionalityAccess_PostUserComments = "FunctionalityAccess_PostUserComments";
    public const string FunctionalityAccess_ShowHistory = nameof(FunctionalityAccess_ShowHistory);
    /// <summary>
    /// The value leaves out the "User" that appears in the member name, so the stored key reads
    /// "FunctionalityAccess_ReadDataQuality", and a search for the member name's text will not find
    /// it in data.
    /// </summary>
    public const string FunctionalityAccess_ReadUserDataQuality = "FunctionalityAccess_ReadDataQuality";
    public const string FunctionalityAccess_AdvancedModule = "FunctionalityAccess_AdvancedModule";
    public const string FunctionalityAccess_Portal = "FunctionalityAccess_Portal";
    public const string FunctionalityAccess_ImpactAnalysisPublish = "FunctionalityAccess_ImpactAnalysisPublish";
    public const string FunctionalityAccess_ImpactAnalysisDelete = "FunctionalityAccess_ImpactAnalysisDelete";
    public const string FunctionalityAccess_CreateAndAssignTasks = nameof(FunctionalityAccess_CreateAndAssignTasks);
    public const string FunctionalityAccess_ReadMetadataTasks = nameof(FunctionalityAccess_ReadMetadataTasks);
    public const string FunctionalityAccess_TagCreation = nameof(FunctionalityAccess_TagCreation);
    public const string FunctionalityAccess_TagAssignment = nameof(FunctionalityAccess_TagAssignment);
    public const string FunctionalityAccess_TagInPortal = nameof(FunctionalityAccess_TagInPortal);



    ///Security

    public const string Security_Domains = "Security_Domains";
    public const string Security_Groups = "Security_Groups";
    public const string Security_Roles = "Security_Roles";
    public const string Security_Users = "Security_Users";
    public const string Security_Statistics = "Security_Statistics";

    ///Import

    /// csv

    public const string Import_CSVMetadata = "Csv_Metadata";
    public const string Import_CSVAssociations = "Csv_Association";
    public const string Import_CSVDataQuality = "Csv_DataQuality";
    public const string Import_CSVMetadataTranslations = "Csv_MetadataTranslations";
    public const string Import_CSVResults = "Import_CSVResults";

    ///csv automatic

    public const string Import_Csv_DataQuality_Automatic = "Csv_DataQuality_Automatic";
    public const string Import_Csv_Metadata_Automatic = "Csv_Metadata_Automatic";
    public const string Import_Csv_Association_Automatic = "Csv_Association_Automatic";
    public const string Import_Csv_MetadataTranslations_Automatic = "Csv_MetadataTranslations_Automatic";

    /// Bdd

    public const string Import_Bdd_Oracle = "Oracle";
    public const string Import_Bdd_SqlServer = "SqlServer";
    public const string Import_Bdd_DB2 = "DB2";
    public const string Import_Bdd_Hive = "Hive";
    public const string Import_Bdd_MongoDB = "MongoDB";
    public const string Import_Bdd_PostgreSQL = "PostgreSQL";
    public const string Import_Bdd_Snowflake = "Snowflake";
    public const string Import_Bdd_Teradata = "Teradata";
    public const string Import_Bdd_Vectorwise = "Vectorwise";
    public const string Import_Bdd_SybaseIQ = "SybaseIQ";



    /// Etl

    public const string Import_Etl_Talend = "Talend";
    public const string Import_Etl_Genio = "Genio";
    public const string Import_Etl_ODI = "ODI";
    public const string Import_Etl_Datastage = "Datastage";
    public const string Import_Etl_Informatica = "Informatica";
    public const string Import_Etl_PLSQL = "PLSQL";
    public const string Import_Etl_SAPDS = "SAPDS";
    public const string Import_Etl_SSIS = "SSIS";
    public const string Import_Etl_Stambia = "Stambia";
    public const string Import_Etl_TransacSql = "TransacSql";


    /// DataVisualization
    public const string Import_DataVisualization_SAPBIDocument = "SAPBIDocument";
    public const string Import_DataVisualization_SAPBIUnivers = "SAPBIUnivers";
    public const string Import_DataVisualization_SAPBIIdt = "SAPBIIdt";
    public const string Import_DataVisualization_Microstrategy = "Microstrategy";
    public const string Import_DataVisualization_Qlikview = "Qlikview";
    public const string Import_DataVisualization_SSRS = "SSRS";
    public const string Import_DataVisualization_Tableau = "Tableau";
    public const string Import_DataVisualization_PowerBi = "PowerBi";



    ///Administration

    /// Customization

    public const string Customization_Metadata = "Custom_Metadata";
    public const string Customization_Association = "Custom_Association";
    public const string Customization_Language = "Custom_Language";
    public const string Customization_Interface = "Custom_Interface";
    public const string Customization_WorkFlow = "Custom_WorkFlow";
    public const string Customization_ListOfValues = "Custom_ListOfValues";
    public const string Customization_Portal = "Custom_Portal";
    public const string Customization_Tag = nameof(Customization_Tag);
    public const string Customization_HelpComplement = nameof(Customization_HelpComplement);


    ///Settings

    public const string Settings_Licence = "Settings_Licence";
    public const string Settings_MailServer = "Settings_MailServer";
    public const string Settings_LDAP = "Settings_LDAP";
    public const string Settings_Attachments = "Settings_Attachments";
    public const string Settings_Notifications = "Settings_Notifications";
    public const string Settings_Portal = nameof(Settings_Portal);
    public const string Settings_ScheduleAgents = nameof(Settings_ScheduleAgents);
    public const string Settings_SsoAuthentication = nameof(Settings_SsoAuthentication);

    ///Informations

    public const string Administration_Information_Logs = "Administration_Information_Logs";
    public const string Administration_Information_GraphSecurity = "Administration_Information_GraphSecurity";
    public const string Administration_Information_MetaModels = "Administration_Information_MetaModels";
    public const string Administration_Information_TreeSecurity = nameof(Administration_Information_TreeSecurity);

    ///Advanced

    public const string Administration_Advanced = nameof(Administration_Advanced);
}
#pragma warning restore format
