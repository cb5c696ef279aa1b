/*
 * Sorts translation group identifiers into two nested static classes, KeyedElementsGroups and
 * EntitiesGroups. Most values are dotted paths whose first segment is an area such as Generic,
 * Enum, Translations, UI or Entities, but many are flat words, and constant names often differ
 * from their values. Const values are copied into calling assemblies at compile time, so an edited
 * value takes effect elsewhere only after those assemblies are rebuilt. Renaming a constant leaves
 * its stored key text unchanged.
 */
namespace CalreVik.Contracts.Constants.Globalization
{
   public static class TranslationsKeys
    {
        /// <summary>
        /// Mixes naming schemes: dotted prefixes such as Generic., Enum., Translations., UI.,
        /// Metadata., Association. and Workflow. sit beside undotted keys such as MenuPortalFilter
        /// or Scheduler, so no single prefix picks out every key in this class.
        /// </summary>
        public static class KeyedElementsGroups
        {
           
            /// <summary>
            /// The six Generic keys share the prefix 'Generic.'. 'Generic.Import' is also the start
            /// of 'Generic.ImportMail', so a StartsWith test on the first matches both.
            /// </summary>
            public const string GenericStatus = "Generic.Status";
            public const string GenericErrors = "Generic.Errors";
            public const string GenericLabels = "Generic.Labels";
            public const string GenericNotifications = "Generic.Notifications";
            public const string GenericImportLabels = "Generic.Import";
            public const string GenericImportMailLabels = "Generic.ImportMail";

            /// <summary>
            /// Most Enum keys start with 'Enum.'. The part after the dot sometimes repeats 'Enum',
            /// as in 'Enum.EnumTagManagementResult', and sometimes does not, so copy the exact
            /// value rather than rebuilding it from the constant name.
            /// </summary>
            public const string EnumPictureUpdateResult = "Enum.PictureUpdateResult";
            public const string FileAttachmentUpdateResult = "Enum.FileAttachmentUpdateResult";
            public const string EnumUserSettingsEnum = "Enum.UserSettings";
            public const string EnumUserAccountStates = "Enum.UserAccountStates";
            /// <summary>
            /// The value says Registration while the constant says Management, so code using
            /// EnumUserManagementResult reads the 'Enum.EnumUserRegistrationResult' group.
            /// </summary>
            public const string EnumUserManagementResult = "Enum.EnumUserRegistrationResult";
            public const string EnumUserRoleManagementResult = "Enum.EnumUserRoleManagementResult";
            public const string EnumUserInUserGroupManagementResult = "Enum.EnumUserInUserGroupManagementResult";
            public const string EnumFieldManagementResult = "Enum.FieldManagementResult";
            public const string EnumFieldCategoryManagementResult = "Enum.FieldCategoryManagementResult";
            public const string EnumMetadataTypeManagementResult = "Enum.MetadataTypeManagementResult";
            public const string EnumAuthenticationResult = "Enum.AuthenticationResult";
            public const string EnumUserGroupRoleManagementResult = "Enum.EnumUserGroupRoleManagementResult";
            public const string EnumUserCommentManagementResult = "Enum.EnumUserCommentManagementResult";
            public const string EnumTagManagementResult = "Enum.EnumTagManagementResult";
            public const string EnumScheduleManagementResult = "Enum.ScheduleManagementResult";
            public const string EnumScheduleSettingsManagementResult = "Enum.ScheduleSettingsManagementResult";
            /// <summary>
            /// This value and the next have no 'Enum.' prefix, so a search for keys starting with
            /// 'Enum.' does not return them.
            /// </summary>
            public const string EnumLanguageManagementResult = "EnumLanguageManagementResult";
            public const string EnumUserGridOptionsResult = "EnumUserGridOptionsResult";


            /// <summary>
            /// 'Translations.Import' is a leading substring of 'Translations.Import.Errors', and
            /// the Export pair works the same way, so a prefix match on the shorter key also picks
            /// up its error group.
            /// </summary>
            public const string TranslationsAction = "Translations.Action";
            public const string TranslationsImportErrors = "Translations.Import.Errors";
            public const string TranslationsImport = "Translations.Import";
            public const string TranslationsExportErrors = "Translations.Export.Errors";
            public const string TranslationsExport = "Translations.Export";


