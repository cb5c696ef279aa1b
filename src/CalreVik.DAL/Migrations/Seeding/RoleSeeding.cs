/*
 * Seeds five built-in security roles (Administrator, Data Steward, Data Analyst, User and
 * Everyone). Each role gets French and English translations, application feature rights and
 * per-category metadata rights, and at the end the Admin user becomes a member of Administrator.
 * InnerExecute first resolves the common domain, the Functional and Technical metadata families
 * and the feature records into instance fields, and the role methods only read those fields, so
 * that loading step has to come first. Each role method ends early when CreateRole reports the
 * role as already existing, while the final admin link and logon settings run on every pass.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Seeding.Shared.Enum;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.DAL.Migrations.Seeding
{
    /// <summary>
    /// Overrides InnerExecute, Priority and Category from DataSeedingBase and passes the context
    /// provider to it. The many fields below are per-run state: InnerExecute and
    /// LoadingApplicationFeatures fill them, and the private role methods only consume them.
    /// </summary>
    public class RoleSeeding : DataSeedingBase
    {
        /// <summary>
        /// The injected services are only stored by the constructor, and none of them is called
        /// until InnerExecute runs.
        /// </summary>
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        /// <summary>
        /// Used both to create each role and, in CreateUserAdminRoleSettings, to find the
        /// Administrator role again by name.
        /// </summary>
        private readonly ISecurityElementSeedingOperations _securityElementOperations;
        private readonly IApplicationFeatureSeedingOperations _applicationFeatureSeedingOperations;
        /// <summary>
        /// Every role-level feature right and metadata right written by the Create* methods goes
        /// through this instance.
        /// </summary>
        private readonly IRightsSeedingOperations _rightsOperations;
        /// <summary>
        /// Resolves the two metadata families, the seven categories used by the role methods and
        /// the metadata types inside each category.
        /// </summary>
        private readonly IMetadataCategorizationSeedingOperations _metadataCategorizationOperations;
        /// <summary>
        /// Only used in CreateLogonStartupSettings, to resolve the setting usage, category and the
        /// two definitions that the Admin user's startup values hang on.
        /// </summary>
        private readonly ISettingsSeedingOperations _settingsSeedingOperations;
        /// <summary>
        /// Only GetCommonDomain is called on it, once per InnerExecute.
        /// </summary>
        private readonly IDomainsRecordRepository _domainsRepository;
        private readonly ISettingValuesSeedingOperations _settingValuesSeedingOperations;
        /// <summary>
        /// Has the same interface type as _rightsOperations but is injected as its own parameter.
        /// In this class it is used only for AddUserToRole, when the Admin user joins the
        /// Administrator role.
        /// </summary>
        private readonly IRightsSeedingOperations _userRightsOperations;
        /// <summary>
        /// Only GetUser is called on it; users are looked up here, never created.
        /// </summary>
        private readonly IUserSeedingOperations _userOperations;

        /// <summary>
        /// Set in InnerExecute and read only by CreateUserAdminRoleSettings, where it scopes both
        /// the role membership and the stored startup domain.
        /// </summary>
        private DomainsRecord _commonDomain;
        /// <summary>
        /// The two families scope every GetCategory call. Organizational, Functional, Applicative,
        /// DataQuality and GDPR are looked up under _familyFunctional, while Cartography and
        /// Reporting are looked up under _familyTechnical.
        /// </summary>
        private MetadataFamiliesRecord _familyFunctional;
        private MetadataFamiliesRecord _familyTechnical;
        private IEnumerable<ApplicationFeaturesRecord> _applicationFeaturesWithoutImport;
        /// <summary>
        /// These three lists are filled by LoadingApplicationFeatures. Only Administrator uses all
        /// three, and the steward uses just the customization list.
        /// </summary>
        private IEnumerable<ApplicationFeaturesRecord> _securityApplicationFeatures;
        private IEnumerable<ApplicationFeaturesRecord> _customizationApplicationFeatures;
        private IEnumerable<ApplicationFeaturesRecord> _settingsApplicationFeatures;
        /// <summary>
        /// Each single feature from here down is loaded once by name in LoadingApplicationFeatures
        /// and then granted to one or more roles. Administrator receives all 21 of them.
        /// </summary>
        private ApplicationFeaturesRecord _userCommentManagementApplicationFeature;
        private ApplicationFeaturesRecord _workflowManagementApplicationFeature;
        private ApplicationFeaturesRecord _impactAnalysisManagementApplicationFeature;
        private ApplicationFeaturesRecord _advancedModuleApplicationFeature;
        private ApplicationFeaturesRecord _portalApplicationFeature;
        private ApplicationFeaturesRecord _apiApplicationFeature;
        private ApplicationFeaturesRecord _userCommentReadApplicationFeature;
        private ApplicationFeaturesRecord _userCommentPostApplicationFeature;
        private ApplicationFeaturesRecord _showHistoryApplicationFeature;
        private ApplicationFeaturesRecord _publishImpactAnalysisApplicationFeature;
        private ApplicationFeaturesRecord _tagAssignmentApplicationFeature;
        private ApplicationFeaturesRecord _tagInPortalApplicationFeature;
        private ApplicationFeaturesRecord _tagCreationApplicationFeature;
        private ApplicationFeaturesRecord _accessManagementTasksApplicationFeature;
        private ApplicationFeaturesRecord _createAndAssignTasksApplicationFeature;
        private ApplicationFeaturesRecord _readTasksApplicationFeature;
        private ApplicationFeaturesRecord _administrationTasksApplicationFeature;
        private ApplicationFeaturesRecord _browserExtensionApplicationFeature;
        private ApplicationFeaturesRecord _simpleSearchAccessApplicationFeature;
        private ApplicationFeaturesRecord _dashboardAccessApplicationFeature;
        private ApplicationFeaturesRecord _dataMarketplaceApplicationFeature;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Only assigns the injected services to fields. No lookup or write is made until
        /// InnerExecute.
        /// </summary>
        public RoleSeeding(CalreVikContextProvider contextProvider,
                       ITranslationSeedingOperations translationSeedingOperations,
                       ISecurityElementSeedingOperations securityElementOperations,
                       IApplicationFeatureSeedingOperations applicationFeatureSeedingOperations,
                       IRightsSeedingOperations rightsOperations,
                       IMetadataCategorizationSeedingOperations metadataCategorizationOperations,
                       ISettingsSeedingOperations settingsSeedingOperations,
                       IDomainsRecordRepository domainsRepository,
                       ISettingValuesSeedingOperations settingValuesSeedingOperations,
                       IRightsSeedingOperations userRightsOperations,
                       IUserSeedingOperations userOperations) : base(contextProvider)
        {
            _translationSeedingOperations = translationSeedingOperations;
            _securityElementOperations = securityElementOperations;
            _applicationFeatureSeedingOperations = applicationFeatureSeedingOperations;
            _rightsOperations = rightsOperations;
            _metadataCategorizationOperations = metadataCategorizationOperations;
            _settingsSeedingOperations = settingsSeedingOperations;
            _domainsRepository = domainsRepository;
            _settingValuesSeedingOperations = settingValuesSeedingOperations;
            _userRightsOperations = userRightsOperations;
            _userOperations = userOperations;
        }

        public override int Priority
        {
            // A constant handed to the seeding base class; it does not depend on anything in the
            // database.
            get { return 34000; }
        }


        public override SeedingClassCategories Category => SeedingClassCategories.Entities;

        /// <summary>
        /// Reads every shared record by a fixed internal name before any write. The writes
        /// themselves all happen inside the Create* methods and CreateUserAdminRoleSettings.
        /// </summary>
        protected override void InnerExecute()
        {
            // Fetched once here, even though only the admin link at the end uses it.
            _commonDomain = _domainsRepository.GetCommonDomain();
            // Both families are later dereferenced through MetadataFamilyId in each role method,
            // so they must resolve before any role is created.
            _familyFunctional = _metadataCategorizationOperations.GetFamily("Functional");
            _familyTechnical = _metadataCategorizationOperations.GetFamily("Technical");

            // These eight lookups feed only the filter below; nothing else in the class reads
            // them.
            var applicationFeatureCategoryImportBDD = _applicationFeatureSeedingOperations.GetApplicationFeatureCategory("Import_BDD");
            var applicationFeatureCategoryImportETL = _applicationFeatureSeedingOperations.GetApplicationFeatureCategory("Import_ETL");
            var applicationFeatureCategoryImportCSV = _applicationFeatureSeedingOperations.GetApplicationFeatureCategory("Import_CSV");
            var applicationFeatureCategoryImportDataVizualisation = _applicationFeatureSeedingOperations.GetApplicationFeatureCategory("Import_Datavizualisation");
            var applicationFeatureCategoryImportConnection = _applicationFeatureSeedingOperations.GetApplicationFeatureCategory("Import_Connection");
            var applicationFeatureCategoryDevelopment = _applicationFeatureSeedingOperations.GetApplicationFeatureCategory("development");
            // These two are single features, not categories, so the filter compares them against
            // each feature's own EntityId rather than against its category id.
            var applicationFeatureDataQualityManagement = _applicationFeatureSeedingOperations.GetApplicationFeature("Management_DataQualityManagement");
            var applicationFeatureDataQualityRead = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_ReadDataQuality");
            // Every role gets its feature rights from explicit lists below; this filtered set is
            // stored but never read in this class. It drops features in the import categories, the
            // development category and the two data quality features.
            _applicationFeaturesWithoutImport = _applicationFeatureSeedingOperations.GetAllApplicationFeatures()
                .Where(a => a.ApplicationFeatureCategoryId != applicationFeatureCategoryImportDataVizualisation.EntityId
                         && a.ApplicationFeatureCategoryId != applicationFeatureCategoryImportBDD.EntityId
                         && a.ApplicationFeatureCategoryId != applicationFeatureCategoryImportETL.EntityId
                         && a.ApplicationFeatureCategoryId != applicationFeatureCategoryImportConnection.EntityId
                         && a.ApplicationFeatureCategoryId != applicationFeatureCategoryImportCSV.EntityId
                         && a.ApplicationFeatureCategoryId != applicationFeatureCategoryDevelopment.ApplicationFeatureCategoryId
                         && a.EntityId != applicationFeatureDataQualityManagement.EntityId
                         && a.EntityId != applicationFeatureDataQualityRead.EntityId);

            // This must run before any Create* method, because they read the feature fields it
            // fills; called later, every feature right would be built from null records.
            LoadingApplicationFeatures();
            // Roles are created before the admin link at the end, since
            // CreateUserAdminRoleSettings looks up the Administrator role by name and would find
            // nothing on a fresh database otherwise.
            CreateAdministrator();
            // The other four roles follow Administrator. Each one checks for its own existence, so
            // on a rerun where only some roles are missing, just those are created along with
            // their rights.
            CreateDataSteward();
            CreateDataAnalyst();
            CreateUser();
            CreateEveryone();
            // Runs last and unconditionally, after all five CreateRole calls, whether or not any
            // role was new.
            CreateUserAdminRoleSettings();
        }

        /// <summary>
        /// Fills the feature fields in one place, so every role method grants rights from the same
        /// record instances. It only performs lookups and writes nothing.
        /// </summary>
        private void LoadingApplicationFeatures()
        {
            // The variable names do not match the categories they load: these three hold the
            // security, customization and parameter administration categories.
            var applicationFeaturesDataQuality_RuleDefinition = _applicationFeatureSeedingOperations.GetApplicationFeatureCategory("Administration_Security");
            var applicationFeaturesDataQuality_DataMeasure = _applicationFeatureSeedingOperations.GetApplicationFeatureCategory("Administration_Customization");
            var applicationFeaturesAdministration = _applicationFeatureSeedingOperations.GetApplicationFeatureCategory("Administration_Parameter");
            // These lists are materialised with ToList so several roles can reuse them without
            // querying the features again for each role.
            _securityApplicationFeatures = _applicationFeatureSeedingOperations.GetApplicationFeaturesForCategory(applicationFeaturesDataQuality_RuleDefinition.EntityId).ToList();
            // Customization features go to both Administrator and Data Steward, which is why this
            // list is loaded once and shared.
            _customizationApplicationFeatures = _applicationFeatureSeedingOperations.GetApplicationFeaturesForCategory(applicationFeaturesDataQuality_DataMeasure.EntityId).ToList();
            // The SSO authentication setting is left out of the settings features, so no seeded
            // role, including Administrator, receives a right on it.
            _settingsApplicationFeatures = _applicationFeatureSeedingOperations.GetApplicationFeaturesForCategory(applicationFeaturesAdministration.EntityId).Where(af => af.InternalName != "Settings_SsoAuthentication").ToList();

            // From here on, each feature is fetched by its internal name into its own field. The
            // field names mostly follow those names, but _accessManagementTasksApplicationFeature
            // holds "Management_Tasks" and _simpleSearchAccessApplicationFeature holds
            // "FunctionalityAccess_SimpleAccess".
            _userCommentManagementApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("Management_UserCommentsManagement");
            // Workflow management and, below, the advanced module go to Administrator and Data
            // Steward only.
            _workflowManagementApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("Management_WorkflowManagement");
            // Impact analysis management and the API feature below are granted only to
            // Administrator. Publishing impact analysis goes to both Administrator and the
            // steward.
            _impactAnalysisManagementApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("Management_ImpactAnalysisManagement");
            _advancedModuleApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_AdvancedModule");
            _portalApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_Portal");
            _apiApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_Api");
            // Reading comments is granted to Administrator, the steward and User. Posting comments
            // also reaches Data Analyst.
            _userCommentReadApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_ReadUserComments");
            _userCommentPostApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_PostUserComments");
            _showHistoryApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_ShowHistory");
            _publishImpactAnalysisApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_ImpactAnalysisPublish");
            // The three tag features are granted only to Administrator.
            _tagAssignmentApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_TagAssignment");
            _tagInPortalApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_TagInPortal");
            _tagCreationApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_TagCreation");
            // The four task features, from "Management_Tasks" down to
            // "Management_Administration_Tasks", are also granted only to Administrator.
            _accessManagementTasksApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("Management_Tasks");
            _createAndAssignTasksApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_CreateAndAssignTasks");
            _readTasksApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_ReadMetadataTasks");
            _administrationTasksApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("Management_Administration_Tasks");
            // Carries the Settings_ prefix but is not part of the settings category list, and it
            // is granted only to Administrator as a single feature.
            _browserExtensionApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("Settings_BrowserExtension");
            _dataMarketplaceApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_DataMarketplace");
            _simpleSearchAccessApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_SimpleAccess");
            // Dashboard access goes only to Administrator and Data Steward, while the data
            // marketplace above is also given to Data Analyst.
            _dashboardAccessApplicationFeature = _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_DashboardAccess");
        }

        /// <summary>
        /// This runs on every seeding pass, even when the Administrator role already existed, so
        /// AddUserToRole and the setting values must cope with a link or value that is already
        /// there.
        /// </summary>
        private void CreateUserAdminRoleSettings()
        {
            // This class creates no users, so the "Admin" user has to be present already for the
            // membership and settings below to attach to it.
            var user = _userOperations.GetUser("Admin");
            // The role is fetched by name instead of reusing a CreateRole result, so this also
            // works on passes where CreateAdministrator returned early.
            var adminRole = _securityElementOperations.GetRole("Administrator");
            // The membership is scoped to the common domain, and the same domain is stored as the
            // startup domain below so the first logon lands on a domain where the role applies.
            _userRightsOperations.AddUserToRole(user, adminRole, _commonDomain);

            // Passes the same user, role and domain used for the membership, so the stored startup
            // values point at the link just made.
            CreateLogonStartupSettings(user, adminRole, _commonDomain);
        }

        /// <summary>
        /// Stores the startup domain and startup role as the id text of each record, for example a
        /// RoleId of 1 becomes "1"; GetOrCreate keeps an existing value rather than adding a second
        /// one.
        /// </summary>
        private void CreateLogonStartupSettings(UsersRecord user, RolesRecord role, DomainsRecord domain)
        {
            // The usage and category are resolved first because GetSettingDefinition needs both to
            // pick a definition.
            var usageUser = _settingsSeedingOperations.GetSettingUsage("UserSettings");
            var categoryLogon = _settingsSeedingOperations.GetSettingCategory("Logon");

            // Both definitions are looked up under the UserSettings usage and Logon category; a
            // definition seeded under another usage or category would not be found here.
            var settingDefinitionStartupDomain = _settingsSeedingOperations.GetSettingDefinition("Usr_SelectedStartupDomain", usageUser, categoryLogon);
            var settingDefinitionStartupRoles = _settingsSeedingOperations.GetSettingDefinition("Usr_SelectedStartupRoles", usageUser, categoryLogon);
            // The domain is stored as text, so a DomainId of 3 is saved as "3". The value belongs
            // to the user, not to the role.
            _settingValuesSeedingOperations.GetOrCreateUserSettingValue(settingDefinitionStartupDomain, user, domain.DomainId.ToString());
            // Only one role id is written, although the definition name is plural.
            _settingValuesSeedingOperations.GetOrCreateUserSettingValue(settingDefinitionStartupRoles, user, role.RoleId.ToString());
        }

        /// <summary>
        /// Each Create* method stops at the existence check, so rights and translations are only
        /// written when the role is new; a role changed later in the database is never topped up or
        /// reset by seeding.
        /// </summary>
        private void CreateAdministrator()
        {
            // 0 is the lowest value passed among the seeded roles, against 150 for the steward and
            // analyst, 1000 for User and 10000 for Everyone.
            var result = _securityElementOperations.CreateRole("Administrator", "The super user of the application", 0, false, true);
            // When the role exists, nothing below runs, including CreateTranslation, so
            // translations too are added only once, at creation.
            if (result.Operation == EntitiesOperationEnum.AlreadyExisting)
            {
                return;
            }

            // The French name "Administrateur" differs from the English one, unlike the steward,
            // whose name is the same in both languages.
            CreateTranslation(result.Role, "Administrateur", "Administrator", "Le super utilisateur de l'application", "The super user of the application");

            // Administrator is the only role given the security and settings administration
            // features; the steward shares only the customization set.
            _rightsOperations.CreateRoleFeatureRights(result, _securityApplicationFeatures);
            // The customization list is shared with the steward, so a change to that category
            // affects both roles on a fresh database.
            _rightsOperations.CreateRoleFeatureRights(result, _customizationApplicationFeatures);
            _rightsOperations.CreateRoleFeatureRights(result, _settingsApplicationFeatures);
            // The single-feature grants that follow cover every one of the 21 feature fields
            // filled by LoadingApplicationFeatures, in roughly the order they were loaded.
            _rightsOperations.CreateRoleFeatureRight(result, _userCommentManagementApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _workflowManagementApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _impactAnalysisManagementApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _advancedModuleApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _portalApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _apiApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _userCommentReadApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _userCommentPostApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _showHistoryApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _publishImpactAnalysisApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _tagAssignmentApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _tagInPortalApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _tagCreationApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _accessManagementTasksApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _createAndAssignTasksApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _readTasksApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _administrationTasksApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _browserExtensionApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _simpleSearchAccessApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _dataMarketplaceApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _dashboardAccessApplicationFeature);

            // Administrator gets full rights, meaning read, create, update and disable, on all
            // five functional categories and both technical ones.
            var categoryOrganizational = _metadataCategorizationOperations.GetCategory("Organizational", _familyFunctional.MetadataFamilyId);
            // The same seven categories appear in every role method except two: Everyone gets
            // none, and Data Analyst skips Applicative. What differs between roles is the pattern
            // of the four flags.
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryOrganizational.MetadataCategoryId),
                                                       reading: true, creation: true, update: true, disabling: true);
            // Each GetMetadataTypes call returns the types of one category id, so a type added
            // later to a category gets no rights here on a role that already exists.
            var categoryFunctional = _metadataCategorizationOperations.GetCategory("Functional", _familyFunctional.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryFunctional.MetadataCategoryId),
                                                       reading: true, creation: true, update: true, disabling: true);
            var categoryApplicative = _metadataCategorizationOperations.GetCategory("Applicative", _familyFunctional.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryApplicative.MetadataCategoryId),
                                                       reading: true, creation: true, update: true, disabling: true);
            var categoryDataQuality = _metadataCategorizationOperations.GetCategory("DataQuality", _familyFunctional.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryDataQuality.MetadataCategoryId),
                                                       reading: true, creation: true, update: true, disabling: true);
            // The lookup name is "GDPR"; the spelling of the variable does not affect which
            // category is fetched.
            var categoryGDRP = _metadataCategorizationOperations.GetCategory("GDPR", _familyFunctional.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryGDRP.MetadataCategoryId),
                                                       reading: true, creation: true, update: true, disabling: true);

            // Cartography and Reporting are looked up in the technical family; the same category
            // name under the functional family would be a different record.
            var categoryCartography = _metadataCategorizationOperations.GetCategory("Cartography", _familyTechnical.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryCartography.MetadataCategoryId),
                                                       reading: true, creation: true, update: true, disabling: true);
            var categoryReporting = _metadataCategorizationOperations.GetCategory("Reporting", _familyTechnical.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryReporting.MetadataCategoryId),
                                                       reading: true, creation: true, update: true, disabling: true);
        }

        /// <summary>
        /// The steward has full rights on the functional categories except GDPR, which is
        /// read-only, and on Reporting, while Cartography is read-only.
        /// </summary>
        private void CreateDataSteward()
        {
            // The steward and analyst both pass 150, so whatever reads this value sees them as
            // equal.
            var result = _securityElementOperations.CreateRole("Data Steward", "The referent manager in a governance project. He collects and defines the metadata", 150, true, true);
            // The same early return as Administrator, so an existing steward keeps whatever rights
            // it has in the database.
            if (result.Operation == EntitiesOperationEnum.AlreadyExisting)
            {
                return;
            }

            // The French and English names are both "Data Steward"; only the two descriptions
            // differ.
            CreateTranslation(result.Role, "Data Steward", "Data Steward", "La personne responsable référent dans un projet de gouvernance. Il collecte et définie les métadonnées", "The referent manager in a governance project. He collects and defines the metadata");

            // The steward receives the customization features but neither the security nor the
            // settings list.
            _rightsOperations.CreateRoleFeatureRights(result, _customizationApplicationFeatures);
            // Ten single features follow. Compared with Administrator, the steward lacks impact
            // analysis management, API, the three tag features, the four task features, the
            // browser extension and simple search.
            _rightsOperations.CreateRoleFeatureRight(result, _userCommentManagementApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _workflowManagementApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _advancedModuleApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _portalApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _userCommentReadApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _userCommentPostApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _showHistoryApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _publishImpactAnalysisApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _dataMarketplaceApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _dashboardAccessApplicationFeature);

            // Organizational, Functional, Applicative and DataQuality get all four flags here, the
            // same as for Administrator.
            var categoryOrganizational = _metadataCategorizationOperations.GetCategory("Organizational", _familyFunctional.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryOrganizational.MetadataCategoryId),
                                                       reading: true, creation: true, update: true, disabling: true);
            var categoryFunctional = _metadataCategorizationOperations.GetCategory("Functional", _familyFunctional.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryFunctional.MetadataCategoryId),
                                                       reading: true, creation: true, update: true, disabling: true);
            var categoryApplicative = _metadataCategorizationOperations.GetCategory("Applicative", _familyFunctional.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryApplicative.MetadataCategoryId),
                                                       reading: true, creation: true, update: true, disabling: true);
            var categoryDataQuality = _metadataCategorizationOperations.GetCategory("DataQuality", _familyFunctional.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryDataQuality.MetadataCategoryId),
                                                       reading: true, creation: true, update: true, disabling: true);
            var categoryGDRP = _metadataCategorizationOperations.GetCategory("GDPR", _familyFunctional.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryGDRP.MetadataCategoryId),
                                                       reading: true, creation: false, update: false, disabling: false);

            var categoryCartography = _metadataCategorizationOperations.GetCategory("Cartography", _familyTechnical.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryCartography.MetadataCategoryId),
                                                       reading: true, creation: false, update: false, disabling: false);
            var categoryReporting = _metadataCategorizationOperations.GetCategory("Reporting", _familyTechnical.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryReporting.MetadataCategoryId),
                                                       reading: true, creation: true, update: true, disabling: true);
        }

        /// <summary>
        /// User only reads: the four functional categories and Reporting can be read, and GDPR and
        /// Cartography get rights rows with every flag false.
        /// </summary>
        private void CreateUser()
        {
            // The fourth argument is true here, as for the steward and the analyst, whereas
            // Administrator and Everyone pass false.
            var result = _securityElementOperations.CreateRole("User", "A simple user of the application", 1000, true, true);
            if (result.Operation == EntitiesOperationEnum.AlreadyExisting)
            {
                return;
            }

            // Unlike Administrator, the French name "Utilisateur" and the English name "User" are
            // passed separately, with matching descriptions in each language.
            CreateTranslation(result.Role, "Utilisateur", "User", "Un utilisateur simple de l'application", "A simple user of the application");

            // User's five features are all access features: portal, reading and posting comments,
            // history and simple search. No management or settings feature is granted.
            _rightsOperations.CreateRoleFeatureRight(result, _portalApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _userCommentReadApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _userCommentPostApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _showHistoryApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _simpleSearchAccessApplicationFeature);

            // The four functional categories other than GDPR are read-only for User: reading true,
            // the other three flags false.
            var categoryOrganizational = _metadataCategorizationOperations.GetCategory("Organizational", _familyFunctional.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryOrganizational.MetadataCategoryId),
                                                       reading: true, creation: false, update: false, disabling: false);
            var categoryFunctional = _metadataCategorizationOperations.GetCategory("Functional", _familyFunctional.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryFunctional.MetadataCategoryId),
                                                       reading: true, creation: false, update: false, disabling: false);
            var categoryApplicative = _metadataCategorizationOperations.GetCategory("Applicative", _familyFunctional.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryApplicative.MetadataCategoryId),
                                                       reading: true, creation: false, update: false, disabling: false);
            var categoryDataQuality = _metadataCategorizationOperations.GetCategory("DataQuality", _familyFunctional.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryDataQuality.MetadataCategoryId),
                                                       reading: true, creation: false, update: false, disabling: false);
            // GDPR is the only functional category User cannot read.
            var categoryGDRP = _metadataCategorizationOperations.GetCategory("GDPR", _familyFunctional.MetadataFamilyId);
            // Rights are still written with all flags false rather than skipped, so the role has
            // an explicit record for these categories.
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryGDRP.MetadataCategoryId),
                                                       reading: false, creation: false, update: false, disabling: false);

            var categoryCartography = _metadataCategorizationOperations.GetCategory("Cartography", _familyTechnical.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryCartography.MetadataCategoryId),
                                                       reading: false, creation: false, update: false, disabling: false);
            // Reporting is the only technical category User can read.
            var categoryReporting = _metadataCategorizationOperations.GetCategory("Reporting", _familyTechnical.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryReporting.MetadataCategoryId),
                                                       reading: true, creation: false, update: false, disabling: false);
        }

        /// <summary>
        /// Everyone only gets simple search, the one feature granted to every seeded role except
        /// the steward.
        /// </summary>
        private void CreateEveryone()
        {
            // Like Administrator, Everyone passes false as the fourth argument, unlike the three
            // roles in between.
            var result = _securityElementOperations.CreateRole("Everyone", "Any one who has access to the application", 10000, false, true);
            if (result.Operation == EntitiesOperationEnum.AlreadyExisting)
            {
                return;
            }

            // The English description here says "Anyone" while the role itself is created with
            // "Any one"; they are separate strings, and each must be edited to change its own
            // text.
            CreateTranslation(result.Role, "Tout le monde", "Everyone", "Toute personne ayant accès à l'application", "Anyone who has access to the application");

            // Everyone gets no CreateRoleMetadataRights call, so it has no per-category rows at
            // all, unlike User, whose denied categories still get explicit rows.
            _rightsOperations.CreateRoleFeatureRight(result, _simpleSearchAccessApplicationFeature);
        }


        /// <summary>
        /// The analyst is created after the steward but before User; no shown step depends on that
        /// position, as each role method only reads the shared fields.
        /// </summary>
        private void CreateDataAnalyst()
        {
            // Uses the same 150, true, true arguments as the steward; only the name and
            // description differ.
            var result = _securityElementOperations.CreateRole("Data Analyst", "The person who explores and uses business data to extract KPIs", 150, true, true);
            if (result.Operation == EntitiesOperationEnum.AlreadyExisting)
            {
                return;
            }

            // The French name "Analyste de données" and its description are stored alongside the
            // English text under the role's InternalName.
            CreateTranslation(result.Role, "Analyste de données", "Data Analyst", "La personne qui explore et exploite les données métier pour en extraire des KPI", "The person who explores and uses business data to extract KPIs");

            // The functional category is split in two calls so the "Informations" type alone may
            // be created; the filters use != and == on the same name so every type falls in
            // exactly one call.
            var categoryFunctional = _metadataCategorizationOperations.GetCategory("Functional", _familyFunctional.MetadataFamilyId);
            // For example, if Functional holds three types A, B and Informations, this call gives
            // A and B reading only. The call below gives Informations reading plus creation. If no
            // type is named Informations, the second call receives an empty sequence.
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryFunctional.MetadataCategoryId).Where(t => t.InternalName != "Informations"),
                                                       reading: true, creation: false, update: false, disabling: false);
            // Creation is granted without update or disabling, so through this role the analyst
            // can add Informations entries but not change or disable them.
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryFunctional.MetadataCategoryId).Where(t => t.InternalName == "Informations"),
                                                       reading: true, creation: true, update: false, disabling: false);

            // The analyst gets read-only rights on every category it is given, and the Applicative
            // category is not given to it at all, so no row is written for it.
            var categoryOrganizational = _metadataCategorizationOperations.GetCategory("Organizational", _familyFunctional.MetadataFamilyId);
            // Organizational, DataQuality, GDPR, Cartography and Reporting all get reading only,
            // with the same flags for each.
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryOrganizational.MetadataCategoryId),
                                                       reading: true, creation: false, update: false, disabling: false);
            var categoryDataQuality = _metadataCategorizationOperations.GetCategory("DataQuality", _familyFunctional.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryDataQuality.MetadataCategoryId),
                                                       reading: true, creation: false, update: false, disabling: false);
            // User has no read on GDPR, but the analyst can read GDPR types.
            var categoryGDRP = _metadataCategorizationOperations.GetCategory("GDPR", _familyFunctional.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryGDRP.MetadataCategoryId),
                                                       reading: true, creation: false, update: false, disabling: false);

            // Cartography is readable here, whereas User has every flag false on it.
            var categoryCartography = _metadataCategorizationOperations.GetCategory("Cartography", _familyTechnical.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryCartography.MetadataCategoryId),
                                                       reading: true, creation: false, update: false, disabling: false);
            var categoryReporting = _metadataCategorizationOperations.GetCategory("Reporting", _familyTechnical.MetadataFamilyId);
            _rightsOperations.CreateRoleMetadataRights(result,
                                                       _metadataCategorizationOperations.GetMetadataTypes(categoryReporting.MetadataCategoryId),
                                                       reading: true, creation: false, update: false, disabling: false);

            // These two features are fetched again by name instead of using the loaded fields; the
            // result is the same records as long as the lookup by name is stable.
            _rightsOperations.CreateRoleFeatureRight(result, _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_PostUserComments"));
            // The analyst's four features are posting comments, portal, data marketplace and
            // simple search. It does not get the comment-reading feature that User and the steward
            // receive.
            _rightsOperations.CreateRoleFeatureRight(result, _applicationFeatureSeedingOperations.GetApplicationFeature("FunctionalityAccess_Portal"));
            _rightsOperations.CreateRoleFeatureRight(result, _dataMarketplaceApplicationFeature);
            _rightsOperations.CreateRoleFeatureRight(result, _simpleSearchAccessApplicationFeature);
        }

        /// <summary>
        /// Names and descriptions are stored in French and English, keyed on the role's
        /// InternalName; the two trailing arguments are passed as null.
        /// </summary>
        private void CreateTranslation(RolesRecord role, string french, string english, string frenchDescription, string englishDescription)
        {
            // CreateTranslationForEntity receives the role record itself and its InternalName,
            // followed by the French name, English name, French description and English
            // description in that order.
            _translationSeedingOperations.CreateTranslationForEntity(role, role.InternalName, french, english,
                                                                     frenchDescription, englishDescription, null, null);
        }
    }
}
