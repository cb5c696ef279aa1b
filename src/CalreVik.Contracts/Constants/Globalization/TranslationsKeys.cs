/*
 * Holds the group names under which translation entries are filed. KeyedElementsGroups names
 * groups of interface labels, messages, mail texts and enum texts, and EntitiesGroups names groups
 * of translated entity records. Each value is a key string used as written, so changing a value
 * points every user of that constant at a different group. Most values follow a dotted prefix such
 * as "Generic.", "Enum.", "UI." or "Entities.", but several are plain words. The two nested
 * classes only hold strings; nothing here reads or checks them.
 */
namespace CalreVik.Contracts.Constants.Globalization
{
    /// <summary>
    /// Nom des groupes 
    /// </summary>
    public static class TranslationsKeys
    {
        /// <summary>
        /// Group names for keyed elements; the class name matches the "KeyedElements" string that
        /// TranslationTypesConstants defines as a translation type.
        /// </summary>
        public static class KeyedElementsGroups
        {
            /// <summary>
            /// "Generic." groups cover labels, errors, statuses and notifications shared across
            /// screens rather than tied to one page.
            /// </summary>
            public const string GenericStatus = "Generic.Status";
            public const string GenericErrors = "Generic.Errors";
            public const string GenericLabels = "Generic.Labels";
            public const string GenericNotifications= "Generic.Notifications";
            /// <summary>
            /// "Generic.Import" is a prefix of "Generic.ImportMail", so a StartsWith test on the
            /// first also matches the second; an exact comparison keeps them apart.
            /// </summary>
            public const string GenericImportLabels = "Generic.Import";
            public const string GenericImportMailLabels = "Generic.ImportMail";

            /// <summary>
            /// "Enum." groups hold the display texts of enum values; the member name and the value
            /// do not always match, so look up the string, not the member name.
            /// </summary>
            public const string EnumPictureUpdateResult = "Enum.PictureUpdateResult";
            public const string EnumDisplayModeUsageStatistics = "Enum.DisplayModeUsageStatistics";
            /// <summary>
            /// The member name has no "Enum" word, but its value still starts with "Enum.".
            /// </summary>
            public const string FileAttachmentUpdateResult = "Enum.FileAttachmentUpdateResult";
            public const string EnumFilterMenuElementEnum = "Enum.FilterMenuElementEnum";
            public const string EnumUserSettingsEnum = "Enum.UserSettings";
            public const string EnumUserAccountStates = "Enum.UserAccountStates";
            /// <summary>
            /// The value says "Registration" while the member name says "Management"; callers get
            /// the Registration group.
            /// </summary>
            public const string EnumUserManagementResult = "Enum.EnumUserRegistrationResult";
            public const string EnumUserRoleManagementResult = "Enum.EnumUserRoleManagementResult";
            public const string EnumUserInUserGroupManagementResult = "Enum.EnumUserInUserGroupManagementResult";
            public const string EnumFieldManagementResult = "Enum.FieldManagementResult";
            public const string EnumFieldCategoryManagementResult = "Enum.FieldCategoryManagementResult";
            public const string EnumMetadataTypeManagementResult = "Enum.MetadataTypeManagementResult";
            public const string EnumAuthenticationResult = "Enum.AuthenticationResult";
            public const string EnumApiTokenManagementResult = "Enum.ApiTokenManagementResult";
            public const string EnumUserGroupRoleManagementResult = "Enum.EnumUserGroupRoleManagementResult";
            public const string EnumUserCommentManagementResult = "Enum.EnumUserCommentManagementResult";
            public const string EnumTagManagementResult = "Enum.EnumTagManagementResult";
            public const string EnumTagAssignmentManagementResult = "Enum.EnumTagAssignmentManagementResult";
            public const string EnumScheduleManagementResult = "Enum.ScheduleManagementResult";
            public const string EnumScheduleSettingsManagementResult = "Enum.ScheduleSettingsManagementResult";
            /// <summary>
            /// This value and the next have no "Enum." prefix, unlike their neighbours; lookups use
            /// them exactly as written.
            /// </summary>
            public const string EnumLanguageManagementResult = "EnumLanguageManagementResult";
            public const string EnumUserGridOptionsResult = "EnumUserGridOptionsResult";
            