            /// <summary>
            /// UI keys mostly begin with 'UI.', and most administration keys with
            /// 'UI.Administration.'; keys whose case or dots differ are noted where they occur.
            /// </summary>
            public const string UIPageTitles = "UI.PagesTitles";
            public const string UILoginPage = "UI.LoginPage";
            public const string UILicencePage = "UI.LicencePage";

            public const string UIAdministrationDomainList = "UI.Administration.Domain";
            public const string UIAdministrationCustomInterface = "UI.Administration.CustomInterface";

            public const string UIAdministrationDomainGroupsList = "UI.Administration.DomainGroupsList";

            public const string UIAdministrationUsersGroupsList = "UI.Administration.UsersGroupsList";

            public const string UIAdministrationUsersGroupsCreate = "UI.Administration.UsersGroupsCreate";

            public const string UIAdministrationUserGroupsDelete = "UI.Administration.UsersGroupsDelete";
            public const string UIAdministrationUserGroupSummary = "UI.Administration.UserGroupSummary";
            public const string UIAdministrationUserSummary = "UI.Administration.UserSummary";
            public const string UIAdministrationRoleSummary = "UI.Administration.RoleSummary";
            public const string UIAdministrationDomainSummary = "UI.Administration.DomainSummary";
            public const string UIAdministrationDomainGroupSummary = "UI.Administration.DomainGroupSummary";
            public const string UIAdministrationUserList = "UI.Administration.UserList";
            /// <summary>
            /// This key is 'UI.Administration.Translations.Export', which is distinct from
            /// TranslationsExport ('Translations.Export') above even though both end in the same
            /// segment.
            /// </summary>
            public const string UIAdministrationTranslationsExport= "UI.Administration.Translations.Export";
            public const string UIAdministrationTranslationsCommon = "UI.Administration.Translations.Common";

            public const string UIAdministrationLogsList = "UI.Administration.LogsList";
            public const string UIAdministrationLogDetail = "UI.Administration.LogDetail";


            public const string UIAdministrationSecurityOverview = "UI.Administration.SecurityOverview";

            public const string UIAdministrationMetaModel = "UI.Administration.MetaModel";

            public const string UIAdministrationRolesList = "UI.Administration.RolesList";
            public const string UIAdministrationRolesCreate = "UI.Administration.RolesCreate";
            public const string UIAdministrationRolesDelete = "UI.Administration.RolesDelete";

            /// <summary>
            /// The constant name uses the singular User, while the value reads 'UsersAction'.
            /// </summary>
            public const string UIAdministrationUserAction = "UI.Administration.UsersAction";

            public const string UIAdministrationDomainAction = "UI.Administration.DomainAction";
            public const string UIAdministrationDomainDelete = "UI.Administration.DomainDelete";

            public const string UIAdministrationUserGroupInUserGroupsAction = "UI.Administration.UserGroupInUserGroupsAction";

            public const string UIAdministrationUserGroupInUserGroupsDelete = "UI.Administration.UserGroupInUserGroupsDelete";

            /// <summary>
            /// This value starts with 'Ui.' rather than 'UI.', so a case-sensitive comparison does
            /// not group it with the other 'UI.Administration.' keys.
            /// </summary>
            public const string UiAdministrationUserGroupRole = "Ui.Administration.UserGroupRole";

            public const string UIAdministrationDomainGroupAction = "UI.Administration.DomainGroupAction";

            public const string UIAdministrationApplicationSettings = "UI.Administration.ApplicationSettings";
            public const string UIAdministrationApplicationSettingsValidation = "UI.Administration.ApplicationSettingsValidation";

            public const string UIAdministrationMetadataTypeList = "UI.Administration.MetadataTypeList";
            public const string UIAdministrationMetadataTypeAction = "UI.Administration.MetadataTypeAction";

            public const string UIAdministrationAssociationsDefinitionsList = "UI.Administration.AssociationDefinitionsList";
            public const string UIAdministrationAssociationDefinitionAction = "UI.Administration.AssociationDefinitionAction";

