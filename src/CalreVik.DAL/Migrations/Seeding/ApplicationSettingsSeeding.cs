/*
 * Seeds the application-level configuration. It registers one setting usage, then a series of
 * setting categories, each holding setting definitions, French and English translations and, for
 * most definitions, an application-wide value. InnerExecute is reached through the base class. It
 * first stores the usage record in _applicationSettingUsage, then runs one private helper per
 * category, and every helper passes that stored record to each definition it creates. Inside a
 * helper, each definition is requested before its translation and value, because both of those
 * calls take the record the definition call returns. Default and seeded values are all passed as
 * strings, whatever data type the setting is given.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Consts;
using CalreVik.Framework.Helpers;
using Microsoft.EntityFrameworkCore;
using NLog;
using System;

namespace CalreVik.DAL.Migrations.Seeding
{
    /// <summary>
    /// One seeding step derived from DataSeedingBase. In the code shown here it never touches the
    /// context itself: the context provider only goes to the base constructor, and every write goes
    /// through the four operation services. The class keeps one piece of mutable state, the usage
    /// record, which is filled at the start of InnerExecute and read by all the category helpers.
    /// </summary>
    public class ApplicationSettingsSeeding : DataSeedingBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Creates or fetches usages, categories and setting definitions. The definition records it
        /// returns are the handles that the translation and value services need, so nearly every
        /// block below starts with a call on this service and feeds its result to the other two.
        /// </summary>
        private readonly ISettingsSeedingOperations _settingsSeedingOperation;
        /// <summary>
        /// Writes the application-wide value for a definition. It receives either the returned
        /// record's DefaultValue or an explicit string, depending on the helper.
        /// </summary>
        private readonly ISettingValuesSeedingOperations _settingValuesSeedingOperations;
        /// <summary>
        /// Writes the French and English label and description for a category or definition record.
        /// Descriptions may be null when a caller omits them.
        /// </summary>
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        /// <summary>
        /// Supplies the data type objects (boolean, integer, string, protected string, JSON) passed
        /// into each definition. They are fetched again for every definition rather than cached in
        /// this class.
        /// </summary>
        private readonly IDataTypeSeedingOperations _dataTypeOperations;
        /// <summary>
        /// Null until InnerExecute assigns it. Every helper passes this field into each
        /// GetOrCreateSettingDefinition call, so any helper run before that assignment would link
        /// its definitions to a null usage.
        /// </summary>
        private SettingUsagesRecord _applicationSettingUsage;

        public override int Priority => 50000;

        public override SeedingClassCategories Category => SeedingClassCategories.Entities;

        /// <summary>
        /// Only contextProvider is forwarded to the base. The four services are stored as given,
        /// with no null check, so a missing service shows up only when InnerExecute first calls it:
        /// at the usage request for the settings service, or inside the first helper for the
        /// others.
        /// </summary>
        public ApplicationSettingsSeeding(CalreVikContextProvider contextProvider,
            ISettingsSeedingOperations settingsSeedingOperation,
            ISettingValuesSeedingOperations settingValuesSeedingOperations,
            ITranslationSeedingOperations translationSeedingOperations,
            IDataTypeSeedingOperations dataTypeOperations) : base(contextProvider)
        {
            _settingsSeedingOperation = settingsSeedingOperation;
            _settingValuesSeedingOperations = settingValuesSeedingOperations;
            _translationSeedingOperations = translationSeedingOperations;
            _dataTypeOperations = dataTypeOperations;
        }

        protected override void InnerExecute()
        {
            // This must run before any helper, because each helper reads the field set here. With
            // one usage record shared this way, all the definitions from the twelve helpers below
            // end up attached to the same "ApplicationSettings" usage.
            _applicationSettingUsage = _settingsSeedingOperation.GetOrCreateSettingUsage("ApplicationSettings", "Settings used at application level.");

            // Apart from the shared usage field, the helpers pass no data between them, and each
            // one creates its own category. Their order here sets the order in which categories
            // and settings are requested, and a new helper must also be called from this list or
            // it never runs.
            GetOrCreateTechnicalSettings();
            GetOrCreateSmtpSetting();
            GetOrCreatePortalSettings();
            GetOrCreateExternalConnectionSettings();
            GetOrCreateBrowserExtensionSettings();
            GetOrCreateSecuritySettings();
            GetOrCreateUICustomizationSettings();
            GetOrCreateNotificationsSettings();
            GetOrCreateMenuSettings();
            GetOrCreateImpactAnalysisSettings();
            GetOrCreateSeparatorLabel();
            GetOrCreateHelpSettings();
        }

        /// <summary>
        /// Fills the "Technical" category. It seeds five boolean seeding switches, then a full-text
        /// switch and eleven integer settings for timeouts, thresholds, retention days and start
        /// hours. Every setting goes through the same three calls: definition, translation, then an
        /// application value copied from the returned definition's DefaultValue.
        /// </summary>
        private void GetOrCreateTechnicalSettings()
        {
            var setCategory = _settingsSeedingOperation.GetOrCreateSettingCategory("Technical", "Category for technical settings, not intended to be directly managed by end user");
            // No descriptions are passed, so CreateCategoryTranslation forwards null for both the
            // French and English description.
            CreateCategoryTranslation(setCategory, "Paramètres techniques", "Technical parameters");


            //GetOrCreateSetting Seeding
            var settingSeeding = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_Technical_ExecuteSeeding", "false",
                _dataTypeOperations.BooleanFieldType(), setCategory, _applicationSettingUsage, "Setting to specify if the Data Seeding must be processed at application startup", true);

            // The translation is written out here instead of going through
            // CreateDefinitionTranslation, but it builds the same label from the key. For this
            // setting the label is "App_Technical_ExecuteSeeding setting translation", followed by
            // the French and English label and description.
            _translationSeedingOperations.CreateTranslationForEntity(settingSeeding, settingSeeding.SettingKey + " setting translation",
                "Exécuter seeding", "Execute seeding",
                "Permet de spécifier si le seeding doit être exécuté au démarrage de l'application.",
                "Setting to specify if the Data Seeding must be processed at application startup");
            // The value comes from the DefaultValue of the record returned above, not from the
            // literal "false". The seeded application value therefore follows whatever default
            // that returned definition carries.
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingSeeding, settingSeeding.DefaultValue);


            //GetOrCreateSetting Seeding entitites
            settingSeeding = _settingsSeedingOperation.GetOrCreateSettingDefinition("Seeding_SeedEntities", "false",
                _dataTypeOperations.BooleanFieldType(), setCategory, _applicationSettingUsage, "Setting to specify if the entities seeding must be processed when seeding is enabled.", true);

            _translationSeedingOperations.CreateTranslationForEntity(settingSeeding, settingSeeding.SettingKey + " setting translation",
                "Seeder les entités", "Execute seeding",
                "Permet de spécifier si le seeding des entités doit être effectué lorsque le seeding est activé.",
                "Setting to specify if the entities seeding must be processed when seeding is enabled.");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingSeeding, settingSeeding.DefaultValue);


            //GetOrCreateSetting Seeding translations
            settingSeeding = _settingsSeedingOperation.GetOrCreateSettingDefinition("Seeding_SeedTranslations", "false",
               _dataTypeOperations.BooleanFieldType(), setCategory, _applicationSettingUsage, "Setting to specify if the translations seeding must be processed when seeding is enabled.", true);

            _translationSeedingOperations.CreateTranslationForEntity(settingSeeding, settingSeeding.SettingKey + " setting translation",
               "Seeder les traductions", "Seed translations",
               "Permet de spécifier si le seeding des traductions doit être effectué lorsque le seeding est activé.",
               "Setting to specify if the translations seeding must be processed when seeding is enabled.");
            // Again copies the returned definition's DefaultValue, so the value matches the
            // definition's default within the same run.
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingSeeding, settingSeeding.DefaultValue);

            //GetOrCreateSetting Seeding Azure entities
            settingSeeding = _settingsSeedingOperation.GetOrCreateSettingDefinition("Seeding_SeedAzureEntities", "false",
                _dataTypeOperations.BooleanFieldType(), setCategory, _applicationSettingUsage, "Setting to specify if the Azure entities seeding must be processed when seeding is enabled.", true);

            _translationSeedingOperations.CreateTranslationForEntity(settingSeeding, settingSeeding.SettingKey + " setting translation",
                "Seeder les entités Azure", "Execute Azure entity seeding",
                "Permet de spécifier si le seeding des entités Azure doit être effectué lorsque le seeding est activé.",
                "Setting to specify if the Azure entities seeding must be processed when seeding is enabled.");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingSeeding, settingSeeding.DefaultValue);


            //GetOrCreateSetting Seeding seed test datas
            settingSeeding = _settingsSeedingOperation.GetOrCreateSettingDefinition("Seeding_SeedTestData", "false",
                _dataTypeOperations.BooleanFieldType(), setCategory, _applicationSettingUsage, "Setting to specify if the test data seeding must be processed when seeding is enabled.", true);

            _translationSeedingOperations.CreateTranslationForEntity(settingSeeding, settingSeeding.SettingKey + " setting translation",
                "Seeder les données de test", "Seed test data",
                "Permet de spécifier si le seeding des données de test doit être effectué lorsque le seeding est activé.",
                "Setting to specify if the test data seeding must be processed when seeding is enabled.");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingSeeding, settingSeeding.DefaultValue);


            // The default is an integer constant turned into text with ToString. Changing that
            // constant in StoredProcedureKeys changes the default passed here: for example, a
            // constant of 30 is passed as "30". Unlike the seeding switches, no trailing true is
            // passed.
            var settingDefinition = _settingsSeedingOperation.GetOrCreateSettingDefinition("Technical_TimeOut_StoredProcedureExecution", StoredProcedureKeys.DefaultStoredProcedureTimeout.ToString(),
                _dataTypeOperations.IntegerFieldType(), setCategory, _applicationSettingUsage, "Setting to specify the timeout for execution of stored procedure (in seconds)");

            _translationSeedingOperations.CreateTranslationForEntity(settingDefinition, settingDefinition.SettingKey + " setting translation",
                "Délai d'attente pour l'exécution des procédures stockées (secondes)", "Timeout for execution of stored procedures (seconds)",
                "Permet de spécifier le délai d'attente maximal pour l'exécution des procédures stockées.",
                "Specify the maximum timeout for the execution of stored procedures.");
            // As above, the value copies the returned definition's DefaultValue. The constant is
            // therefore not repeated in this call.
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingDefinition, settingDefinition.DefaultValue);

            // Reexecution timeout, built the same way from its own constant in
            // StoredProcedureKeys. It is stored with the integer data type.
            settingDefinition = _settingsSeedingOperation.GetOrCreateSettingDefinition("Technical_TimeOut_StoredProcedureReexecution", StoredProcedureKeys.DefaultStoredProcedureReexecutionTimeout.ToString(),
                _dataTypeOperations.IntegerFieldType(), setCategory, _applicationSettingUsage, "Setting to specify the timeout for reexecution of stored procedure (in seconds)");

            _translationSeedingOperations.CreateTranslationForEntity(settingDefinition, settingDefinition.SettingKey + " setting translation",
                "Délai d'attente pour la réexécution des procédures stockées (secondes)", "Timeout for reexecution of stored procedures (seconds)",
                "Permet de spécifier le délai d'attente maximal pour la réexécution des procédures stockées.",
                "Specify the maximum timeout for the reexecution of stored procedures.");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingDefinition, settingDefinition.DefaultValue);


            // Boolean setting defined with the literal "false", in the same spelling as the
            // seeding switches above.
            settingDefinition = _settingsSeedingOperation.GetOrCreateSettingDefinition("Technical_FullTextSearch", "false",
                _dataTypeOperations.BooleanFieldType(), setCategory, _applicationSettingUsage, "Setting to specify if the full text search must be used");

            // This label uses the suffix " setting search", so it reads "Technical_FullTextSearch
            // setting search" rather than ending in " setting translation". Several settings below
            // also use their own suffixes.
            _translationSeedingOperations.CreateTranslationForEntity(settingDefinition, settingDefinition.SettingKey + " setting search",
                "Utilisation de la recherche Full Text", "Use full text search",
                "Permet de spécifier si la recherche full text doit être utilisé",
                "Setting to specify if the full text search must be used");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingDefinition, settingDefinition.DefaultValue);

            // 500.ToString() gives "500". A positive Int32 in the default format has no group
            // separator, so the string is the same under any culture and can be parsed back as an
            // integer.
            settingDefinition = _settingsSeedingOperation.GetOrCreateSettingDefinition("Technical_ThresholdSearchResult", 500.ToString(),
                _dataTypeOperations.IntegerFieldType(), setCategory, _applicationSettingUsage, "Setting to specify the threshold for search result");

            _translationSeedingOperations.CreateTranslationForEntity(settingDefinition, settingDefinition.SettingKey + " setting threshold search result",
                "Seuil de résultat de la recherche", "Threshold search result",
                "Permet de spécifier le seuil de résultat de la recherche",
                "Setting to specify the threshold for search result");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingDefinition, settingDefinition.DefaultValue);

            // 3000.ToString() gives "3000". The translation text describes it as an element count
            // that decides when an export is run asynchronously.
            settingDefinition = _settingsSeedingOperation.GetOrCreateSettingDefinition("Technical_ThresholdAsyncExport", 3000.ToString(),
                _dataTypeOperations.IntegerFieldType(), setCategory, _applicationSettingUsage, "Setting to specify the threshold for async export");

            _translationSeedingOperations.CreateTranslationForEntity(settingDefinition, settingDefinition.SettingKey + " setting threshold async export",
                "Seuil pour l'export asynchrone", "Threshold async export",
                "Permet de spécifier le seuil d'éléments exportés pour un export asynchrone",
                "Setting to specify the threshold element for async export");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingDefinition, settingDefinition.DefaultValue);

            // 7.ToString() gives "7", stored as an integer number of days before exports expire.
            settingDefinition = _settingsSeedingOperation.GetOrCreateSettingDefinition("Technical_ExportExpirationDays", 7.ToString(),
                _dataTypeOperations.IntegerFieldType(), setCategory, _applicationSettingUsage, "Setting to specify the number days of export expiration");

            _translationSeedingOperations.CreateTranslationForEntity(settingDefinition, settingDefinition.SettingKey + " setting export expiration days",
                "Nombre de jours d'expiration des exports", "Export expiration days",
                "Permet de spécifier le nombre de jours avant l'expiration des exports",
                "Setting to specify the number days before export expiration");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingDefinition, settingDefinition.DefaultValue);

            // 50000.ToString() gives "50000", not "50,000". The value therefore stays a plain
            // integer string that matches the integer data type it is stored with.
            settingDefinition = _settingsSeedingOperation.GetOrCreateSettingDefinition("Technical_BulkSave_BatchSize", 50000.ToString(),
                _dataTypeOperations.IntegerFieldType(), setCategory, _applicationSettingUsage, "Setting to specify the size of the packages to be saved simultaneously with Bulk save");

            _translationSeedingOperations.CreateTranslationForEntity(settingDefinition, settingDefinition.SettingKey + " setting translation",
                "Taille des lots pour la sauvegarde massive de données", "Batch size for massive data backup",
                "La taille des paquets à sauvegarder simultanément avec Bulk save.",
                "The size of the packages to be saved simultaneously with Bulk save.");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingDefinition, settingDefinition.DefaultValue);


            // 30.ToString() gives "30", the number of days used for stored procedures in error.
            settingDefinition = _settingsSeedingOperation.GetOrCreateSettingDefinition("Technical_StoredProcedure_ExpirationDays", 30.ToString(),
                _dataTypeOperations.IntegerFieldType(), setCategory, _applicationSettingUsage, "Setting to specify the number days of stored procedure expiration");

            _translationSeedingOperations.CreateTranslationForEntity(settingDefinition, settingDefinition.SettingKey + " setting stored procedure expiration days",
                "Nombre de jours d'expiration pour l'affichage des procédures stockées en erreur", "Stored procedures expiration days",
                "Permet de spécifier le nombre de jours avant l'expiration des procédures stockées en erreur",
                "Setting to specify the number days before stored procedure expiration");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingDefinition, settingDefinition.DefaultValue);

            // Also "30", here counted as days of recycle-bin history. It is a separate definition,
            // so each of the two thirty-day values can change on its own.
            settingDefinition = _settingsSeedingOperation.GetOrCreateSettingDefinition("Technical_RecycleBinHistoryDays", 30.ToString(),
                _dataTypeOperations.IntegerFieldType(), setCategory, _applicationSettingUsage, "Setting to specify the number days of recycle bin history");

            _translationSeedingOperations.CreateTranslationForEntity(settingDefinition, settingDefinition.SettingKey + " setting recycle bin history days",
                "Nombre de jours d'historique pour la corbeille", "Recycle bin history days",
                "Permet de spécifier le nombre de jours d'historique pour la corbeille",
                "Setting to specify the history number days for recycle bin");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingDefinition, settingDefinition.DefaultValue);

            // 100.ToString() gives "100", the number of history days used for usage-statistic
            // ordering.
            settingDefinition = _settingsSeedingOperation.GetOrCreateSettingDefinition("Technical_DataMarketplaceHistoryDayForStatistic", 100.ToString(),
                _dataTypeOperations.IntegerFieldType(), setCategory, _applicationSettingUsage, "Setting to specify the number days for data marketplace statistic for ordering results");

            _translationSeedingOperations.CreateTranslationForEntity(settingDefinition, settingDefinition.SettingKey + " setting data marketplace history days for ordering results",
                "Nombre de jours d'historique pour le tri dans la marketplace de données", "Number of historical days for sorting in the data marketplace",
                "Permet de spécifier le nombre de jours d'historique pour les tris de la recherche de la marketplace de données utilisant les statistiques d'utilisation",
                "Allows you to specify the number of days of history for search sorting in the data marketplace using usage statistics.");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingDefinition, settingDefinition.DefaultValue);

            // 16.ToString() gives "16" as the start hour. This seeding applies no range check to
            // the value; it is only typed as an integer.
            settingDefinition = _settingsSeedingOperation.GetOrCreateSettingDefinition("Technical_AiSearchIndexerStartHour", 16.ToString(),
                _dataTypeOperations.IntegerFieldType(), setCategory, _applicationSettingUsage, "Setting to specify start time parameter for AI search");

            _translationSeedingOperations.CreateTranslationForEntity(settingDefinition, settingDefinition.SettingKey + " setting translation",
                "Heure de démarrage de l'indexation des valeurs de champs pour la recherche IA", "Start time for indexing field values for AI search",
                "Permet de spécifier l'heure de démarrage de l'indexation des valeurs de champs pour la recherche IA",
                "Allows you to specify the start time for indexing field values for the AI search.");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingDefinition, settingDefinition.DefaultValue);

            // Passed as the literal "0" rather than 0.ToString(), which produces the same string.
            // It is the start hour for the workflow transition job.
            settingDefinition = _settingsSeedingOperation.GetOrCreateSettingDefinition("Technical_WorkflowTransitionValidationStartHour", "0",
                _dataTypeOperations.IntegerFieldType(), setCategory, _applicationSettingUsage, "Setting to specify the start hour for workflow transition job");

            _translationSeedingOperations.CreateTranslationForEntity(settingDefinition, settingDefinition.SettingKey + " setting for start hour of workflow transition job",
                "Heure de lancement de la planification de transition de workflow automatique", "Start time for automatic workflow transition job",
                "Permet de spécifier l'heure de démarrage de la planification de validation automatique des workflows",
                "Allows you to specify the start time for automatic workflow validation scheduling.");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(settingDefinition, settingDefinition.DefaultValue);

        }


        /// <summary>
        /// Fills the "Smtp" category with six settings: server name, port, security option,
        /// authentication switch, login and password. Defaults are held in locals at the top. The
        /// six definitions and translations are all created first, and the six values are then
        /// seeded together at the end.
        /// </summary>
        private void GetOrCreateSmtpSetting()
        {
            // authEnabled comes from false.ToString(), which gives "False" with a capital F. The
            // other boolean settings in this class use the lowercase literal "false", so stored
            // boolean defaults appear in both spellings.
            var portValue = "25";
            var securityOption = "None";
            var authEnabled = false.ToString();
            // Login and password start with null defaults, so those two definitions carry no
            // default text. The value calls at the end pass those null DefaultValue strings on
            // unchanged.
            string defaultLoginValue = null;
            string defaultPassword = null;

            //Category
            var catSmtp = _settingsSeedingOperation.GetOrCreateSettingCategory("Smtp", "Category for Smtp settings");
            // This category passes a French description but no English one, so the English
            // description reaches the translation service as null.
            CreateCategoryTranslation(catSmtp, "Paramètres du serveur SMTP", "SMTP server parameters", "Cette page permet de configurer les informations de connexion au serveur SMTP utilisé pour les envois de mails");

            //Smtp server name
            var smtpServerName = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_SmtpServer_ServerName", null, _dataTypeOperations.StringFieldType(), catSmtp, _applicationSettingUsage, "Smtp server name");
            CreateDefinitionTranslation(smtpServerName, "Adresse serveur SMTP", "SMTP server address", "Adresse du serveur SMTP", "SMTP server address");

            var smtpServerPort = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_SmtpServer_ServerPort", portValue, _dataTypeOperations.IntegerFieldType(), catSmtp, _applicationSettingUsage, "Port used to reach smtp server");
            CreateDefinitionTranslation(smtpServerPort, "Port du serveur SMTP", "SMTP server port", "Port de connexion au serveur SMTP", "SMTP server connection port");

            // The security option is an ordinary string setting. The accepted names ('None',
            // 'Auto' and so on) are only listed in the description text; nothing in this seeding
            // restricts the value to them.
            var smtpServerSecurityOption = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_SmtpServer_SecurityOption", securityOption, _dataTypeOperations.StringFieldType(), catSmtp, _applicationSettingUsage,
                "Security option used for smtp server ('None', 'Auto', 'SslOnConnect', 'StartTls', 'StartTlsWhenAvailable')");
            CreateDefinitionTranslation(smtpServerSecurityOption, "Sécurité SMTP", "SMTP security", "Option de sécurité pour la connexion au serveur SMTP ('None', 'Auto', 'SslOnConnect', 'StartTls', 'StartTlsWhenAvailable')", "Security option used for smtp server ('None', 'Auto', 'SslOnConnect', 'StartTls', 'StartTlsWhenAvailable')");

            var smtpServerEnableAuthentication = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_SmtpServer_EnableAuthentication", authEnabled, _dataTypeOperations.BooleanFieldType(), catSmtp, _applicationSettingUsage, "Enable or disable login transmission to smtp server");
            CreateDefinitionTranslation(smtpServerEnableAuthentication, "Activer authentification", "Enable authentication", "Active la transmission du login et du mot de passe utilisateur. Si cette option est cochée, vous devez configurer un identifiant et un mot de passe.", "Enables transmission of user login and password to server. If checked, you must specify login and password.");

            // Login and password receive the trailing true argument, as the seeding switches do.
            // The other four SMTP definitions omit it.
            var smtpServerLogin = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_SmtpServer_UserName", defaultLoginValue, _dataTypeOperations.StringFieldType(), catSmtp, _applicationSettingUsage, "Login used for smtp connection, if authentication is enabled", true);
            CreateDefinitionTranslation(smtpServerLogin, "Login serveur SMTP", "SMTP server login", "Login serveur SMTP", "SMTP server login");

            // The password uses the protected string data type, unlike the login, which is a plain
            // string. How the protected type is stored is decided by the data type service.
            var smtpServerPassword = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_SmtpServer_ServerPassword", defaultPassword, _dataTypeOperations.ProtectedStringFieldType(), catSmtp, _applicationSettingUsage, "Password used for smtp connection, if authentication is enabled", true);
            CreateDefinitionTranslation(smtpServerPassword, "Mot de passe serveur SMTP", "SMTP server password", "Mot de passe serveur SMTP. Si un mot de passe a précédemment été saisi, laissez le champ vide pour le conserver.", "SMTP server password. If a password was previously specified, leave the field empty to keep it.");

            // The values are seeded only after all six definitions exist. The server name receives
            // string.Empty rather than its null DefaultValue, so its value row holds an empty
            // string. The other five copy the defaults of their returned definitions.
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(smtpServerName, string.Empty);
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(smtpServerPort, smtpServerPort.DefaultValue);
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(smtpServerSecurityOption, smtpServerSecurityOption.DefaultValue);
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(smtpServerEnableAuthentication, smtpServerEnableAuthentication.DefaultValue);
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(smtpServerLogin, smtpServerLogin.DefaultValue);
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(smtpServerPassword, smtpServerPassword.DefaultValue);
        }

        /// <summary>
        /// Fills the "Security" category with a token lifetime in seconds and an application
        /// identifier. Both values are seeded from the definitions' DefaultValue once both
        /// definitions exist.
        /// </summary>
        private void GetOrCreateSecuritySettings()
        {
            // time to live
            var forgotPasswordTokenLifeTime = 300.ToString(); //300 secondes, i.e 5 minutes

            // Security
            var securityCategory = _settingsSeedingOperation.GetOrCreateSettingCategory("Security", "Security settings");
            CreateCategoryTranslation(securityCategory, "Paramètres de sécurité", "Security settings");

            // Forgot password token
            var forgotPasswordTokenLifeTimeSetting = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_Security_ForgotPasswordTokenLifeTime", forgotPasswordTokenLifeTime,
                _dataTypeOperations.IntegerFieldType(), securityCategory, _applicationSettingUsage, "Token lifetime for request forgot password emails.");
            // Only labels are given, so both descriptions are null in the translation.
            CreateDefinitionTranslation(forgotPasswordTokenLifeTimeSetting, "Durée de vie du token pour le mail d'oubli de mot de passe", "Token lifetime for request forgot password emails");

            //Application Id
            var applicationIdForDataAccessCache = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_Security_Application_Id", StringGenerationTools.GenerateRandomString(10),
                _dataTypeOperations.StringFieldType(), securityCategory, _applicationSettingUsage, "The id of application.");
            CreateDefinitionTranslation(applicationIdForDataAccessCache, "L'identifiant de l'application", "The id Of application");

            // Values
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(forgotPasswordTokenLifeTimeSetting, forgotPasswordTokenLifeTimeSetting.DefaultValue);
            // The value copies the returned definition's DefaultValue rather than generating a new
            // string. Within one run, the value and the definition's default therefore hold the
            // same identifier.
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(applicationIdForDataAccessCache, applicationIdForDataAccessCache.DefaultValue);
        }

        /// <summary>
        /// Fills the "Menu" category with one string setting that holds a timestamp of the last
        /// portal menu update.
        /// </summary>
        private void GetOrCreateMenuSettings()
        {
            // UtcNow is read once per run. ToString("O") then gives the round-trip form
            // yyyy-MM-ddTHH:mm:ss.fffffffZ, ending in Z because the DateTime kind is Utc, so the
            // text can be parsed back with no loss of precision.
            var dateTimeValue = DateTime.UtcNow;

            var menuCategory = _settingsSeedingOperation.GetOrCreateSettingCategory("Menu", "Menu settings");
            CreateCategoryTranslation(menuCategory, "Paramètres généraux du menu", "General settings ");

            var menuRefreshTimestamp = _settingsSeedingOperation.GetOrCreateSettingDefinition("PortalMenu_LastDateTimeUpdate", dateTimeValue.ToString("O"),
                _dataTypeOperations.StringFieldType(), menuCategory, _applicationSettingUsage, "Last date time of portal menu update.");
            CreateDefinitionTranslation(menuRefreshTimestamp, "Date et heure de la dernière mise à jour des données dans le portail", "Last date time of portal menu update.");

            // The value copies the returned definition's DefaultValue. It therefore carries the
            // timestamp that definition holds, not necessarily the one computed in this run.
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(menuRefreshTimestamp, menuRefreshTimestamp.DefaultValue);
        }

        /// <summary>
        /// Fills the "WebPortal" category with the absolute site URL. It starts as an empty string,
        /// and the description says it is used to build links in emails.
        /// </summary>
        private void GetOrCreatePortalSettings()
        {
            var defaultValue = string.Empty;

            var portalCategory = _settingsSeedingOperation.GetOrCreateSettingCategory("WebPortal", "General website settings");
            CreateCategoryTranslation(portalCategory, "Paramètres du portail web", "Web portal settings");

            var absoluteUrlSetting = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_Portal_AbsoluteUrl", defaultValue,
                _dataTypeOperations.StringFieldType(), portalCategory, _applicationSettingUsage, "Define absolute url of website for links in emails");

            // This call gives both descriptions explicitly, so neither is null in the translation.
            CreateDefinitionTranslation(absoluteUrlSetting, "Url absolue du site", "Absolute website url", "Url absolue du site, utilisée par exemple pour les liens dans les e-mails", "Absolute website url, for example used in links in emails");

            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(absoluteUrlSetting, absoluteUrlSetting.DefaultValue);
        }

        /// <summary>
        /// Fills the "ExternalConnections" category with eight settings. Each identity option is a
        /// boolean switch with a companion switch that requires a group claim, and Windows
        /// authentication also has a domain list. Each setting is followed at once by its
        /// translation and value.
        /// </summary>
        private void GetOrCreateExternalConnectionSettings()
        {

            var externalConnectionsCategory = _settingsSeedingOperation.GetOrCreateSettingCategory("ExternalConnections", "External connections settings (LDAP, SSO)");
            CreateCategoryTranslation(externalConnectionsCategory, "Paramètres de connexion LDAP, SSO", "LDAP, SSO connection settings");

            var winAuth = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_ExternalConnections_WindowsAuthentication", "false",
               _dataTypeOperations.BooleanFieldType(), externalConnectionsCategory, _applicationSettingUsage, "Allow user's to use their windows login for authentication.");
            CreateDefinitionTranslation(winAuth, "Activer l'authentification Windows",
                "Activate windows authentication", "Option permettant aux utilisateurs de se connecter par leur compte Windows", "Option to allow users to access the web site by using their Windows account");
            // The value is passed as the literal "false", the same text as the definition's
            // default, rather than read from DefaultValue.
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(winAuth, "false");

            // The domain list is a plain string. Its format, several names joined by | with no
            // spaces (for example "first|second"), is only stated in the translation text and is
            // not checked here.
            var winDomains = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_ExternalConnections_WindowsDomainNames", "",
              _dataTypeOperations.StringFieldType(), externalConnectionsCategory, _applicationSettingUsage, "Allow user's to use their windows login for authentication.");
            CreateDefinitionTranslation(winDomains, "Nom(s) de domaine", "Domain name(s)",
                "Représente le(s) nom(s) de domaine utilisable(s) pour l'authentification Windows. Si plusieurs noms de domaine existent, séparez-les par le caractère | sans espace."
                , "Represents the domain name(s) that can be used for Windows authentication. If more than one domain name exists, separate them by the character | without spaces.");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(winDomains, string.Empty);


            // This key has no "App_ExternalConnections_" prefix, unlike its neighbours. Code that
            // reads it must use exactly "AzureAd_Authentication".
            var azureAd = _settingsSeedingOperation.GetOrCreateSettingDefinition("AzureAd_Authentication", "false",
               _dataTypeOperations.BooleanFieldType(), externalConnectionsCategory, _applicationSettingUsage, "Allow entreprise users to use their azure ad account to access the web site");
            CreateDefinitionTranslation(azureAd, "Activer l'authentification par Azure Ad",
                "Activate Azure Ad authentication", "Option permettant aux utilisateurs de se connecter par leur compte Azure AD", "Option to allow users to access the web site by using their Azure Ad account");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(azureAd, azureAd.DefaultValue);


            // Each NeedClaimGroup switch pairs with the authentication switch just before it. All
            // three pairs share the same French and English translation text.
            var azureAdNeedClaimGroup = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_ExternalConnections_AzureAdAuthenticationNeedClaimGroup", "false",
            _dataTypeOperations.BooleanFieldType(), externalConnectionsCategory, _applicationSettingUsage, "Allow entreprise users to use their Active Directory account to access the web site");
            CreateDefinitionTranslation(azureAdNeedClaimGroup, "Groupe AD requis pour la connexion",
                "Need AD group for connection", "Un groupe AD est nécessaire pour la connexion des utilisateurs.", "AD group is need to users connection.");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(azureAdNeedClaimGroup, azureAdNeedClaimGroup.DefaultValue);

            var adfsAuth = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_ExternalConnections_ADFSAuthentication", "false",
               _dataTypeOperations.BooleanFieldType(), externalConnectionsCategory, _applicationSettingUsage, "Allow entreprise users to use their Active Directory account to access the web site");
            CreateDefinitionTranslation(adfsAuth, "Activer l'authentification par ADFS",
                "Activate ADFS authentication", "Option permettant aux utilisateurs de se connecter par leur compte Active Directory", "Option to allow users to access the web site by using their Active Directory account");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(adfsAuth, adfsAuth.DefaultValue);


            var adfsAuthNeedClaimGroup = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_ExternalConnections_ADFSAuthenticationNeedClaimGroup", "false",
            _dataTypeOperations.BooleanFieldType(), externalConnectionsCategory, _applicationSettingUsage, "Allow entreprise users to use their Active Directory account to access the web site");
            CreateDefinitionTranslation(adfsAuthNeedClaimGroup, "Groupe AD requis pour la connexion",
                "Need AD group for connection", "Un groupe AD est nécessaire pour la connexion des utilisateurs.", "AD group is need to users connection.");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(adfsAuthNeedClaimGroup, adfsAuthNeedClaimGroup.DefaultValue);

            // Same switch-plus-group-claim pair as above, here for OpenID. Both default to
            // "false".
            var openIdAuth = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_ExternalConnections_OpenIdAuthentication", "false",
               _dataTypeOperations.BooleanFieldType(), externalConnectionsCategory, _applicationSettingUsage, "Allow entreprise users to use their Open ID account to access the web site");
            CreateDefinitionTranslation(openIdAuth, "Activer l'authentification par OpenID",
                "Activate OpenID authentication", "Option permettant aux utilisateurs de se connecter par leur compte Open ID", "Option to allow users to access the web site by using their Open ID account");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(openIdAuth, openIdAuth.DefaultValue);


            var openIdAuthNeedClaimGroup = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_ExternalConnections_OpenIdAuthenticationNeedClaimGroup", "false",
            _dataTypeOperations.BooleanFieldType(), externalConnectionsCategory, _applicationSettingUsage, "Allow entreprise users to use their OpenID account to access the web site");
            CreateDefinitionTranslation(openIdAuthNeedClaimGroup, "Groupe AD requis pour la connexion",
                "Need AD group for connection", "Un groupe AD est nécessaire pour la connexion des utilisateurs.", "AD group is need to users connection.");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(openIdAuthNeedClaimGroup, openIdAuthNeedClaimGroup.DefaultValue);
        }

        /// <summary>
        /// Creates two categories: one for general extension settings and one for URL detection.
        /// The access and store settings go in the first; the JSON URL-detection definition goes in
        /// the second.
        /// </summary>
        private void GetOrCreateBrowserExtensionSettings()
        {
            var compCategory = _settingsSeedingOperation.GetOrCreateSettingCategory("BrowserExtension", "Browser extension settings");
            CreateCategoryTranslation(compCategory, "Paramètres de l'extension de navigateur", "Browser extension settings");


            var urlCategory = _settingsSeedingOperation.GetOrCreateSettingCategory("BrowserExtensionUrlDetection", "Browser extension url detecttion settings");
            CreateCategoryTranslation(urlCategory, "Paramètres de détection d'url de l'extension de navigateur", "Browser extension url detection settings");

            // Defaults to "true", and the value call passes the same literal "true".
            var authorizeUse = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_BrowserExtension_AuthorizeUse", "true",
               _dataTypeOperations.BooleanFieldType(), compCategory, _applicationSettingUsage, "Allow user's to use browser extension");
            CreateDefinitionTranslation(authorizeUse, "Autoriser l'utilisation de l'extension de navigateur",
                "Allow use of browser extension", "Option permettant aux utilisateurs d'utiliser l'extension de navigateur'", "Option to allow users to use the browser extension");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(authorizeUse, "true");

            var edgeStoreAccessUrl = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_BrowserExtension_EdgeStoreAccessUrl", "",
               _dataTypeOperations.StringFieldType(), compCategory, _applicationSettingUsage, "Edge store access url");
            CreateDefinitionTranslation(edgeStoreAccessUrl, "Url d'accès à l'extension de navigateur sur Edge",
                "Access url of browser extension for Edge", "Option permettant de définir d'accès à l'extension de navigateur sur Edge",
                "Option to define the access url of browser extension for Edge");
            // The definition's default is empty, but the application value is seeded with a full
            // store address. For this setting, DefaultValue and the seeded value therefore differ.
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(edgeStoreAccessUrl, "https://microsoftedge.microsoft.com/addons/detail/calrevik/EDGE_EXTENSION_ID");

            var googleStoreAccessUrl = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_BrowserExtension_GoogleStoreAccessUrl", "",
               _dataTypeOperations.StringFieldType(), compCategory, _applicationSettingUsage, "google store access url");
            CreateDefinitionTranslation(googleStoreAccessUrl, "Url d'accès à l'extension de navigateur sur Google",
                "Access url of browser extension for Google", "Option permettant de définir l'accès à l'extension de navigateur sur Google",
                "Option to define the access url of browser extension for Google");
            // Same pattern as the Edge URL: an empty definition default, with the full address
            // supplied only to the value call.
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(googleStoreAccessUrl, "https://chromewebstore.google.com/detail/calrevik/CHROME_EXTENSION_ID");

            // This definition is typed with the JSON data type and placed in the URL-detection
            // category. Its default is an empty string.
            var urlDetection = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_BrowserExtension_UrlDetection", "",
               _dataTypeOperations.JsonType(), urlCategory, _applicationSettingUsage, "Url detection for browser extension");
            CreateDefinitionTranslation(urlDetection, "Urls détectées par l'extension de navigateur",
                "URLs detected by the browser extension", "Option permettant de définir les urls détectées par l'extension de navigateur",
                "Option to define which URLs are detected by the browser extension");
        }

        /// <summary>
        /// Shared by the category helpers. It builds the translation label from the category's
        /// InternalName plus " setting category translation". Descriptions default to null when the
        /// caller passes only the two labels.
        /// </summary>
        private void CreateCategoryTranslation(SettingCategoriesRecord category, string frenchLabel, string englishLabel, string? frenchDescription = null, string? englishDescription = null)
        {
            _translationSeedingOperations.CreateTranslationForEntity(category, category.InternalName + " setting category translation",
                frenchLabel, englishLabel, frenchDescription, englishDescription);
        }

        /// <summary>
        /// The same wrapper for definitions. For "App_Portal_AbsoluteUrl" it builds the label
        /// "App_Portal_AbsoluteUrl setting translation", the same string the Technical and
        /// separator blocks build inline.
        /// </summary>
        private void CreateDefinitionTranslation(SettingDefinitionsRecord definition, string frenchLabel, string englishLabel, string? frenchDescription = null, string? englishDescription = null)
        {
            _translationSeedingOperations.CreateTranslationForEntity(definition, definition.SettingKey + " setting translation",
                frenchLabel, englishLabel, frenchDescription, englishDescription);
        }

        /// <summary>
        /// Fills the "UICustomization" category with three colours, three image paths, an
        /// environment label and two display switches. All nine definitions and translations are
        /// created first, and the nine values are seeded afterwards.
        /// </summary>
        private void GetOrCreateUICustomizationSettings()
        {
            // The paths are built with DirectorySeparatorChar, so they depend on the platform that
            // runs the seeding. On Windows the logo path is "\media\applicationLogo\default.png";
            // on Linux it is "/media/applicationLogo/default.png".
            var defaultLogoPath = $"{System.IO.Path.DirectorySeparatorChar}media{System.IO.Path.DirectorySeparatorChar}applicationLogo{System.IO.Path.DirectorySeparatorChar}default.png";
            var defaultWelcomePicturePath = $"{System.IO.Path.DirectorySeparatorChar}media{System.IO.Path.DirectorySeparatorChar}WelcomePicture{System.IO.Path.DirectorySeparatorChar}default.png";
            var marketplaceWelcomePicturePath = $"{System.IO.Path.DirectorySeparatorChar}media{System.IO.Path.DirectorySeparatorChar}WelcomePicture{System.IO.Path.DirectorySeparatorChar}MarketplacePicture.png";
            var defaultApplicationLabel = string.Empty;
            // true.ToString() gives "True" with a capital T. Both display switches are therefore
            // seeded with that spelling.
            var defaultDisplayApplicationEnvironmentLabel = true.ToString();
            var defaultDisplayApplicationEnvironmentVersionNumber = true.ToString();

            var catCustom = _settingsSeedingOperation.GetOrCreateSettingCategory("UICustomization", "Category for UI theme Customization settings");
            CreateCategoryTranslation(catCustom, "Paramètres de personnalisation de l'interface", "UI Customization parameters");

            // The colour literal appears again in the value call below. Changing a default colour
            // means editing both places, because the value does not read DefaultValue.
            var themeMainColor = _settingsSeedingOperation.GetOrCreateSettingDefinition("UICustomization_ThemeMainColor", "#66b4f0", _dataTypeOperations.StringFieldType(), catCustom, _applicationSettingUsage, "UI main color");
            CreateDefinitionTranslation(themeMainColor, "Couleur principale", "Main color", "Couleur principale de l'interface", "UI main color");

            var themeSecondaryColor = _settingsSeedingOperation.GetOrCreateSettingDefinition("UICustomization_ThemeSecondaryColor", "#2563EB", _dataTypeOperations.StringFieldType(), catCustom, _applicationSettingUsage, "UI secondary color");
            CreateDefinitionTranslation(themeSecondaryColor, "Couleur secondaire", "Secondary color", "Couleur secondaire de l'interface", "UI secondary color");

            var themeFontColor = _settingsSeedingOperation.GetOrCreateSettingDefinition("UICustomization_ThemeFontColor", "#ffffff", _dataTypeOperations.StringFieldType(), catCustom, _applicationSettingUsage, "UI font color");
            CreateDefinitionTranslation(themeFontColor, "Couleur de la police", "Font color", "Couleur de la police de l'interface", "UI font color");

            var applicationLogoPath = _settingsSeedingOperation.GetOrCreateSettingDefinition("UICustomization_ApplicationLogoPath", defaultLogoPath, _dataTypeOperations.StringFieldType(), catCustom, _applicationSettingUsage, "Application logo");
            CreateDefinitionTranslation(applicationLogoPath, "Chemin du logo", "Logo path", "chemin du logo", "Application logo path");

            var welcomePicturePath = _settingsSeedingOperation.GetOrCreateSettingDefinition("UICustomization_WelcomePicturePath", defaultWelcomePicturePath, _dataTypeOperations.StringFieldType(), catCustom, _applicationSettingUsage, "Welcome picture");
            CreateDefinitionTranslation(welcomePicturePath, "Chemin de l'image de bienvenue", "Welcome picture path", "Chemin de l'image de bienvenue", "Welcome picture path");

            var marketplaceWelcomePicturePathDef = _settingsSeedingOperation.GetOrCreateSettingDefinition("UICustomization_MarketplacePicturePath", marketplaceWelcomePicturePath, _dataTypeOperations.StringFieldType(), catCustom, _applicationSettingUsage, "Marketplace welcome picture");
            CreateDefinitionTranslation(marketplaceWelcomePicturePathDef, "Chemin de l'image de bienvenue pour la Data Marketplace", "Welcome image path for the Data Marketplace", "Chemin de l'image de bienvenue pour la Data Marketplace", "Welcome image path for the Data Marketplace");

            var applicationEnvironmentLabel = _settingsSeedingOperation.GetOrCreateSettingDefinition("UICustomization_ApplicationEnvironmentLabel", defaultApplicationLabel, _dataTypeOperations.StringFieldType(), catCustom, _applicationSettingUsage, "Environment label");
            CreateDefinitionTranslation(applicationEnvironmentLabel, "Libellé", "Label", "Libellé de l'environnement", "Environment label");

            var displayApplicationEnvironmentLabel = _settingsSeedingOperation.GetOrCreateSettingDefinition("UICustomization_DisplayApplicationEnvironmentLabel", defaultDisplayApplicationEnvironmentLabel, _dataTypeOperations.BooleanFieldType(), catCustom, _applicationSettingUsage, "Display environment label");
            CreateDefinitionTranslation(displayApplicationEnvironmentLabel, "Afficher le libellé", "Show label", "Afficher le libellé de l'environnement", "Show environment label");

            var displayApplicationEnvironmentVersionNumber = _settingsSeedingOperation.GetOrCreateSettingDefinition("UICustomization_DisplayApplicationEnvironmentVersionNumber", defaultDisplayApplicationEnvironmentVersionNumber, _dataTypeOperations.BooleanFieldType(), catCustom, _applicationSettingUsage, "Environment version number");
            CreateDefinitionTranslation(displayApplicationEnvironmentVersionNumber, "Afficher le numéro de version", "Show version number", "Afficher le numéro de version de l'environnement", "Show the environment version number");

            // Every value here is passed from a literal or a local rather than from the returned
            // record's DefaultValue. The seeded value is the text computed in this run, not
            // whatever default the returned definition holds.
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(themeMainColor, "#66b4f0");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(themeSecondaryColor, "#2563EB");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(themeFontColor, "#ffffff");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(applicationLogoPath, defaultLogoPath);
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(welcomePicturePath, defaultWelcomePicturePath);
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(marketplaceWelcomePicturePathDef, marketplaceWelcomePicturePath);
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(applicationEnvironmentLabel, defaultApplicationLabel);
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(displayApplicationEnvironmentLabel, defaultDisplayApplicationEnvironmentLabel);
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(displayApplicationEnvironmentVersionNumber, defaultDisplayApplicationEnvironmentVersionNumber);
        }

        /// <summary>
        /// Fills the "Notifications" category with seven boolean switches, one per event, all
        /// defaulting to "false". Each is followed by its translation and a value copied from
        /// DefaultValue.
        /// </summary>
        private void GetOrCreateNotificationsSettings()
        {
            var notifCategory = _settingsSeedingOperation.GetOrCreateSettingCategory("Notifications", "Category for notifications settings");
            CreateCategoryTranslation(notifCategory, "Paramètres de notifications", "Notifications parameters");

            var actionCreate = _settingsSeedingOperation.GetOrCreateSettingDefinition("Notification_Action_CreateMetadata", "false", _dataTypeOperations.BooleanFieldType(), notifCategory, _applicationSettingUsage, "Creating a new form");
            CreateDefinitionTranslation(actionCreate, "Création d'une nouvelle fiche", "Creating a new form", "Création d'une nouvelle fiche", "Creating a new form");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(actionCreate, actionCreate.DefaultValue);

            var actionUpdate = _settingsSeedingOperation.GetOrCreateSettingDefinition("Notification_Action_UpdateMetadata", "false", _dataTypeOperations.BooleanFieldType(), notifCategory, _applicationSettingUsage, "Modifying a form");
            CreateDefinitionTranslation(actionUpdate, "Modification d'une fiche", "Modifying a form", "Modification d'une fiche", "Modifying a form");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(actionUpdate, actionUpdate.DefaultValue);

            var actionComment = _settingsSeedingOperation.GetOrCreateSettingDefinition("Notification_Action_AddComments", "false", _dataTypeOperations.BooleanFieldType(), notifCategory, _applicationSettingUsage, "Add a new comment");
            CreateDefinitionTranslation(actionComment, "Ajout d'un nouveau commentaire", "Add a new comment", "Ajout d'un nouveau commentaire", "Add a new comment");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(actionComment, actionComment.DefaultValue);

            var actionValidation = _settingsSeedingOperation.GetOrCreateSettingDefinition("Notification_Action_ValidateMetadata", "false", _dataTypeOperations.BooleanFieldType(), notifCategory, _applicationSettingUsage, "Receive a creative validation email");
            CreateDefinitionTranslation(actionValidation, "Recevoir un mail de validation de création", "Receive a creative validation email", "Recevoir un mail de validation de création", "Receive a creative validation email");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(actionValidation, actionValidation.DefaultValue);


            // The three planning-end switches cover a plain end, an end with a warning and an end
            // with an error. Each one is a separate key.
            var actionEndConnectivity = _settingsSeedingOperation.GetOrCreateSettingDefinition("Notification_Action_EndConnectivity", "false", _dataTypeOperations.BooleanFieldType(), notifCategory, _applicationSettingUsage, "End of a planning");
            CreateDefinitionTranslation(actionEndConnectivity, "Fin d'une planification", "End of a planning", "Fin d'une planification", "End of a planning");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(actionEndConnectivity, actionEndConnectivity.DefaultValue);


            var actionEndConnectivityWarning = _settingsSeedingOperation.GetOrCreateSettingDefinition("Notification_Action_EndConnectivityWithWarning", "false", _dataTypeOperations.BooleanFieldType(), notifCategory, _applicationSettingUsage, "End of a planning with warning");
            CreateDefinitionTranslation(actionEndConnectivityWarning, "Fin d'une planification avec avertissement ",
                "End of a planning End with warning", "Fin d'une planification avec avertissement", "End of a planning with warning");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(actionEndConnectivityWarning, actionEndConnectivityWarning.DefaultValue);

            var actionEndConnectivityError = _settingsSeedingOperation.GetOrCreateSettingDefinition("Notification_Action_EndConnectivityWithError", "false", _dataTypeOperations.BooleanFieldType(), notifCategory, _applicationSettingUsage, "End of a planning with error");
            CreateDefinitionTranslation(actionEndConnectivityError, "Fin d'une planification avec erreur", "End of a planning with error", "Fin d'une planification avec erreur", "End of a planning with error");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(actionEndConnectivityError, actionEndConnectivityError.DefaultValue);

        }

        /// <summary>
        /// Fills the "ImpactAnalysis" category with one tooltip switch that defaults to "true". It
        /// has labels only, so both descriptions are null.
        /// </summary>
        private void GetOrCreateImpactAnalysisSettings()
        {
            var impactAnalysisCategory = _settingsSeedingOperation.GetOrCreateSettingCategory("ImpactAnalysis", "Impact analysis settings");
            CreateCategoryTranslation(impactAnalysisCategory, "Paramètres de l'analyse d'impact", "Impact analysis settings");

            var impactAnalysisDisplayingTooltip = _settingsSeedingOperation.GetOrCreateSettingDefinition("ImpactAnalysis_DisplayingTooltip", "true", _dataTypeOperations.BooleanFieldType(), impactAnalysisCategory, _applicationSettingUsage, "Displaying tooltips on impact analysis");
            CreateDefinitionTranslation(impactAnalysisDisplayingTooltip, "Affichage des infos-bulles", "Displaying tooltips");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(impactAnalysisDisplayingTooltip, impactAnalysisDisplayingTooltip.DefaultValue);
        }

        /// <summary>
        /// Fills the "Help" category with a single boolean display setting.
        /// </summary>
        private void GetOrCreateHelpSettings()
        {
            var displayHelp = "true";

            var helpCategory = _settingsSeedingOperation.GetOrCreateSettingCategory("Help", "Help settings");
            CreateCategoryTranslation(helpCategory, "Paramètres de l'aide", "Help settings");

            var displayHelpDef = _settingsSeedingOperation.GetOrCreateSettingDefinition("App_Help_Display", "false", _dataTypeOperations.BooleanFieldType(), helpCategory, _applicationSettingUsage, "Displaying help");
            CreateDefinitionTranslation(displayHelpDef, "Affichage de l'aide", "Displaying help");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(displayHelpDef, displayHelp);
        }

        /// <summary>
        /// Fills the "SeparatorLabels" category with one string setting whose default is "-". The
        /// translation is written out directly with the same label format that
        /// CreateDefinitionTranslation builds.
        /// </summary>
        private void GetOrCreateSeparatorLabel()
        {
            var separatorLabelCategory = _settingsSeedingOperation.GetOrCreateSettingCategory("SeparatorLabels", "Impact analysis settings");
            CreateCategoryTranslation(separatorLabelCategory, "Paramètres de separateur des labels", "Separator labels settings");

            var separatorLabelDefinition = _settingsSeedingOperation.GetOrCreateSettingDefinition("Separator_Labels", "-", _dataTypeOperations.StringFieldType(),
                separatorLabelCategory, _applicationSettingUsage, "Setting to specify separator for metadata instance labels");

            // The label here is "Separator_Labels setting translation". The value call below
            // copies the returned definition's DefaultValue.
            _translationSeedingOperations.CreateTranslationForEntity(separatorLabelDefinition, separatorLabelDefinition.SettingKey + " setting translation",
                "Séparateur des labels", "Labels separator",
                "Permet de spécifier le separateur des labels d'instance de matadonnées",
                "Setting to specify separator for labels metadata instance");
            _settingValuesSeedingOperations.GetOrCreateApplicationSettingValue(separatorLabelDefinition, separatorLabelDefinition.DefaultValue);
        }
    }
}