            /// <summary>
            /// Also a plain value without the "Enum." prefix, even though the member name starts
            /// with Enum.
            /// </summary>
            public const string EnumElementTypeUsingScheduleAgent = "EnumElementTypeUsingScheduleAgent";
            public const string EnumSynonymManagementResult = "Enum.SynonymManagementResult";
            public const string EnumApiTokenTypes = "Enum.EnumApiTokenTypes";
            public const string EnumExportContext = "Enum.ExportContext";
            public const string EnumExportEntityTypes = "Enum.ExportEntityTypes";


            /// <summary>
            /// "Translations." groups; "Translations.Import" is a prefix of
            /// "Translations.Import.Errors", and the Export pair works the same way, so only exact
            /// matching separates them.
            /// </summary>
            public const string TranslationsAction = "Translations.Action";
            public const string TranslationsImportErrors = "Translations.Import.Errors";
            public const string TranslationsImport = "Translations.Import";
            public const string TranslationsExportErrors = "Translations.Export.Errors";
            public const string TranslationsExport = "Translations.Export";
            /// <summary>
            /// "UI." groups hold the labels of one page or screen each, mostly under
            /// "UI.Administration." followed by the screen name.
            /// </summary>
            public const string UIPageTitles = "UI.PagesTitles";
            public const string UILoginPage = "UI.LoginPage";
            public const string UILicencePage = "UI.LicencePage";
            public const string UIAdministrationDomainList = "UI.Administration.Domain";
            public const string UIAdministrationCustomInterface = "UI.Administration.CustomInterface";
            public const string UIAdministrationDomainGroupsList = "UI.Administration.DomainGroupsList";
            public const string UIAdministrationUsersGroupsList = "UI.Administration.UsersGroupsList";
            public const string UIAdministrationUsersGroupsCreate = "UI.Administration.UsersGroupsCreate";
            /// <summary>
            /// The member says UserGroupsDelete, while the value says UsersGroupsDelete.
            /// </summary>
            public const string UIAdministrationUserGroupsDelete = "UI.Administration.UsersGroupsDelete";
            public const string UIAdministrationUserGroupSummary = "UI.Administration.UserGroupSummary";
            public const string UIAdministrationUserSummary = "UI.Administration.UserSummary";
            public const string UIAdministrationRoleSummary = "UI.Administration.RoleSummary";
            public const string UIAdministrationDomainSummary = "UI.Administration.DomainSummary";
            public const string UIAdministrationDomainGroupSummary = "UI.Administration.DomainGroupSummary";
            public const string UIAdministrationUserList = "UI.Administration.UserList";
            public const string UIAdministrationTranslationsExport = "UI.Administration.Translations.Export";
            public const string UIAdministrationTranslationsCommon = "UI.Administration.Translations.Common";
            public const string UIAdministrationLogsList = "UI.Administration.LogsList";
            public const string UIAdministrationLogDetail = "UI.Administration.LogDetail";
            public const string UIAdministrationSecurityOverview = "UI.Administration.SecurityOverview";
            public const string UIAdministrationMetaModel = "UI.Administration.MetaModel";
            public const string UIAdministrationRolesList = "UI.Administration.RolesList";
            public const string UIAdministrationRolesCreate = "UI.Administration.RolesCreate";
            public const string UIAdministrationRolesDelete = "UI.Administration.RolesDelete";
            public const string UIAdministrationUserAction = "UI.Administration.UsersAction";
            public const string UIAdministrationDomainAction = "UI.Administration.DomainAction";
            public const string UIAdministrationDomainDelete = "UI.Administration.DomainDelete";
            public const string UIAdministrationUserGroupInUserGroupsAction = "UI.Administration.UserGroupInUserGroupsAction";
            public const string UIAdministrationUserGroupInUserGroupsDelete = "UI.Administration.UserGroupInUserGroupsDelete";
            /// <summary>
            /// The value begins with "Ui." rather than "UI."; a case-sensitive prefix test on "UI."
            /// does not match it.
            /// </summary>
            public const string UiAdministrationUserGroupRole = "Ui.Administration.UserGroupRole";
            public const string UIAdministrationDomainGroupAction = "UI.Administration.DomainGroupAction";
            public const string UIAdministrationApplicationSettings = "UI.Administration.ApplicationSettings";
            public const string UIAdministrationApplicationSettingsValidation = "UI.Administration.ApplicationSettingsValidation";
            public const string UIAdministrationMetadataTypeList = "UI.Administration.MetadataTypeList";
            public const string UIAdministrationMetadataTypeAction = "UI.Administration.MetadataTypeAction";
            public const string UIAdministrationFieldCategoriesList = "UI.Administration.FieldCategoriesList";
            public const string UIAdministrationAssociationsDefinitionsList = "UI.Administration.AssociationDefinitionsList";
            public const string UIAdministrationAssociationDefinitionAction = "UI.Administration.AssociationDefinitionAction";
            /// <summary>
            /// "UI.AdvancedModule." groups; the segment after "UI." is the same text as
            /// ModuleKeys.AdvancedModule.
            /// </summary>
            public const string  UIAdvancedModuleMetadataInstanceAction = "UI.AdvancedModule.MetadataInstanceAction";
            /// <summary>
            /// After the dot, the value repeats the full UIAdvancedModule word instead of a short
            /// screen name.
            /// </summary>
            public const string UIAdvancedModuleMetadataInstanceList = "UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList";
            public const string UIAdvancedModuleAssociationInstanceAction = "UI.AdvancedModule.AssociationInstanceAction";
            public const string UIAdvancedModuleCommentsMetadataAction = "UI.AdvancedModule.CommentsMetadataAction";
            public const string  UIAdvancedModuleImpactAnalysis = "UI.AdvancedModule.ImpactAnalysis";
            public const string UIOrganizationRecycleBin = "UI.Organization.RecycleBin";
            public const string UIOrganizationUserCommentsManagements = "UI.Organization.UserCommentsManagements";
            public const string UIOrganizationWorkflow = "UI.Organization.Workflow";
            public const string UIPortalRelatedMetadata = "UI.Portal.RelatedMetadata";
            public const string UIHistoricalMetadataInstance = "UI.Historical.MetadataInstance";
            public const string UIAdministrationMetadataTypeOrderList = "UI.Administration.MetadataTypeOrderList";
            public const string UIAdministrationCustomPortal = "UI.Administration.CustomPortal";
            public const string UIAdministrationUsageStatistics = "UI.Administration.UsageStatistics";
            public const string UIAdministrationListsOfValuesList = "UI.Administration.ListsOfValuesList";
            public const string UIAdministrationListsOfValuesAction = "UI.Administration.ListsOfValuesAction";
            public const string UIAdministrationSynonymsAction = "UI.Administration.SynonymsAction";
            public const string UIAdministrationFieldWeightingAction= "UI.Administration.FieldWeightingAction";
            public const string UIAdministrationTagsList = "UI.Administration.TagsList";
            public const string UIAdministrationExternalConnections = "UI.Administration.ExternalConnections";
            /// <summary>
            /// From here to ButtonExportSuggestion the values are single words with no dotted
            /// prefix, so no prefix test covers them.
            /// </summary>
            public const string MenuPortalFilter = "MenuPortalFilter";
            public const string MenuMarketplaceFilter = "MenuMarketplaceFilter";
            public const string UIMarketplaceFilter = "UIMarketplaceFilter";
            public const string UIMetadataInstanceAction = "UIMetadataInstanceAction";
            public const string UITechnicalAiSearchAdministration = "UITechnicalAiSearchAdministration";
            public const string ButtonExportSuggestion = "ButtonExportSuggestion";
            public const string PopInParameterExport = "PopInParameterExport";
            /// <summary>
            /// The member starts with Ui, but its value starts with "UI." and so falls under the
            /// dotted UI prefix.
            /// </summary>
            public const string UiRequestForgotPassword = "UI.RequestForgotPassword";
            public const string UIInitPasswordChange = "UI.InitPasswordChange";
            /// <summary>
            /// Sample groups; TranslationDemoSamples and UnitTestsSamples are plain words without a
            /// prefix.
            /// </summary>
            public const string TranslationDemoSamples = "TranslationDemoSamples";