            public const string UIAdvancedModuleMetadataInstanceAction = "UI.AdvancedModule.MetadataInstanceAction";
            /// <summary>
            /// The last segment repeats the whole constant name, giving
            /// 'UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList', unlike the sibling
            /// AdvancedModule keys.
            /// </summary>
            public const string UIAdvancedModuleMetadataInstanceList = "UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList";
            public const string UIAdvancedModuleAssociationInstanceAction = "UI.AdvancedModule.AssociationInstanceAction";
            public const string UIAdvancedModuleCommentsMetadataAction = "UI.AdvancedModule.CommentsMetadataAction";
            public const string UIAdvancedModuleImpactAnalysis = "UI.AdvancedModule.ImpactAnalysis";

            public const string UIOrganizationUserCommentsManagements = "UI.Organization.UserCommentsManagements";
            public const string UIOrganizationWorkflow = "UI.Organization.Workflow";

            public const string UIPortalRelatedMetadata = "UI.Portal.RelatedMetadata";
            
            public const string UIHistoricalMetadataInstance = "UI.Historical.MetadataInstance";

            public const string UIAdministrationMetadataTypeOrderList = "UI.Administration.MetadataTypeOrderList";

            public const string UIAdministrationCustomPortal = "UI.Administration.CustomPortal";
            public const string UIAdministrationListsOfValuesList = "UI.Administration.ListsOfValuesList";
            public const string UIAdministrationListsOfValuesAction = "UI.Administration.ListsOfValuesAction";
            public const string UIAdministrationTagsList = "UI.Administration.TagsList";
            public const string UIAdministrationExternalConnections = "UI.Administration.ExternalConnections";
            /// <summary>
            /// From here several keys, such as 'MenuPortalFilter', 'UIMetadataInstanceAction' and
            /// 'PopInParameterExport', are single undotted words that no area prefix captures.
            /// </summary>
            public const string MenuPortalFilter = "MenuPortalFilter";

            public const string UIMetadataInstanceAction = "UIMetadataInstanceAction";
            
            public const string PopInParameterExport = "PopInParameterExport";

            /// <summary>
            /// The constant name starts with Ui, but the value uses upper-case
            /// 'UI.RequestForgotPassword'.
            /// </summary>
            public const string UiRequestForgotPassword = "UI.RequestForgotPassword";
            public const string UIInitPasswordChange = "UI.InitPasswordChange";

            public const string TranslationDemoSamples = "TranslationDemoSamples";

            public const string UnitTestsSamples = "UnitTestsSamples";

            /// <summary>
            /// Import keys come in pairs, a base key and an '.Errors' key, and the base value is a
            /// prefix of its error value; the Association pair below has the same shape.
            /// </summary>
            public const string MetadataImportErrors = "Metadata.Import.Errors";
            public const string MetadataImport = "Metadata.Import";
            public const string UIFormatDateTimeElapsed = "UIFormatDateTimeElapsed";

            /// <summary>
            /// Workflow keys mix the 'Workflow.' and 'Enum.' prefixes, so no single prefix covers
            /// them all.
            /// </summary>
            public const string WorklowDefaultValues = "Workflow.DefaultValues";
            public const string EnumWorkflowManagementResult = "Enum.EnumWorkflowManagementResult";
            public const string EnumStateWorkflowManagementResult = "Enum.EnumStateWorkflowManagementResult";
            public const string EnumTransitionWorkflowManagementResult = "Enum.EnumTransitionWorkflowManagementResult";
            /// <summary>
            /// Stored as 'UI.AdministrationWorkflow', with no dot between Administration and
            /// Workflow, so it does not match a 'UI.Administration.' prefix.
            /// </summary>
            public const string UIAdministrationWorkflow = "UI.AdministrationWorkflow";

            public const string EnumWorkflowValidationError = "Enum.WorkflowValidationErrors";

            /// <summary>
            /// The enum key carries the 'Enum.' prefix, while its partner UIAdministrationLicense
            /// is stored undotted.
            /// </summary>
            public const string EnumLicenceManagementResult = "Enum.EnumLicenceManagementResult";
            public const string UIAdministrationLicense = "UIAdministrationLicense";

            public const string DataQuality = "DataQuality";

