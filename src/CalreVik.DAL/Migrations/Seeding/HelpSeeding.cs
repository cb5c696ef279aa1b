/*
 * Seeds the database with default help text for application pages, each page keyed by an area,
 * controller and action triple. InnerExecute first sets up two translation groups. It then runs a
 * fixed sequence of section methods, some of which fan out into smaller ones, and every leaf ends
 * in GetOrCreateHelpRecord. That helper finds or builds a HelpRecord, stores the French text as
 * its DefaultHelp and saves it through the injected repository. It then has UpdateLabels reconcile
 * the French and English labels in the translation store. A rerun with the same texts leaves
 * DefaultHelp and UpdateTime untouched, and writes no translation when the stored labels already
 * match both texts.
 */
using NLog;
using CalreVik.Contracts.Resources.Help;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Contracts.Constants;
using RouteKeys = CalreVik.Contracts.Constants.RouteKeys;

namespace CalreVik.DAL.Migrations.Seeding
{
    /// <summary>
    /// Help seeding
    /// </summary>
    public class HelpSeeding : DataSeedingBase
    {
        /// <summary>
        /// The help record lookup by controller, action and area happens in
        /// GetHelpRecordByControllerAndAction, and the save happens in GetOrCreateHelpRecord.
        /// </summary>
        private readonly IHelpRecordRepository _helpRecordRepository;
        /// <summary>
        /// Translation store access: it creates the groups in InnerExecute, supplies the French and
        /// English language values and label lookups used by UpdateLabels, and writes the combined
        /// French/English translation for a record.
        /// </summary>
        private readonly ITranslationSeedingOperations _translationSeedingOperations;

        /// <summary>
        /// Static class-scoped NLog logger shared by all instances; it writes one Info line per
        /// seeded triple, saying whether the record was found or newly built.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Receives the context provider for the base class and the two collaborators the seeding
        /// steps use; nothing is called here, so all database work waits until InnerExecute runs.
        /// </summary>
        public HelpSeeding(Model.CalreVikContextProvider contextProvider,
                           IHelpRecordRepository helpRecordRepository,
                           ITranslationSeedingOperations translationSeedingOperations)
            : base(contextProvider)
        {
            _helpRecordRepository = helpRecordRepository;
            _translationSeedingOperations = translationSeedingOperations;
        }

        /// <summary>
        /// Execution of the seeding
        /// </summary>
        protected override void InnerExecute()
        {
            // The group key "Entities.Help" must stay identical to the literal used by both
            // lookups in UpdateLabels, or the label reads would target a different group than the
            // one set up here; both groups are set up before any help record is written.
            _translationSeedingOperations.GetOrCreateGroup("Entities.Help", "Translations for help", _translationSeedingOperations.GetTypeEntities(), true);
            _translationSeedingOperations.GetOrCreateGroup("Entities.HelpComplement", "Translations for help complement", _translationSeedingOperations.GetTypeEntities(), true);

            // Sections share no state beyond the two injected collaborators, and each record
            // depends only on its own call. If two calls named the same triple, the later call's
            // texts would overwrite the earlier ones, provided the repository returns the record
            // the first call saved.
            DashboardHelp();
            SearchHelp();
            ImpactAnalysisHelp();
            PortalHelp();
            MarketplaceHelp();
            AdvancedModuleHelp();
            ManagementHelp();
            DocumentationHelp();
            ImportHelp();
            AdministrationHelp();
            TagsHelp();
            TechnicalHelp();
            PersonalSpaceHelp();
        }

        #region Override


        /// <summary>
        /// Reported to the seeding base through this override; nothing in this class reads it.
        /// </summary>
        public override int Priority => 70000;

        /// <summary>
        /// Classifies this seeder under SeedingClassCategories.Entities for the seeding base.
        /// </summary>
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;

        #endregion

        #region Home

        /// <summary>
        /// Home section: two records under different controllers. The statistics list record is
        /// seeded with a null area, so it is stored and looked up without an area rather than under
        /// "Dashboard".
        /// </summary>
        private void DashboardHelp()
        {
            GetOrCreateHelpRecord("Dashboard", "Index", "Dashboard", DefaultHelp.DashboardHelp_fr, DefaultHelp.DashboardHelp_en);
            GetOrCreateHelpRecord("DashboardStatistics", "MetadataList", null, DefaultHelp.MetadataListForStatisticsHelp_fr, DefaultHelp.MetadataListForStatisticsHelp_en);
        }
        #endregion

        #region Portal

        /// <summary>
        /// Portal section: six records, all in area "Portal", split between metadata pages (five
        /// actions on one controller) and an association page (one action).
        /// </summary>
        private void PortalHelp()
        {
            PortalMetadataHelp();
            PortalAssociationHelp();
        }