            public const string UnitTestsSamples = "UnitTestsSamples";


            /// <summary>
            /// "Metadata.Import" is a prefix of both "Metadata.Import.Errors" and
            /// "Metadata.Import.Database".
            /// </summary>
            public const string MetadataImportErrors = "Metadata.Import.Errors";
            public const string MetadataImport = "Metadata.Import";
            public const string MetadataImportDataBase = "Metadata.Import.Database";
            
            public const string UIFormatDateTimeElapsed = "UIFormatDateTimeElapsed";

            /// <summary>
            /// "Workflow." prefix; the member name spelling WorklowDefaultValues stays as it is.
            /// </summary>
            public const string WorklowDefaultValues = "Workflow.DefaultValues";

            /// <summary>
            /// The three workflow result groups share the "Enum.EnumWorkflow",
            /// "Enum.EnumStateWorkflow" and "Enum.EnumTransitionWorkflow" pattern.
            /// </summary>
            public const string EnumWorkflowManagementResult = "Enum.EnumWorkflowManagementResult";

            public const string EnumStateWorkflowManagementResult = "Enum.EnumStateWorkflowManagementResult";

            public const string EnumTransitionWorkflowManagementResult = "Enum.EnumTransitionWorkflowManagementResult";

            /// <summary>
            /// The value has a single dot, "UI.AdministrationWorkflow", so it does not sit under
            /// "UI.Administration.".
            /// </summary>
            public const string UIAdministrationWorkflow = "UI.AdministrationWorkflow";

