/*
 * Lists controller names as plain strings, each value identical to its constant name, so the name
 * is also the literal text. Several names share text with AreaKeys, such as Dashboard and
 * ImpactAnalysis, and with ApplicationSettingsCategoriesKeys, such as ImpactAnalysis. Each class
 * holds its own copy, so changing one does not change the others.
 */
namespace CalreVik.Contracts.Constants.RouteKeys
{
    public static class ControllerKeys
    {
        public const string Dashboard = "Dashboard";
        public const string Home = "Home";
        public const string FullTextSearch = "FullTextSearch";
        public const string AdvancedSearch = "AdvancedSearch";
        /// <summary>
        /// ImpactAnalysis, AnalysisReport and ImpactAnalysisManagement are three distinct names;
        /// the last sits further down with the other Management controllers.
        /// </summary>
        public const string ImpactAnalysis = "ImpactAnalysis";
        public const string AnalysisReport = "AnalysisReport";
        public const string PortalMetadata = "PortalMetadata";
        public const string PortalAssociation = "PortalAssociation";
        public const string Metadata = "Metadata";
        public const string Association = "Association";
        public const string UserComments = "UserComments";
        public const string WorkflowsFilter = "WorkflowsFilter";
        public const string DataQualityManagement = "DataQualityManagement";
        public const string ImpactAnalysisManagement = "ImpactAnalysisManagement";
        public const string TasksManagement = "TasksManagement";
        public const string Visualization = "Visualization";

        /// <summary>
        /// These import names each end in CsvImport, and ResultsCsvImport keeps that suffix after a
        /// Results prefix.
        /// </summary>
        public const string MetadataCsvImport = "MetadataCsvImport";
        public const string AssociationCsvImport = "AssociationCsvImport";
        public const string DataQualityCsvImport = "DataQualityCsvImport";
        public const string MetadataTranslationsCsvImport = "MetadataTranslationsCsvImport";
        public const string ResultsCsvImport = "ResultsCsvImport";

        /// <summary>
        /// The Schedule names build on one stem: Schedule, ScheduleHistory, ScheduleHistoryDetail
        /// and ScheduleByTechnology, plus ScheduleAgents further down.
        /// </summary>
        public const string Schedule = "Schedule";
        public const string ScheduleHistory = "ScheduleHistory";
        public const string ScheduleHistoryDetail = "ScheduleHistoryDetail";
        public const string ScheduleByTechnology = "ScheduleByTechnology";
        public const string Tag = "Tag";
        public const string DashboardStatistics = "DashboardStatistics";
        /// <summary>
        /// Domains, DomainGroups, Users, UserGroups and Roles are plural, unlike the singular Tag
        /// above.
        /// </summary>
        public const string Domains = "Domains";
        public const string DomainGroups = "DomainGroups";
        public const string Users = "Users";
        public const string UserGroups = "UserGroups";
        public const string Roles = "Roles";
        public const string MetadataStructure = "MetadataStructure";
        public const string MetadataTypesOrder = "MetadataTypesOrder";
        public const string AssociationDefinitions = "AssociationDefinitions";
        public const string Workflows = "Workflows";
        public const string Languages = "Languages";
        public const string CustomInterface = "CustomInterface";
        public const string ListOfValues = "ListOfValues";
        /// <summary>
        /// ValueListChoicesOrder and MetadataTypesOrder are the two Order names, each separate from
        /// ListOfValues and MetadataStructure.
        /// </summary>
        public const string ValueListChoicesOrder = "ValueListChoicesOrder";
        public const string TagsCustomization = "TagsCustomization";
        public const string PortalPersonalization = "PortalPersonalization";
        public const string Licenses = "Licenses";
        public const string ApplicationSettings = "ApplicationSettings";
        public const string ScheduleAgents = "ScheduleAgents";
        public const string LogViewer = "LogViewer";
        public const string SecurityOverview = "SecurityOverview";
        public const string MetaModel = "MetaModel";
        /// <summary>
        /// Administration matches AreaKeys.Administration in text, so the area and the controller
        /// share the same word.
        /// </summary>
        public const string Administration = "Administration";
        public const string Integrity = "Integrity";
        public const string DataMaintenance = "DataMaintenance";
    }
}