        /// <summary>
        /// All five share controller "PortalMetadata" and area "Portal", so only the action tells
        /// the records apart; a repeated action here would update the record created a few lines
        /// earlier.
        /// </summary>
        private void PortalMetadataHelp()
        {
            GetOrCreateHelpRecord("PortalMetadata", "RelatedMetadata", "Portal", DefaultHelp.RelatedMetadataHelp_fr, DefaultHelp.RelatedMetadataHelp_en);
            GetOrCreateHelpRecord("PortalMetadata", "PortalMetadataInstanceActionForParent", "Portal", DefaultHelp.PortalMetadataInstanceActionForParentHelp_fr, DefaultHelp.PortalMetadataInstanceActionForParentHelp_en);
            GetOrCreateHelpRecord("PortalMetadata", "MetadataInstanceCreateParent", "Portal", DefaultHelp.MetadataInstanceCreateParentHelp_fr, DefaultHelp.MetadataInstanceCreateParentHelp_en);
            GetOrCreateHelpRecord("PortalMetadata", "PortalMetadataInstanceAction", "Portal", DefaultHelp.PortalMetadataInstanceActionHelp_fr, DefaultHelp.PortalMetadataInstanceActionHelp_en);
            GetOrCreateHelpRecord("PortalMetadata", "MetadataInstanceCreateCard", "Portal", DefaultHelp.MetadataInstanceCreateCardHelp_fr, DefaultHelp.MetadataInstanceCreateCardHelp_en);
        }

        /// <summary>
        /// Single record for the portal association action page.
        /// </summary>
        private void PortalAssociationHelp()
        {
            GetOrCreateHelpRecord("PortalAssociation", "PortalAssociationInstanceAction", "Portal", DefaultHelp.PortalAssociationInstanceActionHelp_fr, DefaultHelp.PortalAssociationInstanceActionHelp_en);
        }

        #endregion

        #region MarketPlace

        /// <summary>
        /// Marketplace section: the landing page lives in area "DataMarketplace", while both
        /// search-controller records pass a null area and are keyed only by controller and action.
        /// </summary>
        private void MarketplaceHelp()
        {
            GetOrCreateHelpRecord("DataMarketplace", "Index", "DataMarketplace", DefaultHelp.MarketplaceHelp_fr, DefaultHelp.MarketplaceHelp_en);
            GetOrCreateHelpRecord("DataMarketplaceSearch", "MetadataSearchByContent", null, DefaultHelp.MarketplaceMetadataSearchResultsHelp_fr, DefaultHelp.MarketplaceMetadataSearchResultsHelp_en);
            GetOrCreateHelpRecord("DataMarketplaceSearch", "GetFilteredDataMarketplace", null, DefaultHelp.GetFilteredMarketplaceHelp_fr, DefaultHelp.GetFilteredMarketplaceHelp_en);
        }

        #endregion

        #region Advanced Module

        /// <summary>
        /// Advanced module section: five records in area "AdvancedModule", three for metadata pages
        /// and two for association pages.
        /// </summary>
        private void AdvancedModuleHelp()
        {
            AdvancedModuleMetadataHelp();
            AdvancedModuleAssociationHelp();
        }

        private void AdvancedModuleMetadataHelp()
        {
            GetOrCreateHelpRecord("Metadata", "MetadataInstanceAction", "AdvancedModule", DefaultHelp.MetadataInstanceActionHelp_fr, DefaultHelp.MetadataInstanceActionHelp_en);
            GetOrCreateHelpRecord("Metadata", "MetadataInstanceCreate", "AdvancedModule", DefaultHelp.MetadataInstanceCreateHelp_fr, DefaultHelp.MetadataInstanceCreateHelp_en);
            // Controller "MetadataGrid" differs from the two lines above, so this record is keyed
            // separately even though it sits in the metadata group.
            GetOrCreateHelpRecord("MetadataGrid", "ShowTypeServer", "AdvancedModule", DefaultHelp.ShowTypeServerHelp_fr, DefaultHelp.ShowTypeServerHelp_en);
        }

        private void AdvancedModuleAssociationHelp()
        {
            GetOrCreateHelpRecord("Association", "AssociationInstanceCreate", "AdvancedModule", DefaultHelp.AssociationInstanceCreateHelp_fr, DefaultHelp.AssociationInstanceCreateHelp_en);
            GetOrCreateHelpRecord("Association", "AssociationInstanceAction", "AdvancedModule", DefaultHelp.AssociationInstanceActionHelp_fr, DefaultHelp.AssociationInstanceActionHelp_en);
        }

        #endregion

        #region Management
        /// <summary>
        /// Management section: six pages, all stored under area "Organization". Four of them use
        /// action "Index", which stays unambiguous only because each pairs it with its own
        /// controller.
        /// </summary>
        private void ManagementHelp()
        {
            GetOrCreateHelpRecord("UserComments", "UserCommentsList", "Organization", DefaultHelp.UserCommentsManagementHelp_fr, DefaultHelp.UserCommentsManagementHelp_en);
            GetOrCreateHelpRecord("WorkflowsFilter", "MetadataInstancesByWorkflow", "Organization", DefaultHelp.WorkflowsManagementHelp_fr, DefaultHelp.WorkflowsManagementHelp_en);
            GetOrCreateHelpRecord("DataQualityManagement", "Index", "Organization", DefaultHelp.DataQualityManagementHelp_fr, DefaultHelp.DataQualityManagementHelp_en);
            GetOrCreateHelpRecord("ImpactAnalysisManagement", "Index", "Organization", DefaultHelp.ImpactAnalysisManagementHelp_fr, DefaultHelp.ImpactAnalysisManagementHelp_en);
            GetOrCreateHelpRecord("TasksManagement", "Index", "Organization", DefaultHelp.TasksManagementHelp_fr, DefaultHelp.TasksManagementHelp_en);
            GetOrCreateHelpRecord("RecycleBin", "Index", "Organization", DefaultHelp.RecycleBinHelp_fr, DefaultHelp.RecycleBinHelp_en);
        }
        #endregion