            /// <summary>
            /// The member name is singular, ValidationError, while the value is plural,
            /// WorkflowValidationErrors.
            /// </summary>
            public const string EnumWorkflowValidationError = "Enum.WorkflowValidationErrors";

            public const string EnumLicenceManagementResult = "Enum.EnumLicenceManagementResult";

            public const string UIAdministrationLicense = "UIAdministrationLicense";

            /// <summary>
            /// "DataQuality" is the same text as LicenceModuleKeys.DataQuality, but the two are
            /// separate constants and can change independently.
            /// </summary>
            public const string DataQuality = "DataQuality";
            /// <summary>
            /// "MetadataSearch" and "MetadataAdvancedSearch" differ in the middle, so neither is a
            /// prefix of the other.
            /// </summary>
            public const string MetadataSearch = "MetadataSearch";
            public const string MetadataAdvancedSearch = "MetadataAdvancedSearch";

            public const string EnumMetadataInstanceGroupingTypes = "Enum.EnumMetadataInstanceGroupingTypes";

            public const string Widget = "Widget"; //Generic labels to display widget
            public const string Dashboard = "Dashboard"; //Specific labels to dashboad administration

            /// <summary>
            /// "Association.Import" is a prefix of "Association.Import.Errors", following the same
            /// pattern as the metadata import groups.
            /// </summary>
            public const string AssociationImportErrors = "Association.Import.Errors";
            public const string AssociationImport = "Association.Import";

            public const string CustomKendoTranslate = "CustomKendoTranslate";

            /// <summary>
            /// "ConnectivityApi.Errors" starts with "Connectivity" but not with "Connectivity.", so
            /// a dotted prefix test on "Connectivity." picks up only the next two groups.
            /// </summary>
            public const string ConnectivityApiErrors = "ConnectivityApi.Errors";
            public const string ConnectivityErrors = "Connectivity.Errors";
            public const string ConnectivityInfos = "Connectivity.Infos";

            /// <summary>
            /// Scheduler groups are plain words; "Scheduler" is a prefix of SchedulerCommon,
            /// SchedulerByTechnology, SchedulerParameter and SchedulerFlowTable.
            /// </summary>
            public const string SchedulerCommon = "SchedulerCommon";
            public const string Scheduler = "Scheduler";
            public const string ScheduleExecution = "ScheduleExecution";
            public const string SchedulerByTechnology = "SchedulerByTechnology";
            public const string ScheduleHistory = "ScheduleHistory";
            public const string ScheduleHistoryDetail = "ScheduleHistoryDetail";
            /// <summary>
            /// The member is singular, ScheduleAgent, while the value is plural, "ScheduleAgents".
            /// </summary>
            public const string ScheduleAgent = "ScheduleAgents";
            public const string SchedulerParameter = "SchedulerParameter";
            public const string SchedulerFlowTable = "SchedulerFlowTable";


            /// <summary>
            /// "UI.Documentation." is the only group under that dotted segment in this class.
            /// </summary>
            public const string DocumentationVisualization = "UI.Documentation.Visualization";


            /// <summary>
            /// User, profile and technical screen groups, all plain words with a "UI" start but no
            /// dot.
            /// </summary>
            public const string UIAdministrationLanguage = "UIAdministrationLanguage";
            public const string UITechnicalDataMaintenance = "UITechnicalDataMaintenance";
            public const string UITechnicalStoredProcedure = "UITechnicalStoredProcedure";
            public const string UIUserProfile = "UIUserProfile";
            public const string UIUserContextualMenu = "UIUserContextualMenu";
            public const string UIUserContextualApiToken = "UIUserContextualApiToken";

