/*
 * Holds the string keys for page titles, grouped by region into administration, organization,
 * portal, advanced module, user and marketplace pages. Lookups see only the string values, and
 * several of these differ from their constant names in case or in number, so a maintainer must
 * check the value rather than the name. Most entity pages follow a List, ActionEdit and
 * ActionCreate pattern, so a new page of the same kind would usually add all three. Region blocks
 * are only editor folding and have no effect on the compiled constants.
 */
namespace CalreVik.Contracts.Constants.Globalization
{
    public static class TranslationPageTitlesItems
    {
        /// <summary>
        /// These two values begin with a lowercase letter, unlike most of the Pascal-case values
        /// below.
        /// </summary>
        public const string DefaultTitle = "defaultTitle";
        public const string PageTitlePrefix = "pageTitlePrefix";

        #region Administration
        /// <summary>
        /// Each administered entity has a list page, an edit page and a create page, and the value
        /// for each equals its constant name.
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
        /// The name says Group in the singular, but the value says "Groups"; anything matching on
        /// the string sees "SecurityUsersGroupsActionEdit".
        /// </summary>
        public const string SecurityUsersGroupActionEdit = "SecurityUsersGroupsActionEdit";
        public const string SecurityUsersGroupActionCreate = "SecurityUsersGroupsActionCreate";

        public const string CustomMetadataTypesList = "CustomMetadataTypesList";
        public const string CustomMetadataTypesActionEdit = "CustomMetadataTypesActionEdit";
        public const string CustomMetadataTypesActionCreate = "CustomMetadataTypesActionCreate";
        /// <summary>
        /// Metadata types have a fourth page for ordering, beyond the usual list, edit and create
        /// pages.
        /// </summary>
        public const string CustomMetadataTypesOrder = "CustomMetadataTypesOrder";

        public const string CustomAssociationsDefinitionsList = "CustomAssociationsDefinitionsList";
        public const string CustomAssociationsDefinitionsActionEdit = "CustomAssociationsDefinitionsActionEdit";
        public const string CustomAssociationsDefinitionsActionCreate = "CustomAssociationsDefinitionsActionCreate";

        public const string CustomListsOfValuesList = "CustomListsOfValuesList";
        public const string CustomListsOfValuesActionEdit = "CustomListsOfValuesActionEdit";
        public const string CustomListsOfValuesActionCreate = "CustomListsOfValuesActionCreate";

        public const string CustomSynonyms = "CustomSynonyms";
        public const string CustomFieldWeighting = "CustomFieldWeighting";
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
        /// Both values here use "Associations" in the plural, though the constant names are
        /// singular.
        /// </summary>
        public const string ImportAssociation = "ImportAssociations";
        public const string ImportAssociationResults = "ImportAssociationsResults";
        
        /// <summary>
        /// The values spell "Dataquality" with a lowercase q, so a case-sensitive lookup for
        /// "ImportDataQuality" would not match.
        /// </summary>
        public const string ImportDataQuality = "ImportDataquality";
        public const string ImportDataQualityResults = "ImportDataqualityResults";

        /// <summary>
        /// This key ends in "Result" in the singular, while the other import result keys above end
        /// in "Results".
        /// </summary>
        public const string ImportTranslationsResult = "ImportTranslationsResult";

        #endregion 



        #region Organization
        public const string OrganizationCommentsList = "OrganizationCommentsList";
        public const string OrganizationDataQualityManagement = "OrganizationDataQualityManagement";
        public const string OrganizationWorkflow = "OrganizationWorkflow";
        public const string OrganizationRecycleBin = "OrganizationRecycleBin";

        #endregion



        #region Portal        
        public const string Dashboard = "Dashboard";
        public const string TaggedMetadataList = "TaggedMetadataList";
        public const string InformationList = "InformationList";
        public const string SimpleSearch = "SimpleSearch";
        /// <summary>
        /// This value starts with a lowercase "p", unlike the rest of the portal keys.
        /// </summary>
        public const string PortalMetadataInstanceActionDetails = "portalMetadataInstanceActionDetails";

        #endregion

        #region ModuleAdvanced
        public const string AdvancedModuleMetadataInstancesList = "AdvancedModuleMetadataInstancesList";
        public const string AdvancedModuleMetadataInstanceActionCreate = "AdvancedModuleMetadataInstanceActionCreate";
        public const string AdvancedModuleMetadataInstanceActionEdit = "AdvancedModuleMetadataInstanceActionEdit";
        public const string AdvancedModuleAssociationInstanceActionCreate = "AdvancedModuleAssociationInstanceActionCreate";
        public const string AdvancedModuleAssociationInstanceActionEdit = "AdvancedModuleAssociationInstanceActionEdit";

        #endregion    



        #region Administration
        /// <summary>
        /// A second region with the same name as the first; OrganizationTasksManagement is kept
        /// here even though its name begins with Organization.
        /// </summary>
        public const string Licenses = "Licenses";
        public const string AdministrationLanguageImport = "AdministrationLanguageImport";
        public const string AdministrationLanguageCreate = "AdministrationLanguageCreate";
        public const string AdministrationLanguageEdit = "AdministrationLanguageEdit";
        public const string AdministrationLanguageManagement = "AdministrationLanguageManagement";
        public const string AdministrationApplicationSetting = "AdministrationApplicationSetting";
        public const string OrganizationTasksManagement = "OrganizationTasksManagement";
        public const string AdministrationUsageStatistics = "AdministrationUsageStatistics";

        #endregion   



        #region User´s Pages
        /// <summary>
        /// Keys for the pages that belong to the signed-in user.
        /// </summary>
        public const string UserImpactAnalysis = "UserImpactAnalysis";
        public const string UserFavorites = "UserFavorites";
        public const string UserTasks = "UserTasks";
        public const string UserExport = "UserExport";
        #endregion User´s Pages



        #region DataMarketPlace
        /// <summary>
        /// The value uses a lowercase "p" in marketplace, as does the constant name; the region
        /// name does not.
        /// </summary>
        public const string DataMarketplace = "DataMarketplace";
        #endregion DataMarketPlace
    }
}