        #region Documentation

        /// <summary>
        /// The same "Visualization" controller carries two records, told apart by the "Index" and
        /// "ReportDetail" actions.
        /// </summary>
        private void DocumentationHelp()
        {
            GetOrCreateHelpRecord("Visualization", "Index", "Documentation", DefaultHelp.DocumentationVisualizationHelp_fr, DefaultHelp.DocumentationVisualizationHelp_en);
            GetOrCreateHelpRecord("Visualization", "ReportDetail", "Documentation", DefaultHelp.DocumentationReportVisualizationHelp_fr, DefaultHelp.DocumentationReportVisualizationHelp_en);
        }

        #endregion

        #region Import

        /// <summary>
        /// Import section: CSV pages first, then connectivity pages; every record in this branch
        /// uses area "Import".
        /// </summary>
        private void ImportHelp()
        {
            ImportCsvHelp();
            ConnectivityConnectionHelp();
        }

        /// <summary>
        /// Groups the CSV-related seeding into manual import pages, their mapping pages and
        /// schedule pages.
        /// </summary>
        private void ImportCsvHelp()
        {
            ManualCSVHelp();
            MappingManualCSVHelp();
            ScheduleHelp();
        }

        /// <summary>
        /// All four CSV import controllers here reappear in MappingManualCSVHelp with action
        /// "ReadFiles". Because the actions here differ ("Import", "AssociationImport",
        /// "DataQualityImport"), the two methods create separate records rather than overwriting
        /// each other.
        /// </summary>
        private void ManualCSVHelp()
        {
            GetOrCreateHelpRecord("MetadataCsvImport", "Import", "Import", DefaultHelp.MetadataCsvImportHelp_fr, DefaultHelp.MetadataCsvImportHelp_en);
            GetOrCreateHelpRecord("AssociationCsvImport", "AssociationImport", "Import", DefaultHelp.AssociationCsvImportHelp_fr, DefaultHelp.AssociationCsvImportHelp_en);
            GetOrCreateHelpRecord("DataQualityCsvImport", "DataQualityImport", "Import", DefaultHelp.DataQualityCsvImportHelp_fr, DefaultHelp.DataQualityCsvImportHelp_en);
            GetOrCreateHelpRecord("MetadataTranslationsCsvImport", "Import", "Import", DefaultHelp.MetadataTranslationsCsvImportHelp_fr, DefaultHelp.MetadataTranslationsCsvImportHelp_en);
            GetOrCreateHelpRecord("ResultsCsvImport", "Index", "Import", DefaultHelp.CsvImportResultsHelp_fr, DefaultHelp.CsvImportResultsHelp_en);
        }

        /// <summary>
        /// Mapping step records: one per CSV import controller, each with action "ReadFiles".
        /// </summary>
        private void MappingManualCSVHelp()
        {
            GetOrCreateHelpRecord("MetadataCsvImport", "ReadFiles", "Import", DefaultHelp.MetadataCsvImportMappingHelp_fr, DefaultHelp.MetadataCsvImportMappingHelp_en);
            GetOrCreateHelpRecord("AssociationCsvImport", "ReadFiles", "Import", DefaultHelp.AssociationCsvImportMappingHelp_fr, DefaultHelp.AssociationCsvImportMappingHelp_en);
            GetOrCreateHelpRecord("DataQualityCsvImport", "ReadFiles", "Import", DefaultHelp.DataQualityCsvImportMappingHelp_fr, DefaultHelp.DataQualityCsvImportMappingHelp_en);
            GetOrCreateHelpRecord("MetadataTranslationsCsvImport", "ReadFiles", "Import", DefaultHelp.MetadataTranslationsCsvImportMappingHelp_fr, DefaultHelp.MetadataTranslationsCsvImportMappingHelp_en);
        }

        /// <summary>
        /// Controller "Schedule" appears three times with different actions. "ScheduleByTechnology"
        /// uses "Schedule" as its action, a triple distinct from every record whose controller is
        /// "Schedule".
        /// </summary>
        private void ScheduleHelp()
        {
            GetOrCreateHelpRecord("Schedule", "ScheduleImportAction", "Import", DefaultHelp.ScheduleImportActionHelp_fr, DefaultHelp.ScheduleImportActionHelp_en);
            GetOrCreateHelpRecord("ScheduleHistory", "History", "Import", DefaultHelp.ScheduleHistoryHelp_fr, DefaultHelp.ScheduleHistoryHelp_en);
            GetOrCreateHelpRecord("ScheduleHistoryDetail", "HistoryDetail", "Import", DefaultHelp.ScheduleHistoryDetailsHelp_fr, DefaultHelp.ScheduleHistoryDetailsHelp_en);
            GetOrCreateHelpRecord("Schedule", "CreateScheduleImportByCategory", "Import", DefaultHelp.CreateScheduleImportByCategoryHelp_fr, DefaultHelp.CreateScheduleImportByCategoryHelp_en);
            GetOrCreateHelpRecord("ScheduleByTechnology", "Schedule", "Import", DefaultHelp.ScheduleByTechnologyHelp_fr, DefaultHelp.ScheduleByTechnologyHelp_en);
            GetOrCreateHelpRecord("Schedule", "CreateScheduleImport", "Import", DefaultHelp.CreateScheduleImportHelp_fr, DefaultHelp.CreateScheduleImportHelp_en);
        }

