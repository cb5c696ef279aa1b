/*
 * Gathers constant string keys named after page titles, one for each screen, so code can name a
 * title through a compile-time constant instead of repeating a literal. Because these are const
 * fields, C# copies each value into every assembly that uses it at compile time, so a changed
 * value only reaches callers after they are rebuilt. Most screens follow a List, ActionEdit and
 * ActionCreate triple, and a few have a single entry or an extra one. The value, not the constant
 * name, is the key text that has to match wherever the titles are stored.
 */
namespace CalreVik.Contracts.Constants.Globalization
{
    public static class TranslationPageTitlesItems
    {
        /// <summary>
        /// These two values start with a lowercase letter, unlike most keys here, so a
        /// case-sensitive match must use exactly this spelling.
        /// </summary>
        public const string DefaultTitle = "defaultTitle";
        public const string PageTitlePrefix = "pageTitlePrefix";

        /// <summary>
        /// Each value in this triple equals its constant name, which is the pattern most of the
        /// class keeps.
        /// </summary>
        public const string SecurityDomainsList = "SecurityDomainsList";
        public const string SecurityDomainsActionEdit = "SecurityDomainsActionEdit";
        public const string SecurityDomainsActionCreate = "SecurityDomainsActionCreate";

        public const string SecurityUsersList = "SecurityUsersList";
        public const string SecurityUsersActionEdit = "SecurityUsersActionEdit";
        public const string SecurityUsersActionCreate = "SecurityUsersActionCreate";

        public const string SecurityRolesList = "SecurityRolesList";
        public const string SecurityRolesActionEdit = "SecurityRolesActionEdit";
        public const string SecurityRolesActionCreate = "SecurityRolesActionCreate";

        public const string SecurityDomainGroupsList = "SecurityDomainGroupsList";
        public const string SecurityDomainGroupsActionEdit = "SecurityDomainGroupsActionEdit";
        public const string SecurityDomainGroupsActionCreate = "SecurityDomainGroupsActionCreate";

        public const string SecurityUsersGroupsList = "SecurityUsersGroupsList";
        /// <summary>
        /// The constant names say Group but the values say Groups, so code matching on the text
        /// gets SecurityUsersGroupsActionEdit and SecurityUsersGroupsActionCreate.
        /// </summary>
        public const string SecurityUsersGroupActionEdit = "SecurityUsersGroupsActionEdit";
        public const string SecurityUsersGroupActionCreate = "SecurityUsersGroupsActionCreate";

        public const string CustomMetadataTypesList = "CustomMetadataTypesList";
        public const string CustomMetadataTypesActionEdit = "CustomMetadataTypesActionEdit";
        public const string CustomMetadataTypesActionCreate = "CustomMetadataTypesActionCreate";
        /// <summary>
        /// This extra key sits beside the usual triple and has no Edit or Create counterpart of its
        /// own.
        /// </summary>
        public const string CustomMetadataTypesOrder = "CustomMetadataTypesOrder";

        public const string CustomAssociationsDefinitionsList = "CustomAssociationsDefinitionsList";
        public const string CustomAssociationsDefinitionsActionEdit = "CustomAssociationsDefinitionsActionEdit";
        public const string CustomAssociationsDefinitionsActionCreate = "CustomAssociationsDefinitionsActionCreate";

        public const string CustomListsOfValuesList = "CustomListsOfValuesList";
        public const string CustomListsOfValuesActionEdit = "CustomListsOfValuesActionEdit";
        public const string CustomListsOfValuesActionCreate = "CustomListsOfValuesActionCreate";

        /// <summary>
        /// Tags have only a list key, with no edit or create entry.
        /// </summary>
        public const string CustomTagsList = "CustomTagsList";

        public const string CustomWorkflowsList = "CustomWorkflowsList";
        public const string CustomWorkflowsActionEdit = "CustomWorkflowsActionEdit";
        public const string CustomWorkflowsActionCreate = "CustomWorkflowsActionCreate";

        public const string CustomInterface = "CustomInterface";

        public const string ScheduleImport = "ScheduleImport";
        public const string ImportMetadata = "ImportMetadata";
        public const string ImportMetadataResults = "ImportMetadataResults";
        public const string ImportMetadataTranslations = "ImportMetadataTranslations";
        public const string ImportMetadataTranslationsResults = "ImportMetadataTranslationsResults";
        /// <summary>
        /// The association constants are singular, while their values are plural:
        /// ImportAssociations and ImportAssociationsResults.
        /// </summary>
        public const string ImportAssociation = "ImportAssociations";
        public const string ImportAssociationResults = "ImportAssociationsResults";
        /// <summary>
        /// The values spell Dataquality with a lowercase q, so the text differs in case from the
        /// constant names.
        /// </summary>
        public const string ImportDataQuality = "ImportDataquality";
        public const string ImportDataQualityResults = "ImportDataqualityResults";
        /// <summary>
        /// This key uses the singular Result, unlike the plural Results of the other import result
        /// keys above.
        /// </summary>
        public const string ImportTranslationsResult = "ImportTranslationsResult";

        public const string OrganizationCommentsList = "OrganizationCommentsList";
        public const string OrganizationDataQualityManagement = "OrganizationDataQualityManagement";
        public const string OrganizationWorkflow = "OrganizationWorkflow";
        public const string OrganizationImpactAnalysis = "OrganizationImpactAnalysis";

        public const string Dashboard = "Dashboard";
        public const string TaggedMetadataList = "TaggedMetadataList";

        public const string InformationList = "InformationList";

        /// <summary>
        /// The value has a lowercase initial letter, as the two keys at the top do.
        /// </summary>
        public const string PortalMetadataInstanceActionDetails = "portalMetadataInstanceActionDetails";

        public const string AdvancedModuleMetadataInstancesList = "AdvancedModuleMetadataInstancesList";
        public const string AdvancedModuleMetadataInstanceActionCreate = "AdvancedModuleMetadataInstanceActionCreate";
        public const string AdvancedModuleMetadataInstanceActionEdit = "AdvancedModuleMetadataInstanceActionEdit";
        public const string AdvancedModuleAssociationInstanceActionCreate = "AdvancedModuleAssociationInstanceActionCreate";
        public const string AdvancedModuleAssociationInstanceActionEdit = "AdvancedModuleAssociationInstanceActionEdit";

        public const string Licenses = "Licenses";

        public const string AdministrationLanguageImport = "AdministrationLanguageImport";
        public const string AdministrationLanguageCreate = "AdministrationLanguageCreate";
        public const string AdministrationLanguageEdit = "AdministrationLanguageEdit";
        public const string AdministrationLanguageManagement = "AdministrationLanguageManagement";
        public const string AdministrationApplicationSetting = "AdministrationApplicationSetting";
        /// <summary>
        /// This value starts with Organization, like the keys further up, even though it is listed
        /// among the administration keys.
        /// </summary>
        public const string OrganizationTasksManagement = "OrganizationTasksManagement";
    }
}
