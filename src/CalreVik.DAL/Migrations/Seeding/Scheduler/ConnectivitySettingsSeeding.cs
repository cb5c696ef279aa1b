/*
 * Turns a table of space-separated key lists, one per schedule technology, into setting records.
 * InnerExecute fetches the shared connectivity usage. For each technology it then gets or creates
 * a category named after that technology, followed by one setting definition per listed key, each
 * with a French and an English translation. The markers on a key set the definition's flags, and
 * the key's position in its list sets its display order. Definition picks the data type and the
 * two wordings, falling back to the Labels table for plain string keys. The two static tables must
 * therefore agree: every key that Definition does not match by name needs an entry in Labels.
 */
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Scheduler
{
    /// <summary>
    /// Seeds the settings of the schedule technologies that run a connector: one setting category
    /// per technology, named after it, holding the keys its connector reads in the connectivity
    /// API's ConnectorFactory (a connection's parameters), then the keys a schedule stores for its
    /// target, which only the technical administrator sees (ConnectivityParametersMapper's
    /// discover parameter, ScheduleController's specific settings).
    /// In the key lists, a key ending with * is required, a key starting with ! is the schedule's.
    /// </summary>
    public class ConnectivitySettingsSeeding : DataSeedingBase
    {
        /// <summary>
        /// Entries are split on single spaces only, so two spaces in a row produce an empty entry,
        /// which Definition then looks up in Labels and fails with KeyNotFoundException. A key name
        /// such as Password or Login appears in many lists and gets one definition call per
        /// technology, each under that technology's own category.
        /// </summary>
        private static readonly Dictionary<string, string> TechnologyKeys = new Dictionary<string, string>
        {
            [ScheduleTechnologyKeys.Bdd_Oracle] = "Server* Login* Password* TypeTable TimeOut* !Schema",
            [ScheduleTechnologyKeys.Bdd_SqlServer] = "Instance* Authentication Login Password !DatabaseName",
            [ScheduleTechnologyKeys.Bdd_DedicatedSqlPool] = "Instance* Authentication Login Password !DatabaseName",
            [ScheduleTechnologyKeys.Bdd_MongoDB] = "Server* Login Password AppName !DatabaseName",
            [ScheduleTechnologyKeys.Bdd_PostgreSQL] = "Server* Port* DatabaseName* Login* Password* !Schema",
            [ScheduleTechnologyKeys.Bdd_Snowflake] = "Account* Server* Role Login WareHouse AuthenticationTypeSnowflake* Password ClientId Scope TokenEndPoint ClientSecret TokenPat PrivateKey PrivateKeyPwd !DatabaseName",
            [ScheduleTechnologyKeys.Bdd_DataLakeGen2] = "Account* TenantId* ApplicationId* ClientSecret* UseTimestamp TimestampFormatFile TimestampFormatFolder !Path",
            [ScheduleTechnologyKeys.Bdd_MySql] = "Server* Port* Login* Password* !Schema",
            [ScheduleTechnologyKeys.Bdd_BigQuery] = "ClientEmail* Password* ProjectId* !DatabaseName",
            [ScheduleTechnologyKeys.Bdd_SapHana] = "Server* Login* Password* !DatabaseName",
            [ScheduleTechnologyKeys.Bdd_Starburst] = "Cluster* Login* Password* !DatabaseName",
            [ScheduleTechnologyKeys.Bdd_MariaDB] = "Server* Port* Login* Password* !Schema",
            [ScheduleTechnologyKeys.Etl_Talend] = "Path* !Project !DynamicParameter",
            [ScheduleTechnologyKeys.Etl_Genio] = "Instance* Login* Password* Schema* TimeOut* !ProjectId !DynamicParameter",
            [ScheduleTechnologyKeys.Etl_ODI] = "Instance* Login* Password* Schema* WorkSchema* TimeOut* !ProjectId !DynamicParameter",
            [ScheduleTechnologyKeys.Etl_SAPBODS] = "Server* Login* Password* Schema* TypeTable* !ProjectId !DynamicParameter",
            [ScheduleTechnologyKeys.Etl_SSIS] = "Path* PropertiesPath !Project !DynamicParameter",
            [ScheduleTechnologyKeys.Etl_Stambia] = "Path* !Project !DynamicParameter",
            [ScheduleTechnologyKeys.Etl_Dbt] = "Path* !ProjectId !DynamicParameter",
            [ScheduleTechnologyKeys.Etl_Databricks] = "Url* ClientId* ClientSecret* !Uid !ElementType !DynamicParameter",
            [ScheduleTechnologyKeys.Etl_FlowTable] = "TechnologyTable* Instance* Authentication Login Password DatabaseName !ImportFlowTableModelJson",
            [ScheduleTechnologyKeys.DataVisualization_SAPBIDocument] = "Server* PortRESTFull* Authentication* Login* Password* !RepositoryId",
            [ScheduleTechnologyKeys.DataVisualization_SAPBIUnivers] = "Server* PortCMS* PortRESTFull* Authentication* Login* Password* !Uid",
            [ScheduleTechnologyKeys.DataVisualization_SAPBIIdt] = "Server* PortCMS* PortRESTFull* Authentication* Login* Password* !Uid !DatabaseNameList",
            [ScheduleTechnologyKeys.DataVisualization_Strategy] = "Server* Login* Password* !Uid !ProjectId",
            [ScheduleTechnologyKeys.DataVisualization_QlikSense] = "ServerName* ApiKey* !WorkSpaceId",
            [ScheduleTechnologyKeys.DataVisualization_SSRS] = "Instance* Authentication Login Password DatabaseName !RepositoryId",
            [ScheduleTechnologyKeys.DataVisualization_Tableau] = "Server* AuthenticationTypeTableau* Login* Password* Address Version* !Uid",
            [ScheduleTechnologyKeys.DataVisualization_PowerBi] = "HostingType Server Site TenantId ApplicationId ClientSecret !WorkSpaceId",
            [ScheduleTechnologyKeys.DataVisualization_Cognos] = "Instance* Authentication IsEncrypt Login Password DatabaseName Url* !RepositoryId",
        };

        /// <summary>
        /// _dataTypeOperations supplies the DataTypesRecord for each key through Definition, while
        /// the other two create the usage, category, definition and translation records in
        /// InnerExecute.
        /// </summary>
        private readonly ISettingsSeedingOperations _settingsSeedingOperations;
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        private readonly IDataTypeSeedingOperations _dataTypeOperations;

        /// <summary>
        /// Only the context provider is handed to DataSeedingBase; the three operation objects are
        /// kept for the run and nothing else is stored.
        /// </summary>
        public ConnectivitySettingsSeeding(CalreVikContextProvider contextProvider,
            ISettingsSeedingOperations settingsSeedingOperations,
            ITranslationSeedingOperations translationSeedingOperations,
            IDataTypeSeedingOperations dataTypeOperations) : base(contextProvider)
        {
            _settingsSeedingOperations = settingsSeedingOperations;
            _translationSeedingOperations = translationSeedingOperations;
            _dataTypeOperations = dataTypeOperations;
        }

        /// <summary>
        /// Each technology is handled in full before the next: its category, then the category's
        /// translation, then its definitions in list order, each followed at once by its
        /// translation.
        /// </summary>
        protected override void InnerExecute()
        {
            // The same usage name and description are passed by the CSV import seeding, which has
            // the same Priority, so both seedings attach their definitions to one usage only while
            // the two texts stay identical.
            var usage = _settingsSeedingOperations.GetOrCreateSettingUsage("ConnectivitySettings", "Settings used by the schedules of the connectors and imports.");
            foreach (var (technology, keys) in TechnologyKeys)
            {
                // The category's internal name is the technology constant itself, and the
                // translation below passes that same string as both the French and the English
                // wording, so the technology name is shown untranslated.
                var category = _settingsSeedingOperations.GetOrCreateSettingCategory(technology, technology + " connection settings");
                _translationSeedingOperations.CreateTranslationForEntity(category, technology + " setting category translation", technology, technology);

                // order restarts at zero for every technology and is raised by 10 before each use,
                // so the first key of a list gets 10, the second 20, and so on.
                var order = 0;
                // For the list "Server* Login* Password* TypeTable TimeOut* !Schema" the loop sees
                // six entries, which get display orders 10 to 60.
                foreach (var entry in keys.Split(' '))
                {
                    // Trim removes every leading and trailing '!' and '*', so "Server*" becomes
                    // "Server" and "!Schema" becomes "Schema"; a marker placed inside a name would
                    // stay part of the key.
                    var key = entry.Trim('!', '*');
                    // Definition is called first because the data type and the English wording are
                    // both arguments of the create call.
                    var (dataType, fr, en) = Definition(key);
                    // allowNull and isMandatory are always opposite, both read from the trailing
                    // '*', while onlyForTechnicalAdmin comes from the leading '!'. Traced on the
                    // list above, "TimeOut*" gives allowNull false, mandatory true, admin-only
                    // false and order 50. "!Schema" gives allowNull true, mandatory false,
                    // admin-only true and order 60.
                    var definition = _settingsSeedingOperations.GetOrCreateSettingDefinition(key, null, dataType, category, usage, en,
                        allowNull: !entry.EndsWith('*'), onlyForTechnicalAdmin: entry.StartsWith('!'), displayOrder: order += 10, isMandatory: entry.EndsWith('*'));
                    // The translation name joins technology and key, so a key shared by several
                    // technologies, such as Password, gets a separate translation name under each
                    // technology.
                    _translationSeedingOperations.CreateTranslationForEntity(definition, technology + " " + key + " setting translation", fr, en);
                }
            }
        }

        /// <summary>
        /// Keys that hold secrets get the protected string type, yes/no keys the boolean type, and
        /// free text, JSON or lists the multi-line type. Every other key is a plain string whose
        /// two wordings come from Labels. Only trimmed keys reach this method, so markers never do.
        /// A key missing from both the switch and Labels makes the indexer throw
        /// KeyNotFoundException and stops the seeding.
        /// </summary>
        private (DataTypesRecord DataType, string French, string English) Definition(string key) => key switch
        {
            "Password" => (_dataTypeOperations.ProtectedStringFieldType(), "Mot de passe", "Password"),
            "ClientSecret" => (_dataTypeOperations.ProtectedStringFieldType(), "Secret client", "Client secret"),
            "TokenPat" => (_dataTypeOperations.ProtectedStringFieldType(), "Jeton d'accès programmatique", "Programmatic access token"),
            "PrivateKey" => (_dataTypeOperations.ProtectedStringFieldType(), "Clé privée", "Private key"),
            "PrivateKeyPwd" => (_dataTypeOperations.ProtectedStringFieldType(), "Mot de passe de la clé privée", "Private key password"),
            "ApiKey" => (_dataTypeOperations.ProtectedStringFieldType(), "Clé d'API", "API key"),
            "IsEncrypt" => (_dataTypeOperations.BooleanFieldType(), "Connexion chiffrée", "Encrypted connection"),
            "UseTimestamp" => (_dataTypeOperations.BooleanFieldType(), "Dossiers et fichiers horodatés", "Timestamped folders and files"),
            "DynamicParameter" => (_dataTypeOperations.MultiLineFieldType(), "Paramètres dynamiques", "Dynamic parameters"),
            "ImportFlowTableModelJson" => (_dataTypeOperations.MultiLineFieldType(), "Colonnes du flux", "Flow columns"),
            "DatabaseNameList" => (_dataTypeOperations.MultiLineFieldType(), "Bases de données", "Databases"),
            _ => (_dataTypeOperations.StringFieldType(), Labels[key].French, Labels[key].English),
        };

        /// <summary>
        /// As a static field it is initialised before any instance exists, so Definition can read
        /// it even though it is declared further down. Several keys share a wording: Server and
        /// ServerName both read "Serveur"/"Server", and the three authentication keys all read
        /// "Authentification"/"Authentication". Such settings look identical to a user and differ
        /// only by key.
        /// </summary>
        private static readonly Dictionary<string, (string French, string English)> Labels = new Dictionary<string, (string, string)>
        {
            ["Server"] = ("Serveur", "Server"),
            ["ServerName"] = ("Serveur", "Server"),
            ["Instance"] = ("Instance", "Instance"),
            ["Cluster"] = ("Cluster", "Cluster"),
            ["DatabaseName"] = ("Base de données", "Database"),
            ["Schema"] = ("Schéma", "Schema"),
            ["WorkSchema"] = ("Schéma de travail", "Work schema"),
            ["Login"] = ("Identifiant", "Login"),
            ["Authentication"] = ("Authentification", "Authentication"),
            ["AuthenticationTypeSnowflake"] = ("Authentification", "Authentication"),
            ["AuthenticationTypeTableau"] = ("Authentification", "Authentication"),
            ["TypeTable"] = ("Type de référentiel", "Repository type"),
            ["AppName"] = ("Nom de l'application", "Application name"),
            ["Account"] = ("Compte", "Account"),
            ["Role"] = ("Rôle", "Role"),
            ["WareHouse"] = ("Entrepôt", "Warehouse"),
            ["ClientId"] = ("Identifiant client", "Client id"),
            ["Scope"] = ("Portée", "Scope"),
            ["TokenEndPoint"] = ("Adresse du jeton", "Token endpoint"),
            ["TenantId"] = ("Identifiant du locataire", "Tenant id"),
            ["ApplicationId"] = ("Identifiant de l'application", "Application id"),
            ["TimestampFormatFile"] = ("Format d'horodatage des fichiers", "Files timestamp format"),
            ["TimestampFormatFolder"] = ("Format d'horodatage des dossiers", "Folders timestamp format"),
            ["Port"] = ("Port", "Port"),
            ["TimeOut"] = ("Délai d'attente (secondes)", "Timeout (seconds)"),
            ["Path"] = ("Chemin", "Path"),
            ["PropertiesPath"] = ("Chemin des propriétés", "Properties path"),
            ["ClientEmail"] = ("Courriel du client", "Client email"),
            ["ProjectId"] = ("Identifiant du projet", "Project id"),
            ["Project"] = ("Projet", "Project"),
            ["Url"] = ("Adresse", "URL"),
            ["Uid"] = ("Identifiant", "Identifier"),
            ["ElementType"] = ("Type d'élément", "Element type"),
            ["TechnologyTable"] = ("Technologie de la table", "Table technology"),
            ["PortCMS"] = ("Port CMS", "CMS port"),
            ["PortRESTFull"] = ("Port REST", "REST port"),
            ["RepositoryId"] = ("Identifiant du référentiel", "Repository id"),
            ["WorkSpaceId"] = ("Identifiant de l'espace de travail", "Workspace id"),
            ["Address"] = ("Site", "Site"),
            ["Version"] = ("Version de l'API", "API version"),
            ["HostingType"] = ("Hébergement", "Hosting type"),
            ["Site"] = ("Dossier virtuel", "Virtual folder"),
        };

        /// <summary>
        /// After the data types (60000) and the schedule technologies (32000).
        /// </summary>
        public override int Priority => 31000;

        /// <summary>
        /// Entities is the category shared by all three scheduler seedings shown here.
        /// </summary>
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