        /// <summary>
        /// Connection list and connection action pages, both on controller
        /// "ConnectivityConnection".
        /// </summary>
        private void ConnectivityConnectionHelp()
        {
            GetOrCreateHelpRecord("ConnectivityConnection", "GetListOfConnections", "Import", DefaultHelp.GetListOfConnectionsHelp_fr, DefaultHelp.GetListOfConnectionsHelp_en);
            GetOrCreateHelpRecord("ConnectivityConnection", "ConnectivityConnectionAction", "Import", DefaultHelp.ConnectivityConnectionActionHelp_fr, DefaultHelp.ConnectivityConnectionActionHelp_en);
        }

        #endregion

        #region Administration

        /// <summary>
        /// Administration section: fans out into five subsections, and every record they create
        /// uses area "Administration".
        /// </summary>
        private void AdministrationHelp()
        {
            SecurityHelp();
            CustomizationHelp();
            SettingsHelp();
            InformationsHelp();
            StatisticsHelp();
        }
        #region Security

        /// <summary>
        /// Security pages for domains, domain groups, users, user groups and roles; each subsection
        /// seeds a list page, a details page and a create page, three records apiece.
        /// </summary>
        private void SecurityHelp()
        {
            DomainsHelp();
            DomainGroupsHelp();
            UsersHelp();
            UserGroupsHelp();
            RolesHelp();
        }

        /// <summary>
        /// The details and create actions come from RouteKeys.ActionKeys constants, so the stored
        /// action is whatever those constants hold. If a constant's value changes, the next run's
        /// lookup no longer matches the old record and a new one is built.
        /// </summary>
        private void DomainsHelp()
        {
            GetOrCreateHelpRecord("Domains", "DomainsList", "Administration", DefaultHelp.DomainsListHelp_fr, DefaultHelp.DomainsListHelp_en);
            GetOrCreateHelpRecord("Domains", RouteKeys.ActionKeys.DomainDetails, "Administration", DefaultHelp.DomainDetailsHelp_fr, DefaultHelp.DomainDetailsHelp_en);
            GetOrCreateHelpRecord("Domains", RouteKeys.ActionKeys.DomainCreate, "Administration", DefaultHelp.DomainCreateHelp_fr, DefaultHelp.DomainCreateHelp_en);
        }

        /// <summary>
        /// Same list/details/create pattern as DomainsHelp, on controller "DomainGroups".
        /// </summary>
        private void DomainGroupsHelp()
        {
            GetOrCreateHelpRecord("DomainGroups", "DomainGroupsList", "Administration", DefaultHelp.DomainGroupsListHelp_fr, DefaultHelp.DomainGroupsListHelp_en);
            GetOrCreateHelpRecord("DomainGroups", RouteKeys.ActionKeys.DomainGroupDetails, "Administration", DefaultHelp.DomainGroupDetailsHelp_fr, DefaultHelp.DomainGroupDetailsHelp_en);
            GetOrCreateHelpRecord("DomainGroups", RouteKeys.ActionKeys.DomainGroupCreate, "Administration", DefaultHelp.DomainGroupCreateHelp_fr, DefaultHelp.DomainGroupCreateHelp_en);
        }

        /// <summary>
        /// Same pattern on controller "Users", with the list action given as a literal and the
        /// other two as constants.
        /// </summary>
        private void UsersHelp()
        {
            GetOrCreateHelpRecord("Users", "UsersList", "Administration", DefaultHelp.UsersListHelp_fr, DefaultHelp.UsersListHelp_en);
            GetOrCreateHelpRecord("Users", RouteKeys.ActionKeys.UserDetails, "Administration", DefaultHelp.UserDetailsHelp_fr, DefaultHelp.UserDetailsHelp_en);
            GetOrCreateHelpRecord("Users", RouteKeys.ActionKeys.UserCreate, "Administration", DefaultHelp.UserCreateHelp_fr, DefaultHelp.UserCreateHelp_en);
        }

        /// <summary>
        /// The constants here are named DetailUserGroup and UserGroupsCreate; the stored actions
        /// are their values, whatever the naming.
        /// </summary>
        private void UserGroupsHelp()
        {
            GetOrCreateHelpRecord("UserGroups", "UserGroupsList", "Administration", DefaultHelp.UserGroupsListHelp_fr, DefaultHelp.UserGroupsListHelp_en);
            GetOrCreateHelpRecord("UserGroups", RouteKeys.ActionKeys.DetailUserGroup, "Administration", DefaultHelp.UserGroupDetailsHelp_fr, DefaultHelp.UserGroupDetailsHelp_en);
            GetOrCreateHelpRecord("UserGroups", RouteKeys.ActionKeys.UserGroupsCreate, "Administration", DefaultHelp.UserGroupCreateHelp_fr, DefaultHelp.UserGroupCreateHelp_en);
        }