            public const string GenericAnalysisReportMailLabels = "GenericAnalysisReportMailLabels";

            /// <summary>
            /// "CustomPortal" is distinct from UIAdministrationCustomPortal, whose value is
            /// "UI.Administration.CustomPortal".
            /// </summary>
            public const string CustomPortal = "CustomPortal";
            public const string UIHelpWindow = "UIHelpWindow";

            /// <summary>
            /// Task labels, then three mail groups whose values start with "GenericMetadataTask".
            /// </summary>
            public const string TasksFeatureLabels = "TasksFeatureLabels";
            public const string GenericMetadataTaskAssignedToRoleMailLabels = "GenericMetadataTaskAssignedToRoleMailLabels";
            public const string GenericMetadataTaskTransitionTriggeredMailLabels = "GenericMetadataTaskTransitionTriggeredMailLabels";
            public const string GenericMetadataTaskDeletedMailLabels = "GenericMetadataTaskDeletedMailLabels";

            /// <summary>
            /// Mail texts for account creation and forgotten passwords, then personal space, import
            /// connection and menu groups as plain values.
            /// </summary>
            public const string GenericAccountCreateOrForgetPasswordMailLabels = "GenericAccountCreateOrForgetPasswordMailLabels";
            public const string UIPersonalSpaceUserExport = "UIPersonalSpaceUserExport";
            public const string UIPersonalSpaceUserFavorites = "UIPersonalSpaceUserFavorites";
            public const string UIPersonalSpaceUserImpactAnalysis = "UIPersonalSpaceUserImpactAnalysis";
            public const string UIImportConnection = "UIImportConnection";
            public const string UIMenu = "UIMenu";
            /// <summary>
            /// These three are static fields, not const, so they can be reassigned at run time and
            /// cannot be used in switch case labels or attribute arguments.
            /// </summary>
            public static string UIMetadataDuplicateListPopin = "UIMetadataDuplicateListPopin";
            public static string UIAssociationDuplicateReferenceDataPopin = "UIAssociationDuplicateReferenceDataPopin";
            public static string APIMessages = "APIMessages";
        }

        /// <summary>
        /// Group names for translated entity records, all starting with "Entities."; the class name
        /// matches TranslationTypesConstants.Entities.
        /// </summary>
        public static class EntitiesGroups
        {
  
            // Security data
            public const string EntitiesUserGroups ="Entities.UserGroups";
            public const string EntitiesDomains = "Entities.Domains";
            public const string EntitiesLanguages =  "Entities.Languages";   //Tous mes languages , le menu si possible, (plus utilisé remplacé par EntitiesMenu ici on gère tous les languages autorisés)

            public const string EntitiesMenu = "Entities.Menu"; //tous mes language autorisé que l'utilisateur peu sélectionner
            /// <summary>
            /// Roles and domain groups sit with users, domains and languages in the security set.
            /// </summary>
            public const string EntitiesRoles = "Entities.Roles";
            public const string EntitiesDomainGroups = "Entities.DomainGroups";

            // Application Data
            public const string EntitiesApplicationFeatures = "Entities.ApplicationFeatures";
            /// <summary>
            /// Groups for application features, their categories and the translation types
            /// themselves.
            /// </summary>
            public const string EntitiesApplicationFeaturesCategories = "Entities.ApplicationFeaturesCategories";
            public const string EntitiesTranslationTypes = "Entities.TranslationTypes";


            // Meta
            public const string EntitiesMetadataFamilies = "Entities.MetadataFamilies";
            /// <summary>
            /// Metamodel groups: metadata families, categories and types, then fields, data types,
            /// weights, synonyms and creation origins.
            /// </summary>
            public const string EntitiesMetadataCategories = "Entities.MetadataCategories";
            public const string EntitiesMetadataTypes = "Entities.MetadataTypes";
            public const string EntitiesFieldCategories = "Entities.FieldCategories";
            public const string EntitiesFields = "Entities.Fields";
            public const string EntitiesDataTypes = "Entities.DataTypes";
            public const string EntitiesWeights = "Entities.Weights";
            public const string EntitiesSynonyms = "Entities.Synonyms";
            public const string EntitiesMetadataCreationOrigins = "Entities.MetadataCreationOrigins";
            /// <summary>
            /// The member is plural, FieldTagsDefinitions, while the value is singular,
            /// "Entities.FieldTagsDefinition".
            /// </summary>
            public const string EntitiesFieldTagsDefinitions = "Entities.FieldTagsDefinition";

