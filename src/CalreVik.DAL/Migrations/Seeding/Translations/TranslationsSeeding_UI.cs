/*
 * Runs the translation seeding for every UI page and shared UI element through one entry point
 * that calls 97 seeding methods in a fixed order.
 */
namespace CalreVik.DAL.Migrations.Seeding.Translations;

public partial class TranslationsSeeding
{
    /// <summary>
    /// Private. It calls 97 seeding methods one after another, with no branching, arguments or
    /// error handling. An exception thrown by any of them stops the calls that follow it. A new
    /// page's seeding method is not run here until a call to it is added to this list.
    /// </summary>
    private void UIAllPageLoad()
    {
        // The first call, made before the login page and all other page seeders.
        CustomKendoTranslate();
        UILoginPage();
        UILicencePage();
        UIRequestForgotPassword();
        UIInitPasswordChange();
        UIUserGroupInUserGroupsAction();
        UIUserGroupInUserGroupsDelete();
        UIUserGroupRoleAction();
        UIAdministrationLogsList();
        UIAdministrationLogDetails();
        UIAdministrationRolesCreate();
        UIAdministrationRoleDelete();
        UIAdministrationDomainDelete();
        UIAdministrationDomainGroupList();
        UIAdministrationDomainList();
        UIAdministrationDomainAction();
        UIAdministrationUserList();
        UIAdministrationUserAction();
        UIAdministrationUserGroupsList();
        UIAdministrationUserGroupsCreate();
        UIAdministrationUserGroupsDelete();
        UIAdministrationUserGroupsSummary();
        UIAdministrationUserSummary();
        UIAdministrationRoleSummary();
        UIAdministrationDomainSummary();
        UIAdministrationDomainGroupSummary();
        UIAdministrationExportTranslate();
        UIAdministrationDomainGroupAction();
        UIAdministrationApplicationSettings();
        UIAdministrationApplicationSettingsValidation();
        UIAdministrationMetadataTypeList();
        UIAdministrationMetadataTypeAction();
        UIAdministrationFieldCategoriesList();
        UIAdministrationSecurityOverview();
        UIAdministrationMetaModel();
        UIAdministrationAssociationDefinitionsList();
        UIAdministrationCustomInterface();
        UIAdministrationAssociationDefinitionAction();
        UIAdministrationLicense();
        UIAdministrationLanguage();
        UIAdministrationExternalConnections();
        UIMetadataInstanceAction();
        UIAdvancedModuleMetadataInstanceList();
        UIAdvancedModuleMetadataAction();
        UIAdvancedModuleAssociationInstanceAction();
        UITranslationAction();
        UIAdvancedModuleCommentsMetadataAction();
        UIAdvancedModuleImpactAnalysis();
        UITags();
        UITagAssignments();
        UIDataQualityLabels();
        UIOrganizationUserCommentsManagement();
        UIOrganizationRecycleBin();
        UIFormatDateTimeElapsed();
        UIUserMetadataSearch();
        UIMetadataAdvancedSearch();
        UIMetadataHistorical();
        UIWidgetLabels();
        UIDashboardLabels();
        UIMetadataDuplicateListPopin();
        UIMetadataInstanceActionPage();
        UIAssociationDuplicateReferenceDataPopin();
        UIAdministrationMetadataTypesOrderList();
        UIAdministrationListsOfValuesList();
        UIAdministrationTags();
        UIAdministrationListsOfValuesAction();
        UIAdministrationSynonymsAction();
        UIAdministrationFieldWeightingAction();
        UIAdministrationCustomPortal();
        UIAdministrationUsageStatistics();
        // These eight calls are kept together. The two common methods come before the page,
        // history, agent and notification methods that follow them.
        UiScheudleCommon();
        UiScheudleParameterCommon();
        UiSchedulePage();
        UiScheduleByTechnologyPage();
        UiScheduleHistory();
        UiScheduleHistoryDetail();
        UiScheduleAgentListAndAction();
        UiScheduleExecutionNotifications();
        UIDocumentationVisualization();
        UIUserProfile();
        UIUserContextualMenu();
        GenericViewLabels();
        UITechnicalDataMaintenance();
        UITechnicalStoredProcedure();
        UIMenu();
        UIFilterPortalByDomains();
        UIFilterMarketplaceByDomains();
        UIMarketplace();
        UIHelpWindow();
        UIPersonalSpaceUserExport();
        UIUserContextualApiToken();
        UIPersonalSpaceUserApiToken();
        UIPersonalSpaceUserFavorites();
        UIPersonalSpaceUserImpactAnalysis();
        UIOrganizationImpactAnalysisManagement();
        UITechnicalAiSearchAdministration();
        UIImportConnection();
    }
}