        /// <summary>
        /// Same pattern on controller "Roles".
        /// </summary>
        private void RolesHelp()
        {
            GetOrCreateHelpRecord("Roles", "RolesList", "Administration", DefaultHelp.RolesListHelp_fr, DefaultHelp.RolesListHelp_en);
            GetOrCreateHelpRecord("Roles", RouteKeys.ActionKeys.RoleDetails, "Administration", DefaultHelp.RoleDetailsHelp_fr, DefaultHelp.RoleDetailsHelp_en);
            GetOrCreateHelpRecord("Roles", RouteKeys.ActionKeys.RoleCreate, "Administration", DefaultHelp.RoleCreateHelp_fr, DefaultHelp.RoleCreateHelp_en);
        }
        #endregion

        #region Customization

        /// <summary>
        /// Customization section: eleven subsections called in this order, each seeding between one
        /// and four records.
        /// </summary>
        private void CustomizationHelp()
        {
            MetadataTypeHelp();
            AssociationDefinitionHelp();
            FieldCategoriesHelp();
            WorkflowsHelp();
            LanguagesHelp();
            CustomInterfaceHelp();
            ListOfValuesHelp();
            FieldWeightingManagementHelp();
            TagsCustomizationHelp();
            PortalPersonalizationHelp();
            SynonymsCustomizationHelp();
        }

        /// <summary>
        /// Three records use controller "MetadataStructure". The order-list page has its own
        /// controller, "MetadataTypesOrder", so it never matches them.
        /// </summary>
        private void MetadataTypeHelp()
        {
            GetOrCreateHelpRecord("MetadataStructure", "MetadataTypesList", "Administration", DefaultHelp.MetadataTypesListHelp_fr, DefaultHelp.MetadataTypesListHelp_en);
            GetOrCreateHelpRecord("MetadataStructure", RouteKeys.ActionKeys.MetadataDetails, "Administration", DefaultHelp.MetadataTypeDetailsHelp_fr, DefaultHelp.MetadataTypeDetailsHelp_en);
            GetOrCreateHelpRecord("MetadataTypesOrder", RouteKeys.ActionKeys.MetadataTypesOrderList, "Administration", DefaultHelp.MetadataTypesOrderHelp_fr, DefaultHelp.MetadataTypesOrderHelp_en);
            GetOrCreateHelpRecord("MetadataStructure", RouteKeys.ActionKeys.MetadataCreate, "Administration", DefaultHelp.MetadataTypeCreate_fr, DefaultHelp.MetadataTypeCreate_en);
        }

        /// <summary>
        /// List and details pages for association definitions; the details action is a RouteKeys
        /// constant.
        /// </summary>
        private void AssociationDefinitionHelp()
        {
            GetOrCreateHelpRecord("AssociationDefinitions", "MetadataAssociationsList", "Administration", DefaultHelp.AssociationDefinitionListHelp_fr, DefaultHelp.AssociationDefinitionListHelp_en);
            GetOrCreateHelpRecord("AssociationDefinitions", RouteKeys.ActionKeys.MetadataAssociationDetails, "Administration", DefaultHelp.AssociationDefinitionDetailsHelp_fr, DefaultHelp.AssociationDefinitionDetailsHelp_en);
        }

        private void FieldCategoriesHelp()
        {
            // Only record in this subsection; its action comes from a RouteKeys constant rather
            // than a literal.
            GetOrCreateHelpRecord("FieldCategories", RouteKeys.ActionKeys.FieldCategoriesList, "Administration", DefaultHelp.FieldCategoriesListHelp_fr, DefaultHelp.FieldCategoriesListHelp_en);
        }

        /// <summary>
        /// Three literal actions on controller "Workflows": list, action and create.
        /// </summary>
        private void WorkflowsHelp()
        {
            GetOrCreateHelpRecord("Workflows", "WorkFlowList", "Administration", DefaultHelp.WorkFlowListHelp_fr, DefaultHelp.WorkFlowListHelp_en);
            GetOrCreateHelpRecord("Workflows", "WorkflowAction", "Administration", DefaultHelp.WorkflowActionHelp_fr, DefaultHelp.WorkflowActionHelp_en);
            GetOrCreateHelpRecord("Workflows", "WorkflowCreate", "Administration", DefaultHelp.WorkflowCreateHelp_fr, DefaultHelp.WorkflowCreateHelp_en);
        }

        /// <summary>
        /// Index and create pages on controller "Languages".
        /// </summary>
        private void LanguagesHelp()
        {
            GetOrCreateHelpRecord("Languages", "Index", "Administration", DefaultHelp.LanguagesManagementHelp_fr, DefaultHelp.LanguagesManagementHelp_en);
            GetOrCreateHelpRecord("Languages", "LanguageCreate", "Administration", DefaultHelp.LanguageCreateHelp_fr, DefaultHelp.LanguageCreateHelp_en);
        }

        private void CustomInterfaceHelp()
        {
            GetOrCreateHelpRecord("CustomInterface", "Index", "Administration", DefaultHelp.CustomInterfaceHelp_fr, DefaultHelp.CustomInterfaceHelp_en);
        }