            /// <summary>
            /// The two search keys are flat words, while EnumMetadataInstanceGroupingTypes follows
            /// the dotted 'Enum.' form.
            /// </summary>
            public const string MetadataSearch = "MetadataSearch";
            public const string MetadataAdvancedSearch = "MetadataAdvancedSearch";
            public const string EnumMetadataInstanceGroupingTypes = "Enum.EnumMetadataInstanceGroupingTypes";

            public const string Dashboard = "Dashboard";

            public const string AssociationImportErrors = "Association.Import.Errors";
            public const string AssociationImport = "Association.Import";


            public const string CustomKendoTranslate = "CustomKendoTranslate";

            /// <summary>
            /// 'ConnectivityApi.Errors' and 'Connectivity.Errors' are separate groups.
            /// 'Connectivity.' is not a prefix of 'ConnectivityApi.', so a prefix match on
            /// 'Connectivity.' returns only the Errors and Infos keys.
            /// </summary>
            public const string ConnectivityApiErrors = "ConnectivityApi.Errors";

            public const string ConnectivityErrors = "Connectivity.Errors";

            public const string ConnectivityInfos = "Connectivity.Infos";

            /// <summary>
            /// The schedule keys are flat words. 'Scheduler' is a prefix of 'SchedulerCommon' and
            /// 'SchedulerByTechnology', and 'ScheduleHistory' is a prefix of
            /// 'ScheduleHistoryDetail', so only an exact comparison separates them.
            /// </summary>
            public const string SchedulerCommon = "SchedulerCommon";

            public const string Scheduler = "Scheduler";

            public const string ScheduleExecution = "ScheduleExecution";
            public const string SchedulerByTechnology = "SchedulerByTechnology";
            public const string ScheduleHistory = "ScheduleHistory";
            public const string ScheduleHistoryDetail = "ScheduleHistoryDetail";
            /// <summary>
            /// The constant is singular, but its value is the plural 'ScheduleAgents'.
            /// </summary>
            public const string ScheduleAgent = "ScheduleAgents";

            /// <summary>
            /// Stored as the dotted 'UI.Documentation.Visualization', although the neighbouring
            /// keys in this block are undotted.
            /// </summary>
            public const string DocumentationVisualization = "UI.Documentation.Visualization";
            public const string UIAdministrationLanguage = "UIAdministrationLanguage";
            public const string UITechnicalDataMaintenance = "UITechnicalDataMaintenance";

            /// <summary>
            /// The value drops the UI part of the constant name and is just 'Subscription'.
            /// </summary>
            public const string UISubscription = "Subscription";

            public const string UIUserProfile = "UIUserProfile";

            public const string GenericAnalysisReportMailLabels = "GenericAnalysisReportMailLabels";

            public const string CustomPortal = "CustomPortal";
            public const string UIHelpWindow = "UIHelpWindow";
            /// <summary>
            /// Unlike the surrounding constants, this field, the next one and APIMessages are
            /// static string fields. Their values are read at run time rather than copied into
            /// callers, and they cannot appear in switch case labels or attribute arguments.
            /// </summary>
            public static string UIMetadataDuplicateListPopin = "UIMetadataDuplicateListPopin";
            public static string UIAssociationDuplicateReferenceDataPopin = "UIAssociationDuplicateReferenceDataPopin";
            public const string UIOrganizationImpactAnalysisManagement = "UIOrganizationImpactAnalysisManagement";
            public const string TasksFeatureLabels = "TasksFeatureLabels";
            public static string APIMessages = "APIMessages";
            /// <summary>
            /// These mail label keys are flat names, like GenericAnalysisReportMailLabels above,
            /// not the dotted 'Generic.ImportMail'.
            /// </summary>
            public const string GenericMetadataTaskAssignedToRoleMailLabels = "GenericMetadataTaskAssignedToRoleMailLabels";
            public const string GenericMetadataTaskTransitionTriggeredMailLabels = "GenericMetadataTaskTransitionTriggeredMailLabels";
        }

