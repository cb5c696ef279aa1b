/*
 * Seeds the user setting definitions with their translations, then the admin account, plus a
 * second account when test data is requested. InnerExecute runs CreateSettingDefinitionsForUser
 * first. That method loads the string and integer data types, the usage and the categories into
 * fields, then defines six logon settings, each with a translation. Only after that are users
 * created, with the default language. The fields hold records fetched during that step and are
 * reused across the definition calls.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding
{
    /// <summary>
    /// Permet de créer l'utilisateur admin s'il n'existe pas encore.
    /// </summary>
    public class UsersSeeding : DataSeedingBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly ILanguagesRecordRepository _languagesRepository;

        private readonly IDataTypeSeedingOperations _dataTypeOperations;
        private readonly IUserSeedingOperations _userOperations;
        private readonly ISettingsSeedingOperations _settingsSeedingOperation;
        private readonly ITranslationSeedingOperations _translationSeedingOperations;

        /// <summary>
        /// Filled by CreateSettingDefinitionsForUser and null until it runs; each of the six
        /// definitions takes its data type from either this field or _longType.
        /// </summary>
        private DataTypesRecord _stringType;
        /// <summary>
        /// Holds the record returned by IntegerFieldType; the startup domain and start page
        /// settings use it.
        /// </summary>
        private DataTypesRecord _longType;
        private SettingUsagesRecord _userSettingUsage;
        private SettingCategoriesRecord _userSettingLoginCategory;
        private SettingCategoriesRecord _userSettingNavigationCategory;
        /// <summary>
        /// The time zone definition is the only one of the six kept in a field after the method
        /// returns; the others live in locals.
        /// </summary>
        private SettingDefinitionsRecord _startupTimeZone;

        public UsersSeeding(
            CalreVikContextProvider contextProvider, ILanguagesRecordRepository languagesRepository,
            IDataTypeSeedingOperations dataTypeOperations, IUserSeedingOperations userOperations, ISettingsSeedingOperations settingsSeedingOperation, ITranslationSeedingOperations translationSeedingOperations
            ) : base(contextProvider)
        {
            _languagesRepository = languagesRepository;
            _dataTypeOperations = dataTypeOperations;
            _userOperations = userOperations;
            _settingsSeedingOperation = settingsSeedingOperation;
            _translationSeedingOperations = translationSeedingOperations;
        }

        /// <summary>
        /// 44000 lies between the schedule agent value (40000) and the task states value (70000).
        /// </summary>
        public override int Priority
        {
            get { return 44000; }
        }

        public override SeedingClassCategories Category
        {
            get
            {
                return SeedingClassCategories.Entities;
            }
        }

        protected override void InnerExecute()
        {
            // Création des setting de session
            CreateSettingDefinitionsForUser();

            // Read once and used as the language of every account created below.
            var defaultLanguage = _languagesRepository.GetDefaultLanguage();
            // The admin account is created on every run of this step, whether or not test data is
            // requested; both accounts pass false for createUserInAzureAD.
            _userOperations.CreateUser(
                    logonName: "Admin",
                    email: "admin@company.example",
                    firstName: "Admin",
                    lastName: "Admin",
                    password: "<ADMIN_PASSWORD_HASH>",
                    languageId: defaultLanguage.LanguageId,
                    createUserInAzureAD: false
                );

            // CreateTestData comes from DataSeedingBase; when it is false, only the admin account
            // is created here.
            if (CreateTestData)
            {
                _userOperations.CreateUser(
                    logonName: "User",
                    email: "user@company.example",
                    firstName: "Prenom",
                    lastName: "Nom",
                    password: "<ADMIN_PASSWORD_HASH>",
                    languageId: defaultLanguage.LanguageId,
                    createUserInAzureAD: false
                );
            }
        }


        /// <summary>
        /// Création des paramètres par défaut des utilisateurs.
        /// </summary>
        private void CreateSettingDefinitionsForUser()
        {
            // Fetches the shared records first, since every GetOrCreateSettingDefinition call
            // below needs a data type, the logon category and the user settings usage. All six
            // definitions go into the Logon category.
            _stringType = _dataTypeOperations.StringFieldType();
            _longType = _dataTypeOperations.IntegerFieldType();
            _userSettingUsage = _settingsSeedingOperation.GetOrCreateSettingUsage("UserSettings", "Settings used for users.");
            _userSettingLoginCategory = _settingsSeedingOperation.GetOrCreateSettingCategory("Logon", "Temp category for test purpose");
            _userSettingNavigationCategory = _settingsSeedingOperation.GetOrCreateSettingCategory("Navigation", "Setting category for user navigation");


            // Session
            SettingDefinitionsRecord defaultDomain = _settingsSeedingOperation.GetOrCreateSettingDefinition("Usr_SelectedStartupDomain", null, _longType, _userSettingLoginCategory, _userSettingUsage, "DomainId to apply at user logon", true, false);
            // Each translation key is the record's InternalDescription plus " setting
            // translation". If InternalDescription matches the description passed in, this key
            // becomes "DomainId to apply at user logon setting translation".
            _translationSeedingOperations.CreateTranslationForEntity(defaultDomain, defaultDomain.InternalDescription + " setting translation", "Domaine par défaut de l'utilisateur", "Default user domain", "Permet de spécifier le domaine par défaut de l'utilisateur", "Setting to specify user domain default ");
            // All six settings (domain, roles, time zone, start page, start page parameter, portal
            // domains) pass null as the second argument and true, false as the last two. Only the
            // data type differs: integer for the domain and start page, string for the rest.
            SettingDefinitionsRecord defaultRoles = _settingsSeedingOperation.GetOrCreateSettingDefinition("Usr_SelectedStartupRoles", null, _stringType, _userSettingLoginCategory, _userSettingUsage, "List of role ids to apply at user logon", true, false);
            _translationSeedingOperations.CreateTranslationForEntity(defaultRoles, defaultRoles.InternalDescription + " setting translation", "Rôles par défaut de l'utilisateur", "Default user roles", "Permet de spécifier les roles par défaut de l'utilisateur", "Setting to specify user roles default");
            _startupTimeZone = _settingsSeedingOperation.GetOrCreateSettingDefinition("Usr_SelectedTimeZone", null, _stringType, _userSettingLoginCategory, _userSettingUsage, "Define Time Zone", true, false);
            _translationSeedingOperations.CreateTranslationForEntity(_startupTimeZone, _startupTimeZone.InternalDescription + " setting translation", "Fuseau horaire de l'utilisateur", "User Time Zone", "Permet de spécifier le fuseau horaire de l'utilisateur", "Setting to specify user time zone");
            SettingDefinitionsRecord defaultPage = _settingsSeedingOperation.GetOrCreateSettingDefinition("Usr_SelectedStartPage", null, _longType, _userSettingLoginCategory, _userSettingUsage, "Default page to redirect at user logon", true, false);
            _translationSeedingOperations.CreateTranslationForEntity(defaultPage, defaultPage.InternalDescription + " setting translation", "Page de démarrage par défaut de l'utilisateur", "Default user start page", "Permet de spécifier la page de démarrage par défaut de l'utilisateur", "Allows you to specify the user's default start page");
            SettingDefinitionsRecord defaultPageParameter = _settingsSeedingOperation.GetOrCreateSettingDefinition("Usr_SelectedStartPageParameter", null, _stringType, _userSettingLoginCategory, _userSettingUsage, "Parameter of the default page to redirect at user logon", true, false);
            _translationSeedingOperations.CreateTranslationForEntity(defaultPageParameter, defaultPageParameter.InternalDescription + " setting translation", "Paramètre de la page de démarrage par défaut de l'utilisateur", "Default user start page setting", "Permet de spécifier le paramètre de la page de démarrage par défaut de l'utilisateur", "Allows you to specify the user's default start page setting");
            // The portal setting is typed as a string, like the roles setting, and its description
            // calls it a list of domain ids, while the single startup domain above uses the
            // integer type.
            SettingDefinitionsRecord defaultDomainPortal = _settingsSeedingOperation.GetOrCreateSettingDefinition("Usr_SelectedPortalStartupDomains", null, _stringType, _userSettingLoginCategory, _userSettingUsage, "List of domain ids to apply on portal at user logon", true, false);
            _translationSeedingOperations.CreateTranslationForEntity(defaultDomainPortal, defaultDomainPortal.InternalDescription + " setting translation", "Domaines du portail par défaut de l'utilisateur", "Default user portal domains", "Permet de spécifier les domaines du portail par défaut de l'utilisateur", "Setting to specify default user domain for portal");
        }
    }
}