        /// <summary>
        /// The first three records share controller "ListOfValues". The choices-order page uses the
        /// same string, "ValueListChoicesOrder", for both its controller and its action.
        /// </summary>
        private void ListOfValuesHelp()
        {
            GetOrCreateHelpRecord("ListOfValues", "ListOfValuesList", "Administration", DefaultHelp.ListOfValuesListHelp_fr, DefaultHelp.ListOfValuesListHelp_en);
            GetOrCreateHelpRecord("ListOfValues", "ListOfValuesCreate", "Administration", DefaultHelp.ListOfValuesCreateHelp_fr, DefaultHelp.ListOfValuesCreateHelp_en);
            GetOrCreateHelpRecord("ListOfValues", "ListOfValuesDetails", "Administration", DefaultHelp.ListOfValuesDetailsHelp_fr, DefaultHelp.ListOfValuesDetailsHelp_en);
            GetOrCreateHelpRecord("ValueListChoicesOrder", "ValueListChoicesOrder", "Administration", DefaultHelp.ValueListChoicesOrderHelp_fr, DefaultHelp.ValueListChoicesOrderHelp_en);
        }

        private void FieldWeightingManagementHelp()
        {
            GetOrCreateHelpRecord("FieldWeighting", "Index", "Administration", DefaultHelp.FieldWeightingManagementHelp_fr, DefaultHelp.FieldWeightingManagementHelp_en);
        }

        /// <summary>
        /// Keyed by controller "TagsCustomization" in area "Administration", so it never matches
        /// the tagged-metadata list seeded by TagsHelp with a null area.
        /// </summary>
        private void TagsCustomizationHelp()
        {
            GetOrCreateHelpRecord("TagsCustomization", "TagsList", "Administration", DefaultHelp.TagsCustomizationHelp_fr, DefaultHelp.TagsCustomizationHelp_en);
        }

        private void PortalPersonalizationHelp()
        {
            GetOrCreateHelpRecord("PortalPersonalization", "Index", "Administration", DefaultHelp.PortalPersonalizationHelp_fr, DefaultHelp.PortalPersonalizationHelp_en);
        }

        private void SynonymsCustomizationHelp()
        {
            GetOrCreateHelpRecord("Synonyms", "Index", "Administration", DefaultHelp.SynonymsCustomizationHelp_fr, DefaultHelp.SynonymsCustomizationHelp_en);
        }

        #endregion

        #region Settings

        /// <summary>
        /// Settings pages: nine records across "Licenses", "ApplicationSettings" and
        /// "ScheduleAgents". Of the five ApplicationSettings actions, SetupSubscriber and
        /// SetupPortal come from RouteKeys constants and the rest are literals.
        /// </summary>
        private void SettingsHelp()
        {
            GetOrCreateHelpRecord("Licenses", "Index", "Administration", DefaultHelp.LicensesManagementHelp_fr, DefaultHelp.LicensesManagementHelp_en);
            GetOrCreateHelpRecord("ApplicationSettings", "SetupSmtp", "Administration", DefaultHelp.SetupSmtpParametersHelp_fr, DefaultHelp.SetupSmtpParametersHelp_en);
            GetOrCreateHelpRecord("ApplicationSettings", RouteKeys.ActionKeys.SetupSubscriber, "Administration", DefaultHelp.SetupNotificationsParametersHelp_fr, DefaultHelp.SetupNotificationsParametersHelp_en);
            GetOrCreateHelpRecord("ApplicationSettings", RouteKeys.ActionKeys.SetupPortal, "Administration", DefaultHelp.SetupApplicationParametersHelp_fr, DefaultHelp.SetupApplicationParametersHelp_en);
            GetOrCreateHelpRecord("ApplicationSettings", "SetupAuthentication", "Administration", DefaultHelp.SetupAuthenticationParametersHelp_fr, DefaultHelp.SetupAuthenticationParametersHelp_en);
            GetOrCreateHelpRecord("ScheduleAgents", "Index", "Administration", DefaultHelp.ScheduleAgentsListHelp_fr, DefaultHelp.ScheduleAgentsListHelp_en);
            GetOrCreateHelpRecord("ScheduleAgents", RouteKeys.ActionKeys.ScheduleAgentCreate, "Administration", DefaultHelp.ScheduleAgentCreateHelp_fr, DefaultHelp.ScheduleAgentCreateHelp_en);
            GetOrCreateHelpRecord("ScheduleAgents", RouteKeys.ActionKeys.ScheduleAgentDetails, "Administration", DefaultHelp.ScheduleAgentDetailHelp_fr, DefaultHelp.ScheduleAgentDetailHelp_en);
            GetOrCreateHelpRecord("ApplicationSettings", "SetupBrowserExtension", "Administration", DefaultHelp.SetupBrowserExtensionHelp_fr, DefaultHelp.SetupBrowserExtensionHelp_en);
        }

        #endregion
        #region Informations

        /// <summary>
        /// Information pages: two log viewer records on one controller, a security overview, and a
        /// meta-model page whose controller and action are both "MetaModel".
        /// </summary>
        private void InformationsHelp()
        {
            GetOrCreateHelpRecord("LogViewer", "LogsList", "Administration", DefaultHelp.LogViewerHelp_fr, DefaultHelp.LogViewerHelp_en);
            GetOrCreateHelpRecord("LogViewer", "PreviewFile", "Administration", DefaultHelp.LogPreviewHelp_fr, DefaultHelp.LogPreviewHelp_en);
            GetOrCreateHelpRecord("SecurityOverview", "SecurityTree", "Administration", DefaultHelp.SecurityOverviewHelp_fr, DefaultHelp.SecurityOverviewHelp_en);
            GetOrCreateHelpRecord("MetaModel", "MetaModel", "Administration", DefaultHelp.MetaModelHelp_fr, DefaultHelp.MetaModelHelp_en);
        }