            //Workflow
            public const string EntitiesWorkflowActionCategories = "Entities.WorkflowActionCategories";
            /// <summary>
            /// Workflow building blocks: actions, triggers, visibility options, operations, states
            /// and transitions, followed by value lists.
            /// </summary>
            public const string EntitiesWorkflowActions = "Entities.WorkflowActions";
            public const string EntitiesWorkflowEventTriggers = "Entities.WorkflowEventTriggers";
            public const string EntitiesWorkflowMetadataVisibilityOptions = "Entities.WorkflowMetadataVisibilityOptions";
            public const string EntitiesWorkflowMetadataOperations = "Entities.WorkflowMetadataOperations";
            public const string EntitiesWorkflow = "Entities.Workflow";
            public const string EntitiesWorkflowStates = "Entities.WorkflowStates";
            public const string EntitiesWorkflowTransitions = "Entities.WorkflowTransitions";
            public const string EntitiesValueLists = "Entities.ValueLists";
            /// <summary>
            /// The value repeats the prefix as "Entities.EntitiesValueListChoices"; lookups must
            /// use it exactly.
            /// </summary>
            public const string EntitiesValueListChoices = "Entities.EntitiesValueListChoices";

            //Administration
            public const string EntitiesSettingCategories = "Entities.SettingCategories";
            /// <summary>
            /// Setting categories, definitions and usages for administration.
            /// </summary>
            public const string EntitiesSettingDefinitions = "Entities.SettingDefinitions";
            public const string EntitiesSettingUsages = "Entities.SettingUsages";

            //Association
            public const string EntitiesAssociationLinkTypes = "Entities.AssociationLinkTypes";
            /// <summary>
            /// Association link types, terminations, definitions and element definitions.
            /// </summary>
            public const string EntitiesAssociationLinkTerminations = "Entities.AssociationLinkTerminations";
            public const string EntitiesAssociationDefinitions = "Entities.AssociationDefinitions";
            public const string EntitiesAssociationElementDefinitions = "Entities.AssociationElementDefinitions";

            //Tests
            public const string EntitiesTestDomainInsensitive = "Entities.TestDomainInsensitive";


            /// <summary>
            /// Schedule groups; the three execution groups below also repeat the prefix, as in
            /// "Entities.EntitiesScheduleExecutionStatus".
            /// </summary>
            public const string EntitiesScheduleFrequencies = "Entities.ScheduleFrequencies";
            public const string EntitiesScheduleTechnologies = "Entities.ScheduleTechnologies";
            public const string EntitiesScheduleFilterTypes = "Entities.ScheduleFilterTypes";
            public const string EntitiesScheduleExecutionStatus = "Entities.EntitiesScheduleExecutionStatus";
            public const string EntitiesScheduleExecutionResultStatus = "Entities.EntitiesScheduleExecutionResultStatus";
            public const string EntitiesScheduleExecutionResultMessage = "Entities.EntitiesScheduleExecutionResultMessage";
            public const string EntitiesScheduleAgents = "Entities.ScheduleAgents";

            /// <summary>
            /// Licence modules, then help texts and their complements, each under its own
            /// "Entities." group.
            /// </summary>
            public const string EntitiesLicenceModules = "Entities.LicenceModules";


            public const string EntitiesHelp = "Entities.Help";
            public const string EntitiesHelpComplement = "Entities.HelpComplement";


            /// <summary>
            /// Tag categories and tags are separate groups, "Entities.TagCategory" and
            /// "Entities.Tag".
            /// </summary>
            public const string EntitiesTagCategory =  "Entities.TagCategory";
            public const string EntitiesTag = "Entities.Tag";


            /// <summary>
            /// Start pages, tasks, task states and delete types close the entity list.
            /// </summary>
            public  const string EntitiesStartPages = "Entities.StartPages";

            public const string EntitiesTasks = "Entities.Tasks";

            public const string EntitiesTaskState = "Entities.TaskState";

            public const string EntitiesDeleteTypes = "Entities.DeleteTypes";
        }
    }

}
