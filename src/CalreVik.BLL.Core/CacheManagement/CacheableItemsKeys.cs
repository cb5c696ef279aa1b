/*
 * Names one string key for each cached collection, grouped by subject. The groups cover data
 * types, languages and translations, users and roles, domains and settings, features and menus,
 * metadata and fields, associations, workflows, value lists, schedules, licences, grid options,
 * help and start pages. All values are distinct, so no two collections share a key.
 * CacheLifetimeManager ignores the key, so every one of these collections gets the same lifetime.
 */
namespace CalreVik.BLL.Core.CacheManagement
{
    /// <summary>
    /// Being const, each value is copied into the calling code at compile time. Changing a value
    /// therefore takes effect in another assembly only after that assembly is rebuilt.
    /// </summary>
    public class CacheableItemsKeys
    {
        /// <summary>
        /// Each value repeats its constant's name exactly, except for the two keys noted below. A
        /// search for the key text therefore finds the constant.
        /// </summary>
        public const string DataTypesCollectionKey = "DataTypesCollectionKey";
        public const string WeightsCollectionKey = "WeightsCollectionKey";
        public const string SynonymsCollectionKey = "SynonymsCollectionKey";

        /// <summary>
        /// A single key covers the whole languages collection.
        /// </summary>
        public const string LanguagesCollectionKey = "LanguagesCollectionKey";

        /// <summary>
        /// The translation groups, labels, items and types are four separate keys, so each of those
        /// collections is cached and looked up on its own.
        /// </summary>
        public const string TranslationGroupsCollectionKey = "TranslationGroupsCollectionKey";

        public const string TranslationLabelsCollectionKey = "TranslationLabelsCollectionKey";
        public const string TranslationItemsCollectionKey = "TranslationItemsCollectionKey";
        public const string TranslationTypesCollectionKey = "TranslationTypesCollectionKey";

        /// <summary>
        /// Users, their settings, their actions and user groups each have their own key. The
        /// membership and role links follow in the next block.
        /// </summary>
        public const string UsersCollectionKey = "UsersCollectionKey";
        public const string UserSettingsCollectionKey = "UserSettingsCollectionKey";
        public const string UserActionsCollectionKey = "UserActionsCollectionKey";
        public const string UserGroupsCollectionKey = "UserGroupsCollectionKey";

        /// <summary>
        /// Links from users and user groups to roles, and between users, groups and groups of
        /// groups, each get their own key apart from the roles themselves.
        /// </summary>
        public const string RolesCollectionKey = "RolesCollectionKey";
        public const string RoleRightFeaturesCollectionKey = "RoleRightFeaturesCollectionKey";
        public const string RoleRightMetadatasCollectionKey = "RoleRightMetadatasCollectionKey";
        public const string UserInUserGroupsCollectionKey = "UserInUserGroupsCollectionKey";
        public const string UserRolesCollectionKey = "UserRolesCollectionKey";
        public const string UserGroupInUserGroupsCollectionKey = "UserGroupInUserGroupsCollectionKey";
        public const string UserGroupRolesCollectionKey = "UserGroupRolesCollectionKey";

        /// <summary>
        /// Domains, domain groups and the link of domains to groups are three separate keys.
        /// </summary>
        public const string DomainsCollectionKey = "DomainsCollectionKey";
        public const string DomainGroupsCollectionKey = "DomainGroupsCollectionKey";
        public const string DomainInDomainGroupsCollectionKey = "DomainInDomainGroupsCollectionKey";
        /// <summary>
        /// Application settings, setting categories, setting definitions and setting usages are
        /// kept under separate keys.
        /// </summary>
        public const string ApplicationSettingsCollectionKey = "ApplicationSettingsCollectionKey";
        public const string SettingCategoriesCollectionKey = "SettingCategoriesCollectionKey";
        public const string SettingDefinitionsCollectionKey = "SettingDefinitionsCollectionKey";

        public const string SettingUsagesCollectionKey = "SettingUsagesCollectionKey";

        /// <summary>
        /// "Categorys" is spelled this way in both the name and the value, so any text lookup must
        /// keep that spelling.
        /// </summary>
        public const string ApplicationFeatureCategorysCollectionKey = "ApplicationFeatureCategorysCollectionKey";

        public const string ApplicationFeaturesCollectionKey = "ApplicationFeaturesCollectionKey";
        public const string ApplicationFeatureMenusCollectionKey = "ApplicationFeatureMenusCollectionKey";
        public const string MenusCollectionKey = "MenusCollectionKey";
        public const string MenuTypesCollectionKey = "MenuTypesCollectionKey";

        /// <summary>
        /// Metadata families, categories, types, fields, field tags and their data types, type
        /// menus and creation origins each get their own key.
        /// </summary>
        public const string MetadataFamiliesCollectionKey = "MetadataFamiliesCollectionKey";
        public const string MetadataCategoriesCollectionKey = "MetadataCategoriesCollectionKey";
        public const string MetadataTypesCollectionKey = "MetadataTypesCollectionKey";
        public const string FieldCategoriesCollectionKey = "FieldCategoriesCollectionKey";
        public const string FieldsCollectionKey = "FieldsCollectionKey";
        public const string FieldTagsDefinitionsCollectionKey = "FieldTagsDefinitionsCollectionKey";
        public const string FieldTagsDefinitionDataTypesCollectionKey = "FieldTagsDefinitionDataTypesCollectionKey";
        public const string MetadataTypeMenusCollectionKey = "MetadataTypeMenusCollectionKey";
        public const string MetadataCreationOriginsCollectionKey = "MetadataCreationOriginsCollectionKey";