        #endregion

        #region Statistics

        /// <summary>
        /// One record for the usage statistics page, keyed by controller "Utilization".
        /// </summary>
        private void StatisticsHelp()
        {
            GetOrCreateHelpRecord("Utilization", "Index", "Administration", DefaultHelp.UsageStatisticsHelp_fr, DefaultHelp.UsageStatisticsHelp_en);
        }

        #endregion

        #endregion

        #region Personal space
        /// <summary>
        /// Personal space section: four single-record subsections, each using action "Index" and
        /// area "PersonalSpace".
        /// </summary>
        private void PersonalSpaceHelp()
        {
            UserImpactAnalysesHelp();
            UserFavoritesHelp();
            UserExportsHelp();
            UserTasksHelp();
        }


        private void UserImpactAnalysesHelp()
        {
            GetOrCreateHelpRecord("UserImpactAnalysis", "Index", "PersonalSpace", DefaultHelp.UserImpactAnalysisHelp_fr, DefaultHelp.UserImpactAnalysisHelp_en);
        }

        private void UserFavoritesHelp()
        {
            GetOrCreateHelpRecord("UserFavorites", "Index", "PersonalSpace", DefaultHelp.UserFavoritesHelp_fr, DefaultHelp.UserFavoritesHelp_en);
        }

        private void UserExportsHelp()
        {
            // The controller string "UserExport" is what the lookup matches, regardless of the
            // method and content names.
            GetOrCreateHelpRecord("UserExport", "Index", "PersonalSpace", DefaultHelp.UserExportsHelp_fr, DefaultHelp.UserExportsHelp_en);
        }

        private void UserTasksHelp()
        {
            GetOrCreateHelpRecord("UserTasks", "Index", "PersonalSpace", DefaultHelp.UserTasksHelp_fr, DefaultHelp.UserTasksHelp_en);
        }
        #endregion

        #region Search

        /// <summary>
        /// Search section: all three records pass a null area, so they are keyed only by controller
        /// and action.
        /// </summary>
        private void SearchHelp()
        {
            GetOrCreateHelpRecord("FullTextSearch", "MetadataSearchResults", null, DefaultHelp.FullTextMetadataSearchResultsHelp_fr, DefaultHelp.FullTextMetadataSearchResultsHelp_en);
            GetOrCreateHelpRecord("AdvancedSearch", "Index", null, DefaultHelp.AdvancedSearchHelp_fr, DefaultHelp.AdvancedSearchHelp_en);
            GetOrCreateHelpRecord("SimpleSearch", "Index", null, DefaultHelp.SimpleSearchHelp_fr, DefaultHelp.SimpleSearchHelp_en);
        }

        #endregion
        #region ImpactAnalysis
        /// <summary>
        /// Two records in area "ImpactAnalysis"; the first uses that same string for its controller
        /// and action too.
        /// </summary>
        private void ImpactAnalysisHelp()
        {
            GetOrCreateHelpRecord("ImpactAnalysis", "ImpactAnalysis", "ImpactAnalysis", DefaultHelp.ImpactAnalysisHelp_fr, DefaultHelp.ImpactAnalysisHelp_en);
            GetOrCreateHelpRecord("AnalysisReport", "GetAnalysisReport", "ImpactAnalysis", DefaultHelp.AnalysisReportHelp_fr, DefaultHelp.AnalysisReportHelp_en);
        }



        #endregion

        #region Tags

        /// <summary>
        /// Tagged-metadata list stored with a null area and action "Index".
        /// </summary>
        private void TagsHelp()
        {
            GetOrCreateHelpRecord("Tag", "Index", null, DefaultHelp.TaggedMetadataListHelp_fr, DefaultHelp.TaggedMetadataListHelp_en);
        }
        #endregion

        #region Technical

        /// <summary>
        /// Technical section: five subsections, all under area "Technical".
        /// </summary>
        private void TechnicalHelp()
        {
            TechnicalAdministrationHelp();
            IntegrityHelp();
            DataMaintenanceHelp();
            AiSearchAdministrationHelp();
            StoredProcedureManagementHelp();
        }

        /// <summary>
        /// Five pages on controller "Administration" in area "Technical". Since the area is part of
        /// the key, they stay separate from records stored under area "Administration".
        /// </summary>
        private void TechnicalAdministrationHelp()
        {
            GetOrCreateHelpRecord("Administration", "CacheManagement", "Technical", DefaultHelp.CacheManagementHelp_fr, DefaultHelp.CacheManagementHelp_en);
            GetOrCreateHelpRecord("Administration", "SessionInfos", "Technical", DefaultHelp.SessionInfosHelp_fr, DefaultHelp.SessionInfosHelp_en);
            GetOrCreateHelpRecord("Administration", "RuntimeInfos", "Technical", DefaultHelp.RuntimeInfosHelp_fr, DefaultHelp.RuntimeInfosHelp_en);
            GetOrCreateHelpRecord("Administration", "BuildInfos", "Technical", DefaultHelp.BuildInfosHelp_fr, DefaultHelp.BuildInfosHelp_en);
            GetOrCreateHelpRecord("Administration", "WebsiteAdministration", "Technical", DefaultHelp.WebsiteAdministrationHelp_fr, DefaultHelp.WebsiteAdministrationHelp_en);
        }
        private void IntegrityHelp()
        {
            // Single record for the model verification page on controller "Integrity".
            GetOrCreateHelpRecord("Integrity", "VerifyModel", "Technical", DefaultHelp.VerifyModelHelp_fr, DefaultHelp.VerifyModelHelp_en);
        }