        /// <summary>
        /// Every value in this class starts with 'Entities.'. 'Entities.Workflow', 'Entities.Help'
        /// and 'Entities.Tag' are prefixes of 'Entities.WorkflowStates', 'Entities.HelpComplement'
        /// and 'Entities.TagCategory', so they need an exact comparison to avoid matching those
        /// too.
        /// </summary>
        public static class EntitiesGroups
        {
            public const string EntitiesUserGroups = "Entities.UserGroups";
            public const string EntitiesDomains = "Entities.Domains";
            public const string EntitiesLanguages = "Entities.Languages";
            public const string EntitiesMenu = "Entities.Menu";
            public const string EntitiesRoles = "Entities.Roles";
            public const string EntitiesDomainGroups = "Entities.DomainGroups";
            public const string EntitiesApplicationFeatures = "Entities.ApplicationFeatures";
            public const string EntitiesApplicationFeaturesCategories = "Entities.ApplicationFeaturesCategories";
            public const string EntitiesTranslationTypes = "Entities.TranslationTypes"; 
            public const string EntitiesMetadataFamilies = "Entities.MetadataFamilies";
            public const string EntitiesMetadataCategories = "Entities.MetadataCategories";
            public const string EntitiesMetadataTypes = "Entities.MetadataTypes";
            public const string EntitiesFieldCategories = "Entities.FieldCategories";
            public const string EntitiesFields = "Entities.Fields";
            public const string EntitiesDataTypes = "Entities.DataTypes";
            public const string EntitiesMetadataCreationOrigins = "Entities.MetadataCreationOrigins";
            /// <summary>
            /// The value ends in the singular 'FieldTagsDefinition', although the constant name is
            /// plural.
            /// </summary>
            public const string EntitiesFieldTagsDefinitions = "Entities.FieldTagsDefinition";

            public const string EntitiesWorkflowActionCategories = "Entities.WorkflowActionCategories";
            public const string EntitiesWorkflowActions = "Entities.WorkflowActions";
            public const string EntitiesWorkflowEventTriggers = "Entities.WorkflowEventTriggers";
            public const string EntitiesWorkflowMetadataVisibilityOptions = "Entities.WorkflowMetadataVisibilityOptions";
            public const string EntitiesWorkflowMetadataOperations = "Entities.WorkflowMetadataOperations";
            public const string EntitiesWorkflow = "Entities.Workflow";
            public const string EntitiesWorkflowStates = "Entities.WorkflowStates";
            public const string EntitiesWorkflowTransitions = "Entities.WorkflowTransitions";

            public const string EntitiesValueLists = "Entities.ValueLists";
            /// <summary>
            /// This value and the three schedule execution values below repeat 'Entities' after the
            /// prefix, as in 'Entities.EntitiesValueListChoices'.
            /// </summary>
            public const string EntitiesValueListChoices = "Entities.EntitiesValueListChoices";

            public const string EntitiesSettingCategories = "Entities.SettingCategories";
            public const string EntitiesSettingDefinitions = "Entities.SettingDefinitions";
            public const string EntitiesSettingUsages = "Entities.SettingUsages";
            public const string EntitiesAssociationLinkTypes = "Entities.AssociationLinkTypes";
            public const string EntitiesAssociationLinkTerminations = "Entities.AssociationLinkTerminations";
            public const string EntitiesAssociationDefinitions = "Entities.AssociationDefinitions";
            public const string EntitiesAssociationElementDefinitions = "Entities.AssociationElementDefinitions";

            public const string EntitiesTestDomainInsensitive = "Entities.TestDomainInsensitive";

            public const string EntitiesScheduleFrequencies = "Entities.ScheduleFrequencies";
            public const string EntitiesScheduleTechnologies = "Entities.ScheduleTechnologies";

            public const string EntitiesScheduleExecutionStatus = "Entities.EntitiesScheduleExecutionStatus";
            public const string EntitiesScheduleExecutionResultStatus = "Entities.EntitiesScheduleExecutionResultStatus";
            public const string EntitiesScheduleExecutionResultMessage = "Entities.EntitiesScheduleExecutionResultMessage";

            public const string EntitiesScheduleAgents = "Entities.ScheduleAgents";
            public const string EntitiesLicenceModules = "Entities.LicenceModules";
            public const string EntitiesHelp = "Entities.Help";
            public const string EntitiesHelpComplement = "Entities.HelpComplement";

            public const string EntitiesTagCategory = "Entities.TagCategory";
            public const string EntitiesTag = "Entities.Tag";

            public const string EntitiesTasks = "Entities.Tasks";
            public const string EntitiesTaskState = "Entities.TaskState";
        }
    }
}