        /// <summary>
        /// Association definitions, element definitions, elements, link terminations and link types
        /// are separate keys.
        /// </summary>
        public const string AssociationDefinitionsCollectionKey = "AssociationDefinitionsCollectionKey";
        public const string AssociationElementDefinitionsCollectionKey = "AssociationElementDefinitionsCollectionKey";
        public const string AssociationElementsCollectionKey = "AssociationElementsCollectionKey";

        public const string AssociationLinkTerminationsCollectionKey = "AssociationLinkTerminationsCollectionKey";

        public const string AssociationLinkTypesCollectionKey = "AssociationLinkTypesCollectionKey";

        /// <summary>
        /// Several workflow names here are singular, such as Workflow, State and Transition, and
        /// their values keep the same singular spelling.
        /// </summary>
        public const string WorkflowCollectionKey = "WorkflowCollectionKey";
        public const string StateCollectionKey = "StateCollectionKey";
        public const string RoleRightWorkflowTransitionCollectionKey = "RoleRightWorkflowTransitionCollectionKey";
        public const string MetadataTypesWorkflowCollectionKey = "MetadataTypesWorkflowCollectionKey";
        public const string StatesMetadataVisibilityOptionCollectionKey = "StatesMetadataVisibilityOptionCollectionKey";
        public const string TransitionActionCollectionKey = "TransitionActionCollectionKey";
        public const string TransitionCollectionKey = "TransitionCollectionKey";
        public const string TransitionsStartStateCollectionKey = "TransitionsStartStateCollectionKey";

        /// <summary>
        /// The value reads "WorkflowActionsCategories" while the name reads
        /// "WorkflowActionCategory". Code that matches the entry by text must use the value.
        /// </summary>
        public const string WorkflowActionCategoryCollectionKey = "WorkflowActionsCategoriesCollectionKey";
        public const string WorkflowActionsCollectionKey = "WorkflowActionsCollectionKey";
        public const string WorkflowEventTriggersCollectionKey = "WorkflowEventTriggersCollectionKey";
        public const string WorkflowMetadataVisibilityOptionsCollectionKey = "WorkflowMetadataVisibilityOptionsCollectionKey";
        public const string WorkflowMetadataOperationsCollectionKey = "WorkflowMetadataOperationsCollectionKey";

        public const string ValueListsCollectionKey = "ValueListsCollectionKey";
        /// <summary>
        /// "Propertys" is spelled this way in both the name and the value.
        /// </summary>
        public const string FieldDomainPropertysCollectionKey = "FieldDomainPropertysCollectionKey";
        public const string ValueListChoicesCollectionKey = "ValueListChoicesCollectionKey";

        /// <summary>
        /// Schedule execution details, statuses, settings, frequencies, triggers, agents,
        /// technology menus and result messages and statuses each get their own key.
        /// </summary>
        public const string ScheduleExecutionDetailsCollectionKey = "ScheduleExecutionDetailsCollectionKey";
        public const string ScheduleExecutionStatusCollectionKey = "ScheduleExecutionStatusCollectionKey";
        public const string SchedulesCollectionKey = "SchedulesCollectionKey";
        public const string ScheduleSettingsCollectionKey = "ScheduleSettingsCollectionKey";
        /// <summary>
        /// This is the second value that differs from its name: the value says
        /// "ScheduleTechnologys" and the name says "ScheduleTechnologies".
        /// </summary>
        public const string ScheduleTechnologiesCollectionKey = "ScheduleTechnologysCollectionKey";
        /// <summary>
        /// Mail templates are listed among the schedule keys but have a separate key of their own.
        /// </summary>
        public const string MailTemplatesCollectionKey = "MailTemplatesCollectionKey";
        public const string ScheduleFrequenciesCollectionKey = "ScheduleFrequenciesCollectionKey";
        public const string ScheduleTriggersCollectionKey = "ScheduleTriggersCollectionKey";
        public const string ScheduleAgentsCollectionKey = "ScheduleAgentsCollectionKey";
        public const string ScheduleTechnologyMenusCollectionKey = "ScheduleTechnologyMenusCollectionKey";
        public const string ScheduleExecutionResultMessagesCollectionKey = "ScheduleExecutionResultMessagesCollectionKey";
        public const string ScheduleExecutionResultStatusesCollectionKey = "ScheduleExecutionResultStatusesCollectionKey";

        /// <summary>
        /// Licence modules and licence keys use the "Licence" spelling in both name and value.
        /// </summary>
        public const string LicenceModulesCollectionKey = "LicenceModulesCollectionKey";
        public const string LicenceKeysCollectionKey = "LicenceKeysCollectionKey";

        public const string UserGridOptionsCollectionKey = "UserGridOptionsCollectionKey";

        /// <summary>
        /// Help entries and their complements are two separate keys.
        /// </summary>
        public const string HelpsCollectionKey = "HelpsCollectionKey";
        public const string HelpComplementsCollectionKey = "HelpComplementsCollectionKey";

        public const string StartPagesCollectionKey = "StartPagesCollectionKey";
    }
}