        private void DataMaintenanceHelp()
        {
            GetOrCreateHelpRecord("DataMaintenance", "CompositeKeyMaintenance", "Technical", DefaultHelp.CompositeKeyMaintenanceHelp_fr, DefaultHelp.CompositeKeyMaintenanceHelp_en);
        }

        /// <summary>
        /// Controller "AiSearchManagement" with action "AiSearchAdministration"; the content pair
        /// is named after the action.
        /// </summary>
        private void AiSearchAdministrationHelp()
        {
            GetOrCreateHelpRecord("AiSearchManagement", "AiSearchAdministration", "Technical", DefaultHelp.AiSearchAdministrationHelp_fr, DefaultHelp.AiSearchAdministrationHelp_en);
        }

        private void StoredProcedureManagementHelp()
        {
            GetOrCreateHelpRecord("StoredProcedureManagement", "Index", "Technical", DefaultHelp.StoredProcedureManagementHelp_fr, DefaultHelp.StoredProcedureManagementHelp_en);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Finds the record for the triple or builds a new one, makes its DefaultHelp equal the
        /// French text, saves it, then reconciles the translations. English is never stored on the
        /// record itself. Example: a first run for ("Roles", "RolesList", "Administration") finds
        /// nothing, builds and saves a record stamped now. A later run with the same French text
        /// finds it and leaves DefaultHelp and UpdateTime alone, yet still calls Save and
        /// UpdateLabels.
        /// </summary>
        private void GetOrCreateHelpRecord(string controllerLabel, string actionLabel, string areaLabel, string frenchContent, string englishContent)
        {
            HelpRecord helpRecord = GetHelpRecordByControllerAndAction(controllerLabel, actionLabel, areaLabel);
            if (helpRecord != null)
            {
                // Logged for every found record, whether or not its content changes below.
                Logger.Info($"Updated HelpRecord with id {helpRecord.EntityId}");
                // string.Equals on two strings is an ordinal, case-sensitive comparison that
                // treats two nulls as equal. UpdateTime is refreshed only when the French text
                // differs, so it marks the last content change, not the last seeding run.
                if (!string.Equals(helpRecord.DefaultHelp, frenchContent))
                {
                    helpRecord.DefaultHelp = frenchContent;
                    helpRecord.UpdateTime = System.DateTime.UtcNow;
                }
            }
            else
            {
                Logger.Info($"Created HelpRecord with for action : {areaLabel}/{controllerLabel}/{actionLabel}");
                // New records take all three key parts as given, a null area included, and start
                // with the French text as DefaultHelp; no EntityId is set here.
                helpRecord = new HelpRecord
                {
                    Area = areaLabel,
                    Controller = controllerLabel,
                    Action = actionLabel,
                    DefaultHelp = frenchContent,
                    UpdateTime = System.DateTime.UtcNow
                };
            }

            // Save runs on both branches, even when nothing changed. It comes before UpdateLabels
            // because the label lookups there are keyed on EntityId, which for a newly built
            // record is whatever Save leaves in it.
            _helpRecordRepository.Save(helpRecord);

            UpdateLabels(frenchContent, englishContent, helpRecord);
        }


        /// <summary>
        /// Reads the current French and English main labels for the record from group
        /// "Entities.Help", and writes a new translation only if either label differs from the
        /// supplied text.
        /// </summary>
        private void UpdateLabels(string frenchContent, string englishContent, HelpRecord helpRecord)
        {
            // The null-conditional reads yield null when no label exists. Null never equals a
            // non-null content string, so a record without labels always triggers the write below.
            var frenchLabel = _translationSeedingOperations.GetLabelForItem("Entities.Help", helpRecord.EntityId, _translationSeedingOperations.GetFrench())?.MainLabel;
            var englishLabel = _translationSeedingOperations.GetLabelForItem("Entities.Help", helpRecord.EntityId, _translationSeedingOperations.GetEnglish())?.MainLabel;

            // Example: the French label matches but the English one holds older text, so the
            // second comparison is true and both languages are written in one call; when both
            // match, nothing is written. Passing helpRecord.DefaultHelp is the same as passing
            // frenchContent, since every path in GetOrCreateHelpRecord leaves the two equal.
            if (!string.Equals(frenchLabel, frenchContent) || !string.Equals(englishLabel, englishContent))
            {
                //Update the french label and create an english at the same time
                _translationSeedingOperations.CreateTranslationForEntity(helpRecord, "HelpRecord for csv translation", helpRecord.DefaultHelp, englishContent);
            }
        }

        /// <summary>
        /// Pass-through to the repository lookup with arguments in the same order;
        /// GetOrCreateHelpRecord treats a null result as no existing record and builds a new one.
        /// </summary>
        private HelpRecord GetHelpRecordByControllerAndAction(string controllerName, string actionName, string areaName)
        {
            return _helpRecordRepository.GetByControllerActionAndArea(controllerName, actionName, areaName);
        }
        #endregion
    }
}
