/*
 * Builds the application's catalogue of access rights: nineteen feature categories, the features
 * filed under each, and French and English labels for both kinds of record. InnerExecute requests
 * each category from IApplicationFeatureSeedingOperations and reads the
 * ApplicationFeatureCategoryId of the returned record. It passes that id to a private builder,
 * which requests the category's features with an internal name, a description, the id and
 * sometimes an order value. Every label goes through one of two small wrappers that forward to
 * ITranslationSeedingOperations with the record's InternalName as key. The builders share only the
 * two injected operation objects, so each record must be returned before its id or InternalName is
 * read.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding;
/// <summary>
/// Seeds the access-rights catalogue: each category is fetched or created first, then its
/// translations, then its features. A feature needs the category id returned by that first call, so
/// the three steps must stay in this order.
/// </summary>
public class ApplicationFeatureSeeding : DataSeedingBase
{
    /// <summary>
    /// Every category and feature record in this class comes from this object. The
    /// ApplicationFeatureCategoryId and InternalName of the records it returns are the only values
    /// that later calls read, so any change to what it returns changes how features and labels are
    /// linked.
    /// </summary>
    private readonly IApplicationFeatureSeedingOperations _applicationFeatureOperations;
    /// <summary>
    /// Used only inside CreateTranslation and CreateTranslationCategories. Every label this class
    /// writes therefore goes through a single CreateTranslationForEntity call shape: entity, key,
    /// French label, English label, French description, English description.
    /// </summary>
    private readonly ITranslationSeedingOperations _translationSeedingOperations;

    /// <summary>
    /// The context provider goes straight to DataSeedingBase and is not kept here. The two
    /// operation objects are stored in readonly fields, so InnerExecute and every builder below use
    /// the same instances.
    /// </summary>
    public ApplicationFeatureSeeding(CalreVikContextProvider contextProvider, IApplicationFeatureSeedingOperations applicationFeatureOperations, ITranslationSeedingOperations translationSeedingOperations) : base(contextProvider)
    {
        _applicationFeatureOperations = applicationFeatureOperations;
        _translationSeedingOperations = translationSeedingOperations;
    }

    /// <summary>
    /// Makes nineteen category requests in a fixed sequence. Only the first six pass an order
    /// value, and these step by ten from 10 for security to 60 for advanced; the other thirteen
    /// pass none. Each returned record is read straight after its request, for its id or its
    /// InternalName. Moving a request therefore means moving the lines that read its result along
    /// with it.
    /// </summary>
    protected override void InnerExecute()
    {
        //*****************************************************/
        //********** Administration features ******************/
        //*****************************************************/

        //***********************************************/
        //** Administration_Security : for security ****/
        //***********************************************/
        var applicationFeatureCategorySecurity = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Administration_Security", "Feature category security", 10);
        // The four strings are passed positionally as French label, English label, French
        // description, English description. Keep that order when editing any call below.
        CreateTranslationCategories(applicationFeatureCategorySecurity, "Sécurité", "security", "security", "Sécurité");
        // Only the numeric id reaches the builder, never the category record. Inside the builder,
        // features are tied to this category solely by that number, so passing another category's
        // id would file all four security features there.
        CreateApplicationFeatureCategorySecurity(applicationFeatureCategorySecurity.ApplicationFeatureCategoryId);

        //***********************************************/
        //** Administration_Customization : for custo ***/
        //***********************************************/
        var applicationFeatureCategoryCustomization = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Administration_Customization", "Feature category customization", 20);
        // Customization carries order value 20, placing it between security at 10 and settings at
        // 30 among the six administration categories.
        CreateTranslationCategories(applicationFeatureCategoryCustomization, "Personnalisation", "customization", "Personnalisation", "customization");
        // The builder receives only this id and files all twelve customization features under it,
        // including the help-complement feature, which has no order value of its own.
        CreateApplicationFeatureCategoryCustomization(applicationFeatureCategoryCustomization.ApplicationFeatureCategoryId);

        //***********************************************/
        //** Administration_Parameter : for setting  ****/
        //***********************************************/
        var applicationFeatureCategorySettings = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Administration_Parameter", "Feature category parameter", 30);
        // The internal name is Administration_Parameter while the variable and the builder speak
        // of settings. Only the string passed here is stored and used as the translation key.
        CreateTranslationCategories(applicationFeatureCategorySettings, "Paramétrage", "Setting", "Administration des paramètres", "Settings management");
        // Seven settings features are filed under this id, with order values from 10 to 70.
        CreateApplicationFeatureCategorySetting(applicationFeatureCategorySettings.ApplicationFeatureCategoryId);

        //***********************************************/
        //** Administration_Information  ***************/
        //***********************************************/
        var applicationFeatureCategoryInformation = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Administration_Information", "Information", 40);
        // All four strings are the same word, so the label and the description read the same in
        // both languages.
        CreateTranslationCategories(applicationFeatureCategoryInformation, "Informations", "Informations", "Informations", "Informations");
        // The information builder creates three features under this id, each translated
        // immediately after it is created rather than in a separate pass.
        CreateApplicationFeatureInformation(applicationFeatureCategoryInformation.ApplicationFeatureCategoryId);

        //***********************************************/
        //** Administration_Statistic : for stat  *******/
        //***********************************************/
        var applicationFeatureCategoryStatistic = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Administration_Statistic", "Feature category statistic", 50);
        CreateTranslationCategories(applicationFeatureCategoryStatistic, "Statistiques", "Statistics", "Statistics", "Statistiques");
        // The statistics builder files one feature under this id, Administration_Statistic_Users,
        // with order value 10.
        CreateApplicationFeatureStatistics(applicationFeatureCategoryStatistic.ApplicationFeatureCategoryId);

        //***********************************************/
        //** Administration_Advanced  ***************/
        //***********************************************/
        ApplicationFeatureCategoriesRecord applicationFeatureCategoryAdvanced = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Administration_Advanced", "Advanced", 60);
        // Label and description match in each language, so this call stores the same text twice
        // per language.
        CreateTranslationCategories(applicationFeatureCategoryAdvanced, "Avancé", "Advanced", "Avancé", "Advanced");
        // The id passed here is the only link between this category and the feature its builder
        // creates, even though both share the internal name Administration_Advanced.
        CreateApplicationFeatureAdvancedAdministration(applicationFeatureCategoryAdvanced.ApplicationFeatureCategoryId);

        //***********************************************/
        //** Features Categories ***************/
        //***********************************************/
        ApplicationFeatureCategoriesRecord applicationFeatureCategoryFeaturesAccess = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Features_Access", "Features access");
        // Like Features_Access on the line above, this call and the next three pass no order
        // value, unlike the six administration categories above them.
        ApplicationFeatureCategoriesRecord applicationFeatureCategoryTagFeatures = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Features_Access_Tags", "Tag features access");
        // Holds the task category whose id becomes the third argument to
        // CreateGlobalApplicationFeatureCategory, where it is received as
        // applicationFeatureCategoryTaskFeatures.
        ApplicationFeatureCategoriesRecord applicationFeatureCategoryTaskFeatures = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Features_Access_Tasks", "Task features access");
        // The comment category's id becomes the fourth argument and reaches
        // CreateApplicationFeatureCommentsFunctionalityAccess, which files the read and post
        // comment rights under it.
        ApplicationFeatureCategoriesRecord applicationFeatureCategoryCommentFeatures = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Features_Access_Comments", "Comments features access");

        // Requested in the same way as the four calls above; its id is the fifth and last argument
        // to CreateGlobalApplicationFeatureCategory.
        ApplicationFeatureCategoriesRecord applicationFeatureCategoryImpactAnalysisFeatures = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Features_Access_ImpactAnalysis", "Impact analysis features access");

        // Translations are attached only after all five categories exist. The records must already
        // be returned before their InternalName can be read.
        CreateTranslationCategories(applicationFeatureCategoryFeaturesAccess, "Fonctionnalités", "Features", "Fonctionnalités globale de l'application", "Overall functionality of the application");
        // In this group the first two strings are short labels and the last two are longer
        // sentences, so here the description slots hold different text from the label slots.
        CreateTranslationCategories(applicationFeatureCategoryTagFeatures, "Tags", "Tags", "Fonctionnalités des tags", "Tag functionalities");
        CreateTranslationCategories(applicationFeatureCategoryTaskFeatures, "Tâches", "Tasks", "Fonctionnalités des tâches", "Task functionalities");
        CreateTranslationCategories(applicationFeatureCategoryCommentFeatures, "Commentaires", "Comments", "Fonctionnalités des commentaires", "Comment functionalities");

        // Impact analysis is translated last of the five, matching its position as the fifth
        // request above.
        CreateTranslationCategories(applicationFeatureCategoryImpactAnalysisFeatures, "Analyses d'impact", "Impact analysis", "Fonctionnalités de l'analyse d'impact", "Impact analysis functionalities");

        // The five ids are passed positionally and matched by parameter order. Swapping two
        // arguments would file the tag, task, comment or impact-analysis features under the wrong
        // category.
        CreateGlobalApplicationFeatureCategory(applicationFeatureCategoryFeaturesAccess.ApplicationFeatureCategoryId, applicationFeatureCategoryTagFeatures.ApplicationFeatureCategoryId, applicationFeatureCategoryTaskFeatures.ApplicationFeatureCategoryId, applicationFeatureCategoryCommentFeatures.ApplicationFeatureCategoryId, applicationFeatureCategoryImpactAnalysisFeatures.ApplicationFeatureCategoryId);

        //***********************************************/
        //** Feature categories import csv *************/
        //***********************************************/
        ApplicationFeatureCategoriesRecord applicationFeatureCategoryConnection = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Import_Connection", "Feature category import");
        // All five import categories pass the same description, Feature category import. Only
        // their internal names tell them apart, so renaming one of those names is the only way to
        // change which record a later lookup finds.
        ApplicationFeatureCategoriesRecord applicationFeatureCategoryCsv = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Import_CSV", "Feature category import");
        // This category's id becomes the second argument of CreateApplicationFeatureCategoryImport
        // and receives the seventeen database connector features.
        ApplicationFeatureCategoriesRecord applicationFeatureCategoryBdd = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Import_BDD", "Feature category import");
        // This category's id becomes the third argument and receives the thirteen ETL connector
        // features.
        ApplicationFeatureCategoriesRecord applicationFeatureCategoryETL = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Import_ETL", "Feature category import");
        // This category's id becomes the fourth argument and receives the ten data-visualization
        // connector features.
        ApplicationFeatureCategoriesRecord applicationFeatureCategoryDataVisualization = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Import_Datavizualisation", "Feature category import");
        //Fonctionalité traduction
        CreateTranslationCategories(applicationFeatureCategoryCsv, "CSV", "CSV", "CSV", "CSV");
        CreateTranslationCategories(applicationFeatureCategoryBdd, "Base de donnnées", "Data bases", "Base de données", "BDD");
        CreateTranslationCategories(applicationFeatureCategoryETL, "ETL", "ETL", "ETL", "ETL");
        CreateTranslationCategories(applicationFeatureCategoryDataVisualization, "Data visualisation", "Data vizualisation", "Data visualisation", "Data vizualisation");
        // Connection is translated last although it was requested first. Each translation call
        // needs only its own returned record, so the order of these five calls does not affect one
        // another.
        CreateTranslationCategories(applicationFeatureCategoryConnection, "Connexions", "Connection", "Connexions", "Connection");
        // The parameter order here is CSV, database, ETL, data visualization, connection. This
        // differs from the order in which the categories are created just above, so match the
        // arguments to the parameter names, not to the creation order.
        CreateApplicationFeatureCategoryImport(applicationFeatureCategoryCsv.ApplicationFeatureCategoryId, applicationFeatureCategoryBdd.ApplicationFeatureCategoryId, applicationFeatureCategoryETL.ApplicationFeatureCategoryId, applicationFeatureCategoryDataVisualization.ApplicationFeatureCategoryId, applicationFeatureCategoryConnection.ApplicationFeatureCategoryId);

        //***********************************************/
        //** Feature category management  *************/
        //***********************************************/
        ApplicationFeatureCategoriesRecord applicationFeatureCategoryManagementGeneral = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Management_General", "Organization general");
        // Like documentation and development below, this category passes no order value.
        CreateTranslationCategories(applicationFeatureCategoryManagementGeneral, "Gestion", "Management", "Gestion", "Management");
        // Six management features are filed under this id, with order values from 10 to 60.
        CreateApplicationFeatureOrganization(applicationFeatureCategoryManagementGeneral.ApplicationFeatureCategoryId);

        //***********************************************/
        //** Feature category documentation  ***********/
        //***********************************************/
        ApplicationFeatureCategoriesRecord applicationFeatureCategoryDocumentation = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("Documentation", "Documentation");
        // All four strings are Documentation, so the label and the description are identical in
        // both languages.
        CreateTranslationCategories(applicationFeatureCategoryDocumentation, "Documentation", "Documentation", "Documentation", "Documentation");
        // The documentation builder creates one feature, Documentation_Visualization, with order
        // value 10 under this id.
        CreateApplicationFeatureDocumentation(applicationFeatureCategoryDocumentation.ApplicationFeatureCategoryId);

        //***********************************************/
        //** Feature category development  ***********/
        //***********************************************/
        ApplicationFeatureCategoriesRecord applicationFeatureCategoryDevelopment = _applicationFeatureOperations.GetOrCreateApplicationFeatureCategory("development", "Developpement");
        // The category's internal name is the lowercase development, while the feature its builder
        // creates is named Development. The two records come from different calls on the
        // operations interface.
        CreateTranslationCategories(applicationFeatureCategoryDevelopment, "Développement", "Development", "Développement", "Development");
        // This is the last block; nothing in InnerExecute runs after the development feature has
        // been created and translated.
        CreateApplicationFeatureDevelopment(applicationFeatureCategoryDevelopment.ApplicationFeatureCategoryId);
    }

    /// <summary>
    /// Creates the four security features, ordered 10 to 40 within their category.
    /// </summary>
    private void CreateApplicationFeatureCategorySecurity(long applicationFeatureCategoryId)
    {
        // The first string is the internal name used to look the feature up and to key its
        // translations. The second is a free-text description, shared here by several features.
        var applicationFeatureSecurityDomains = _applicationFeatureOperations.GetOrCreateApplicationFeature("Security_Domains", "Management of application access and security elements", applicationFeatureCategoryId, 10);
        // Users, groups and roles reuse the domains description word for word. The description
        // does not separate the four features; only the internal names and the order values 20, 30
        // and 40 do.
        var applicationFeatureSecurityUsers = _applicationFeatureOperations.GetOrCreateApplicationFeature("Security_Users", "Management of application access and security elements", applicationFeatureCategoryId, 20);
        var applicationFeatureSecurityGroups = _applicationFeatureOperations.GetOrCreateApplicationFeature("Security_Groups", "Management of application access and security elements", applicationFeatureCategoryId, 30);
        var applicationFeatureSecurityRole = _applicationFeatureOperations.GetOrCreateApplicationFeature("Security_Roles", "Management of application access and security elements", applicationFeatureCategoryId, 40);


        // Each translation reads the InternalName of a record returned above, so all four creation
        // calls must have completed before these lines run. The four translation calls themselves
        // can go in any order.
        CreateTranslation(applicationFeatureSecurityDomains, "Domaines", "Domains", "Domaines", "Domains");
        CreateTranslation(applicationFeatureSecurityUsers, "Utilisateurs", "Users", "Utilisateurs", "Users");
        CreateTranslation(applicationFeatureSecurityGroups, "Groupes", "Groups", "Groupes", "Groups");
        CreateTranslation(applicationFeatureSecurityRole, "Rôles", "Roles", "Rôles", "roles");



    }

    /// <summary>
    /// Creates the customization features, ordered 10 to 110 within their category.
    /// </summary>
    private void CreateApplicationFeatureCategoryCustomization(long applicationFeatureCategoryId)
    {
        // The same description text recurs across many features in this class, here for metadata
        // and association and again for language and interface below, so the description cannot be
        // used to tell features apart.
        var applicationFeatureCustomMetadata = _applicationFeatureOperations.GetOrCreateApplicationFeature("Custom_Metadata", "Management of application access and security elements", applicationFeatureCategoryId, 10);
        var applicationFeatureCustomAssociation = _applicationFeatureOperations.GetOrCreateApplicationFeature("Custom_Association", "Management of application access and security elements", applicationFeatureCategoryId, 20);
        // Field categories get order 30, between association at 20 and workflow at 40.
        var applicationFeatureCustomFieldCategory = _applicationFeatureOperations.GetOrCreateApplicationFeature("Custom_FieldCategory", "Management of field categories", applicationFeatureCategoryId, 30);

        var applicationFeatureCustomWorkFlow = _applicationFeatureOperations.GetOrCreateApplicationFeature("Custom_WorkFlow", "Management of application workflow access", applicationFeatureCategoryId, 40);
        var applicationFeatureCustomListOfValues = _applicationFeatureOperations.GetOrCreateApplicationFeature("Custom_ListOfValues", "Management of application list of values access", applicationFeatureCategoryId, 50);
        // Synonym, weighting and tag use the Customization_ prefix, while their neighbours use
        // Custom_. Lookups must use each internal name exactly as written here.
        var applicationFeatureSynonym = _applicationFeatureOperations.GetOrCreateApplicationFeature("Customization_Synonym", "Right to custom synonyms for AI search", applicationFeatureCategoryId, 60);
        var applicationFeatureWeighting = _applicationFeatureOperations.GetOrCreateApplicationFeature("Customization_Weighting", "Right to custom weight of fields for AI search", applicationFeatureCategoryId, 70);
        var applicationFeatureRightTags = _applicationFeatureOperations.GetOrCreateApplicationFeature("Customization_Tag", "Right for customization of tags", applicationFeatureCategoryId, 80);
        var applicationFeatureCustomLanguage = _applicationFeatureOperations.GetOrCreateApplicationFeature("Custom_Language", "Management of application access and security elements", applicationFeatureCategoryId, 90);
        var applicationFeatureCustomInterface = _applicationFeatureOperations.GetOrCreateApplicationFeature("Custom_Interface", "Management of application access and security elements", applicationFeatureCategoryId, 100);
        // At 110, portal carries the highest explicit order value in this category.
        var applicationFeatureCustomPortal = _applicationFeatureOperations.GetOrCreateApplicationFeature("Custom_Portal", "Management of portal personalization", applicationFeatureCategoryId, 110);
        // Passes no order value, unlike its siblings. Its position relative to the others follows
        // whatever default the operations interface applies.
        var applicationFeatureCustomHelpComplement = _applicationFeatureOperations.GetOrCreateApplicationFeature("Customization_HelpComplement", "Right to modify the help complement", applicationFeatureCategoryId);

        // Twelve features are created above and twelve are translated here, in the same sequence,
        // so each translation line pairs with the creation call at the same position.
        CreateTranslation(applicationFeatureCustomMetadata, "Métadonnées", "Metadata", "Métadonnées", "Metadata");
        CreateTranslation(applicationFeatureCustomAssociation, "Association", "Association", "Associations", "Associations");
        CreateTranslation(applicationFeatureCustomFieldCategory, "Catégories de champs", "Field categories", "Gestion des catégories de champs", "Field categories management");
        CreateTranslation(applicationFeatureCustomWorkFlow, "Workflow", "Workflow", "Workflow", "Workflow");
        CreateTranslation(applicationFeatureCustomListOfValues, "Liste de valeurs", "List of values", "Liste de valeurs", "List of values");
        CreateTranslation(applicationFeatureSynonym, "Synonymes (IA)", "Synonyms (AI)", "Gestion des synonymes pour la recherche IA", "Synonyms management for AI search");
        CreateTranslation(applicationFeatureWeighting, "Pondération (IA)", "Weights (AI)", "Gestion de la pondération pour la recherche IA", "Weighting management for AI search");
        // These tag labels belong to Customization_Tag; the separate rights to view, assign and
        // create tags are the FunctionalityAccess_Tag features in the tag category.
        CreateTranslation(applicationFeatureRightTags, "Tags", "Tags", "Gestion des tags", "Tags management");
        CreateTranslation(applicationFeatureCustomLanguage, "Langues", "Language", "Langue", "Language");
        CreateTranslation(applicationFeatureCustomInterface, "Interface", "Interface", "Interface", "Interface");
        // Custom_Portal is a customization feature; the Settings_Portal feature in the settings
        // category is a separate record with its own labels.
        CreateTranslation(applicationFeatureCustomPortal, "Portail", "Portal", "Portail", "Portal");
        // Help complement is translated last, just as it is created last and with no order value.
        CreateTranslation(applicationFeatureCustomHelpComplement, "Aide", "Help", "Aide", "Help");

    }

    /// <summary>
    /// Creates the settings features, ordered 10 to 70 within their category.
    /// </summary>
    private void CreateApplicationFeatureCategorySetting(long applicationFeatureCategoryId)
    {
        // Licence, mail server and notifications share one description; the four features after
        // them each pass their own.
        var applicationFeatureSettingsLicence = _applicationFeatureOperations.GetOrCreateApplicationFeature("Settings_Licence", "Management of application access and security elements", applicationFeatureCategoryId, 10);
        var applicationFeatureSettingsMailServer = _applicationFeatureOperations.GetOrCreateApplicationFeature("Settings_MailServer", "Management of application access and security elements", applicationFeatureCategoryId, 20);
        var applicationFeatureSettingsNotifications = _applicationFeatureOperations.GetOrCreateApplicationFeature("Settings_Notifications", "Management of application access and security elements", applicationFeatureCategoryId, 30);
        var applicationFeatureSettingsPortal = _applicationFeatureOperations.GetOrCreateApplicationFeature("Settings_Portal", "Management of web portal", applicationFeatureCategoryId, 40);
        // Internal name and description speak of schedule agents, while the translations below
        // call them connectivity agents. Lookups use Settings_ScheduleAgents.
        var applicationFeatureSettingsScheduleAgents = _applicationFeatureOperations.GetOrCreateApplicationFeature("Settings_ScheduleAgents", "Management of schedule agents", applicationFeatureCategoryId, 50);
        var applicationFeatureSettingsSsoAuthentication = _applicationFeatureOperations.GetOrCreateApplicationFeature("Settings_SsoAuthentication", "Management of sso authentication", applicationFeatureCategoryId, 60);
        var applicationFeatureSettingsBrowserExtension = _applicationFeatureOperations.GetOrCreateApplicationFeature("Settings_BrowserExtension", "Management of browser extension", applicationFeatureCategoryId, 70);

        // Every settings feature except notifications has different label and description strings;
        // for notifications all four strings are the same.
        CreateTranslation(applicationFeatureSettingsLicence, "Licence", "Licence", "Licence de l'application", "License of the application");
        CreateTranslation(applicationFeatureSettingsMailServer, "Server Email", "Mail Server", "Server Mail", "Server SMTP for email");
        CreateTranslation(applicationFeatureSettingsNotifications, "Notifications", "Notifications", "Notifications", "Notifications");
        // The labels say web portal and the descriptions say website, both for Settings_Portal.
        CreateTranslation(applicationFeatureSettingsPortal, "Portail web", "Web portal", "Site web", "Website");
        CreateTranslation(applicationFeatureSettingsScheduleAgents, "Agents de connectivités", "Connectivity agents", "Gestion des agents de connectivités", "Management of connectivity agents");
        CreateTranslation(applicationFeatureSettingsSsoAuthentication, "Authentification SSO", "SSO Authentication", "Paramétrage de l'authentification SSO", "Management of SSO authentication parameters");
        CreateTranslation(applicationFeatureSettingsBrowserExtension, "Extension de navigateur", "Browser extension", "Paramétrage de l'extension de navigateur", "Management of browser extension");

    }

    /// <summary>
    /// Creates the information features. Each one is created and then translated before the next,
    /// which needs no particular order because no feature depends on another.
    /// </summary>
    private void CreateApplicationFeatureInformation(long applicationFeatureCategoryId)
    {
        // Logs, security tree and meta-models take orders 10, 20 and 30 and share one description
        // string.
        var applicationFeatureInformationApplicationLogs = _applicationFeatureOperations.GetOrCreateApplicationFeature("Administration_Information_Logs", "Management of application access and logs application", applicationFeatureCategoryId, 10);
        CreateTranslation(applicationFeatureInformationApplicationLogs, "Logs de l'application", "logs application", "Logs de l'application", "logs applications");

        // The internal name ends in TreeSecurity, matching the English labels; lookups must use
        // the name exactly as passed.
        var applicationFeatureInformationSecurityTree = _applicationFeatureOperations.GetOrCreateApplicationFeature("Administration_Information_TreeSecurity", "Management of application access and logs application", applicationFeatureCategoryId, 20);
        CreateTranslation(applicationFeatureInformationSecurityTree, "Arborescence de sécurité", "Tree security", "Arborescence de sécurité", "Tree security");

        var applicationFeatureInformationMetaModels = _applicationFeatureOperations.GetOrCreateApplicationFeature("Administration_Information_MetaModels", "Management of application access and logs application", applicationFeatureCategoryId, 30);
        CreateTranslation(applicationFeatureInformationMetaModels, "Méta-modèle", "Meta-models", "Méta-modèle", "Meta-models");
    }

    /// <summary>
    /// Creates a single feature that reuses its category's internal name. Categories and features
    /// are separate records, so the same name appears once in each.
    /// </summary>
    private void CreateApplicationFeatureAdvancedAdministration(long applicationFeatureCategoryId)
    {
        // This is the only feature of its category and it passes no order value, unlike the
        // statistics feature, which passes 10 even though it is also alone.
        var applicationFeatureAdvancedAdministration = _applicationFeatureOperations.GetOrCreateApplicationFeature("Administration_Advanced", "Technical administration", applicationFeatureCategoryId);
        CreateTranslation(applicationFeatureAdvancedAdministration, "Administration Avancée", "Advanced administration", "Administration Avancée", "Advanced administration");
    }

    /// <summary>
    /// Creates the statistics category's single feature.
    /// </summary>
    private void CreateApplicationFeatureStatistics(long applicationFeatureCategoryId)
    {
        // Order 10 is set even though this is the only feature in the statistics category.
        var applicationFeatureStatisticsUser = _applicationFeatureOperations.GetOrCreateApplicationFeature("Administration_Statistic_Users", "Management of application access and users statistics application", applicationFeatureCategoryId, 10);
        CreateTranslation(applicationFeatureStatisticsUser, "Utilisation", "Utilization", "Utilisation", "Utilization");
    }

    /// <summary>
    /// Creates the connector features for the connection, CSV, database, ETL and data-visualization
    /// categories. None of them passes an order value, so their ordering rests on the default
    /// applied by the operations interface.
    /// </summary>
    private void CreateApplicationFeatureCategoryImport(long applicationFeatureCategoryIdForCsv, long applicationFeatureCategoryIdForBdd, long applicationFeatureCategoryIdForETL, long applicationFeatureCategoryIdForDataVizualiation, long applicationFeatureCategoryIdForConnectionion)
    {
        //***********************************************/
        //** CONNECTION ******************************/
        //***********************************************/

        var applicationFeatureImportConnection = _applicationFeatureOperations.GetOrCreateApplicationFeature("Connection_List", "Management of the connection for the schedule", applicationFeatureCategoryIdForConnectionion);
        // Connection_List is the only feature filed under the connection category; every other
        // feature in this method goes to the CSV, database, ETL or data-visualization id.
        CreateTranslation(applicationFeatureImportConnection, "Liste des connexions", "Connection list", "Liste des connections", "connection list");

        //***********************************************/
        //** Import_CSV  ******************************/
        //***********************************************/
        var applicationFeatureImportCsvMetadata = _applicationFeatureOperations.GetOrCreateApplicationFeature("Csv_Metadata", "Management of application access and security elements", applicationFeatureCategoryIdForCsv);
        var applicationFeatureImportCsvAssociation = _applicationFeatureOperations.GetOrCreateApplicationFeature("Csv_Association", "Management of application access and security elements", applicationFeatureCategoryIdForCsv);
        var applicationFeatureImportCsvDataQuality = _applicationFeatureOperations.GetOrCreateApplicationFeature("Csv_DataQuality", "Management of application access and security elements", applicationFeatureCategoryIdForCsv);
        var applicationFeatureImportCsvMetadataTranslations = _applicationFeatureOperations.GetOrCreateApplicationFeature("Csv_MetadataTranslations", "Management of application access and security elements", applicationFeatureCategoryIdForCsv);
        // Import_CSVResults drops the Csv_ prefix of its four neighbours, yet it lands in the same
        // CSV category. The category comes from the id argument, not from the internal name.
        var applicationFeatureImportCsvResults = _applicationFeatureOperations.GetOrCreateApplicationFeature("Import_CSVResults", "Management of application access and security elements", applicationFeatureCategoryIdForCsv);

        // Manual CSV features are translated here, before the automatic ones are created, but each
        // translation depends only on its own record.
        CreateTranslation(applicationFeatureImportCsvMetadata, "CSV métadonnées", "CSV metadata", "CSV métadonnées", "CSV metadata");
        CreateTranslation(applicationFeatureImportCsvAssociation, "CSV associations", "CSV association", "CSV associations", "CSV association");
        CreateTranslation(applicationFeatureImportCsvDataQuality, "CSV qualité de données", "CSV data quality", "CSV qualité de données", "CSV data quality");
        CreateTranslation(applicationFeatureImportCsvMetadataTranslations, "CSV traductions de métadonnées", "CSV metadata translations", "CSV traductions de métadonnées", "CSV metadata translations");
        CreateTranslation(applicationFeatureImportCsvResults, "Résultats des CSV Manuel", "Results CSV Manual", "Résultats des CSV Manuel", "Results CSV Manual");

        // Automatic counterparts of the manual CSV features above. They share a category but are
        // distinct rights.
        var applicationFeatureImportCsvMetadataAutomatic = _applicationFeatureOperations.GetOrCreateApplicationFeature("Csv_Metadata_Automatic", "Management of application access and security elements", applicationFeatureCategoryIdForCsv);
        var applicationFeatureImportCsvAssociationAutomatic = _applicationFeatureOperations.GetOrCreateApplicationFeature("Csv_Association_Automatic", "Management of application access and security elements", applicationFeatureCategoryIdForCsv);
        var applicationFeatureImportCsvDataQualityAutomatic = _applicationFeatureOperations.GetOrCreateApplicationFeature("Csv_DataQuality_Automatic", "Management of application access and security elements", applicationFeatureCategoryIdForCsv);
        // The only automatic CSV feature with its own description; the other three automatic
        // features reuse the shared text.
        var applicationFeatureImportCsvMetadataTranslationsAutomatic = _applicationFeatureOperations.GetOrCreateApplicationFeature("Csv_MetadataTranslations_Automatic", "Managing access to metadata translation imports", applicationFeatureCategoryIdForCsv);

        CreateTranslation(applicationFeatureImportCsvMetadataAutomatic, "CSV métadonnées automatique", "CSV metadata automatic", "CSV métadonnées automatic", "CSV metadata automatic");
        CreateTranslation(applicationFeatureImportCsvAssociationAutomatic, "CSV associations automatique", "CSV association automatic", "CSV associations automatique", "CSV association automatic");
        CreateTranslation(applicationFeatureImportCsvDataQualityAutomatic, "CSV qualité de données automatique", "CSV data quality automatic", "CSV qualité de données automatique", "CSV data quality automatic");
        CreateTranslation(applicationFeatureImportCsvMetadataTranslationsAutomatic, "CSV traductions de métadonnées automatique", "CSV metadata translations automatic", "Nom de la fonctionnalité : CSV traductions de métadonnées automatique", "Feature name: CSV automatic metadata translations");


        //***********************************************/
        //** BDD **************************************/
        //***********************************************/
        var applicationFeatureOracle = _applicationFeatureOperations.GetOrCreateApplicationFeature("Oracle", "Management of application access and security elements", applicationFeatureCategoryIdForBdd);
        // Each database connector below is created and translated as a pair, passes no order value
        // and goes to the id received as applicationFeatureCategoryIdForBdd, which InnerExecute
        // fills from Import_BDD.
        CreateTranslation(applicationFeatureOracle, "Oracle", "Oracle", "Oracle", "Oracle");

        var applicationFeatureHive = _applicationFeatureOperations.GetOrCreateApplicationFeature("Hive", "Management of application access and security elements", applicationFeatureCategoryIdForBdd);
        CreateTranslation(applicationFeatureHive, "Hive", "Hive", "Hive", "Hive");

        var applicationFeatureDb2 = _applicationFeatureOperations.GetOrCreateApplicationFeature("DB2", "Management of application access and security elements", applicationFeatureCategoryIdForBdd);
        // The internal name is the uppercase DB2 while all four labels read Db2. Labels are stored
        // as given and do not have to match the internal name.
        CreateTranslation(applicationFeatureDb2, "Db2", "Db2", "Db2", "Db2");

        // The variable name does not match the connector. The internal name passed here is what
        // gets stored and used as the translation key.
        var applicationFeatureGoogleChanel = _applicationFeatureOperations.GetOrCreateApplicationFeature("MongoDB", "Management of application access and security elements", applicationFeatureCategoryIdForBdd);
        CreateTranslation(applicationFeatureGoogleChanel, "MongoDB", "MongoDB", "Droit d'accès à la connectivité MongoDB", "Right access to MongoDB connectivity");

        var applicationFeaturePostgreSql = _applicationFeatureOperations.GetOrCreateApplicationFeature("PostgreSQL", "Management of application access and security elements", applicationFeatureCategoryIdForBdd);
        CreateTranslation(applicationFeaturePostgreSql, "PostgreSQL", "PostgreSQL", "PostgreSQL", "PostgreSQL");

        var applicationFeatureSnowflake = _applicationFeatureOperations.GetOrCreateApplicationFeature("Snowflake", "Management of application access and security elements", applicationFeatureCategoryIdForBdd);
        CreateTranslation(applicationFeatureSnowflake, "Snowflake", "Snowflake", "Snowflake", "Snowflake");

        // BigQuery, Starburst, SapHana, MariaDB and MySql each pass a description naming their own
        // connectivity instead of the shared text used by the other database connectors.
        var applicationFeatureBigquery = _applicationFeatureOperations.GetOrCreateApplicationFeature("BigQuery", "Right access to BigQuery connectivity", applicationFeatureCategoryIdForBdd);
        CreateTranslation(applicationFeatureBigquery, "BigQuery", "BigQuery", "Droit d'accès à la connectivité BigQuery", "Right access to BigQuery connectivity");

        var applicationFeatureStarburst = _applicationFeatureOperations.GetOrCreateApplicationFeature("Starburst", "Right access to Starburst connectivity", applicationFeatureCategoryIdForBdd);
        CreateTranslation(applicationFeatureStarburst, "Starburst", "Starburst", "Droit d'accès à la connectivité Starburst", "Right access to Starbursta connectivity");

        var applicationFeatureSapHana = _applicationFeatureOperations.GetOrCreateApplicationFeature("SapHana", "Right access to SAP Hana connectivity", applicationFeatureCategoryIdForBdd);
        CreateTranslation(applicationFeatureSapHana, "SAP Hana", "SAP Hana", "Droit d'accès à la connectivité SAP Hana", "Right access to SAP Hana connectivity");

        // As above, only the internal name string matters; the variable name has no effect on the
        // stored data.
        var applicationFeatureGoogleMariaDb = _applicationFeatureOperations.GetOrCreateApplicationFeature("MariaDB", "Right access to MariaDB connectivity", applicationFeatureCategoryIdForBdd);
        CreateTranslation(applicationFeatureGoogleMariaDb, "MariaDB", "MariaDB", "Droit d'accès à la connectivité MariaDB", "Right access to MariaDB connectivity");

        var applicationFeatureGoogleMySql = _applicationFeatureOperations.GetOrCreateApplicationFeature("MySql", "Right access to MySql connectivity", applicationFeatureCategoryIdForBdd);
        CreateTranslation(applicationFeatureGoogleMySql, "MySql", "MySql", "Droit d'accès à la connectivité MySql", "Right access to MySql connectivity");

        // The translated labels are spelled differently from the internal name. Only the internal
        // name is used for lookup.
        var applicationFeatureAzureDataLake = _applicationFeatureOperations.GetOrCreateApplicationFeature("DataLakeGen2", "Management of application access and security elements", applicationFeatureCategoryIdForBdd);
        CreateTranslation(applicationFeatureAzureDataLake, "DataLAkeGen2", "DataLAkeGen2", "DataLAkeGen2", "DataLAkeGen2");

        var applicationFeatureDatawarehouseDedidated = _applicationFeatureOperations.GetOrCreateApplicationFeature("DedicatedSqlPool", "Management of application access and security elements", applicationFeatureCategoryIdForBdd);
        // DedicatedSqlPool, SqlServer, SybaseIQ, Teradata and Vectorwise each repeat their
        // internal name in all four label slots.
        CreateTranslation(applicationFeatureDatawarehouseDedidated, "DedicatedSqlPool", "DedicatedSqlPool", "DedicatedSqlPool", "DedicatedSqlPool");

        var applicationFeatureSqlServeur = _applicationFeatureOperations.GetOrCreateApplicationFeature("SqlServer", "Management of application access and security elements", applicationFeatureCategoryIdForBdd);
        CreateTranslation(applicationFeatureSqlServeur, "SqlServer", "SqlServer", "SqlServer", "SqlServer");

        var applicationFeatureSybaseIq = _applicationFeatureOperations.GetOrCreateApplicationFeature("SybaseIQ", "Management of application access and security elements", applicationFeatureCategoryIdForBdd);
        CreateTranslation(applicationFeatureSybaseIq, "SybaseIQ", "SybaseIQ", "SybaseIQ", "SybaseIQ");


        var applicationFeatureTeradata = _applicationFeatureOperations.GetOrCreateApplicationFeature("Teradata", "Management of application access and security elements", applicationFeatureCategoryIdForBdd);
        CreateTranslation(applicationFeatureTeradata, "Teradata", "Teradata", "Teradata", "Teradata");

        var applicationFeatureVectorwise = _applicationFeatureOperations.GetOrCreateApplicationFeature("Vectorwise", "Management of application access and security elements", applicationFeatureCategoryIdForBdd);
        CreateTranslation(applicationFeatureVectorwise, "Vectorwise", "Vectorwise", "Vectorwise", "Vectorwise");

        //***********************************************/
        //** ETL course lignage    ********************/
        //***********************************************/
        var applicationFeatureDatastage = _applicationFeatureOperations.GetOrCreateApplicationFeature("Datastage", "Management of application access and security elements", applicationFeatureCategoryIdForETL);
        // ETL connectors go to the third parameter, applicationFeatureCategoryIdForETL, which
        // InnerExecute fills from Import_ETL. Like the database connectors, none of them passes an
        // order value.
        CreateTranslation(applicationFeatureDatastage, "Datastage", "Datastage", "Datastage", "Datastage");

        var applicationFeatureGenio = _applicationFeatureOperations.GetOrCreateApplicationFeature("Genio", "Management of application access and security elements", applicationFeatureCategoryIdForETL);
        CreateTranslation(applicationFeatureGenio, "Genio", "Genio", "Genio", "Genio");

        var applicationFeatureInformatica = _applicationFeatureOperations.GetOrCreateApplicationFeature("Informatica", "Management of application access and security elements", applicationFeatureCategoryIdForETL);
        CreateTranslation(applicationFeatureInformatica, "Informatica", "Informatica", "Informatica", "Informatica");

        var applicationFeatureOdi = _applicationFeatureOperations.GetOrCreateApplicationFeature("ODI", "Management of application access and security elements", applicationFeatureCategoryIdForETL);
        CreateTranslation(applicationFeatureOdi, "ODI", "ODI", "ODI", "ODI");

        var applicationFeaturePlSql = _applicationFeatureOperations.GetOrCreateApplicationFeature("PLSQL", "Management of application access and security elements", applicationFeatureCategoryIdForETL);
        CreateTranslation(applicationFeaturePlSql, "PLSQL", "PLSQL", "PLSQL", "PLSQL");

        var applicationFeatureSapDataStage = _applicationFeatureOperations.GetOrCreateApplicationFeature("SAPDS", "Management of application access and security elements", applicationFeatureCategoryIdForETL);
        CreateTranslation(applicationFeatureSapDataStage, "SAPDS", "SAPDS", "SAPDS", "SAPDS");

        var applicationFeatureSsis = _applicationFeatureOperations.GetOrCreateApplicationFeature("SSIS", "Management of application access and security elements", applicationFeatureCategoryIdForETL);
        CreateTranslation(applicationFeatureSsis, "SSIS", "SSIS", "SSIS", "SSIS");

        // DBT, FlowTable and Databricks pass descriptions that end with their own name, and their
        // translated descriptions add Connectivité or Connectivity in front.
        var applicationFeatureDbt = _applicationFeatureOperations.GetOrCreateApplicationFeature("DBT", "Management of application access and security elements of DBT", applicationFeatureCategoryIdForETL);
        CreateTranslation(applicationFeatureDbt, "DBT", "DBT", "Connectivité DBT", "Connectivity DBT");

        var applicationFeatureFlowTable = _applicationFeatureOperations.GetOrCreateApplicationFeature("FlowTable", "Management of application access and security elements of Flow Table", applicationFeatureCategoryIdForETL);
        // The French label spells out what FlowTable names. Lookups still use the internal name
        // FlowTable.
        CreateTranslation(applicationFeatureFlowTable, "Flux depuis une table", "Flow Table", "Connectivité Flux depuis une table", "Connectivity Flow Table");

        var applicationFeatureDataBricks = _applicationFeatureOperations.GetOrCreateApplicationFeature("Databricks", "Management of application access and security elements of Databricks", applicationFeatureCategoryIdForETL);
        CreateTranslation(applicationFeatureDataBricks, "Databricks", "Databricks", "Connectivité Databricks", "Connectivity Databricks");

        var applicationFeatureStambia = _applicationFeatureOperations.GetOrCreateApplicationFeature("Stambia", "Management of application access and security elements", applicationFeatureCategoryIdForETL);
        CreateTranslation(applicationFeatureStambia, "Stambia", "Stambia", "Stambia", "Stambia");

        var applicationFeatureTalend = _applicationFeatureOperations.GetOrCreateApplicationFeature("Talend", "Management of application access and security elements", applicationFeatureCategoryIdForETL);
        CreateTranslation(applicationFeatureTalend, "Talend", "Talend", "Talend", "Talend");

        var applicationFeatureTSQL = _applicationFeatureOperations.GetOrCreateApplicationFeature("TransacSql", "Management of application access and security elements", applicationFeatureCategoryIdForETL);
        CreateTranslation(applicationFeatureTSQL, "TransacSql", "TransacSql", "TransacSql", "TransacSql");


        //***********************************************/
        //** Data visualization  ***********************/
        //***********************************************/
        var applicationFeatureStrategy = _applicationFeatureOperations.GetOrCreateApplicationFeature("Strategy", "Management of application access and security elements", applicationFeatureCategoryIdForDataVizualiation);
        // Data-visualization connectors go to the fourth parameter,
        // applicationFeatureCategoryIdForDataVizualiation, which InnerExecute fills from
        // Import_Datavizualisation.
        CreateTranslation(applicationFeatureStrategy, "Strategy", "Strategy", "Droit pour la connectivité strategy", "Right for Strategy connectivity");

        // QlikSense and Qlikview are separate features with separate internal names and labels.
        var applicationFeatureQlikSense = _applicationFeatureOperations.GetOrCreateApplicationFeature("QlikSense", "Right access to QlikSense connectivity", applicationFeatureCategoryIdForDataVizualiation);
        CreateTranslation(applicationFeatureQlikSense, "QlikSense", "QlikSense", "Droit d'accès à la connectivité QlikSense", "Right access to QlikSense connectivity");

        var applicationFeatureQlikview = _applicationFeatureOperations.GetOrCreateApplicationFeature("Qlikview", "Management of application access and security elements", applicationFeatureCategoryIdForDataVizualiation);
        CreateTranslation(applicationFeatureQlikview, "Qlikview", "Qlikview", "Qlikview", "Qlikview");

        var applicationFeatureSapBiDocument = _applicationFeatureOperations.GetOrCreateApplicationFeature("SAPBIDocument", "Management of application access and security elements", applicationFeatureCategoryIdForDataVizualiation);
        // The three SAPBI features differ only in their suffix: Document, Idt and Univers. Each
        // repeats its internal name in every label slot.
        CreateTranslation(applicationFeatureSapBiDocument, "SAPBIDocument", "SAPBIDocument", "SAPBIDocument", "SAPBIDocument");

        var applicationFeatureSapBiIdt = _applicationFeatureOperations.GetOrCreateApplicationFeature("SAPBIIdt", "Management of application access and security elements", applicationFeatureCategoryIdForDataVizualiation);
        CreateTranslation(applicationFeatureSapBiIdt, "SAPBIIdt", "SAPBIIdt", "SAPBIIdt", "SAPBIIdt");

        var applicationFeatureSapBiUnivers = _applicationFeatureOperations.GetOrCreateApplicationFeature("SAPBIUnivers", "Management of application access and security elements", applicationFeatureCategoryIdForDataVizualiation);
        CreateTranslation(applicationFeatureSapBiUnivers, "SAPBIUnivers", "SAPBIUnivers", "SAPBIUnivers", "SAPBIUnivers");

        var applicationFeatureSsrs = _applicationFeatureOperations.GetOrCreateApplicationFeature("SSRS", "Management of application access and security elements", applicationFeatureCategoryIdForDataVizualiation);
        CreateTranslation(applicationFeatureSsrs, "SSRS", "SSRS", "SSRS", "SSRS");

        var applicationFeatureTableau = _applicationFeatureOperations.GetOrCreateApplicationFeature("Tableau", "Management of application access and security elements", applicationFeatureCategoryIdForDataVizualiation);
        CreateTranslation(applicationFeatureTableau, "Tableau", "Tableau", "Tableau", "Tableau");

        // The internal name and the displayed label differ in case. Lookups use the internal name
        // exactly as written.
        var applicationPowerBi = _applicationFeatureOperations.GetOrCreateApplicationFeature("PowerBi", "Management of application access and security elements", applicationFeatureCategoryIdForDataVizualiation);
        CreateTranslation(applicationPowerBi, "PowerBI", "PowerBI", "PowerBI", "PowerBI");

        var applicationFeatureCognos = _applicationFeatureOperations.GetOrCreateApplicationFeature("Cognos", "Management of application access and security elements", applicationFeatureCategoryIdForDataVizualiation);
        CreateTranslation(applicationFeatureCognos, "Cognos", "Cognos", "Droit d'accès à la connectivité  Cognos", "Right access to Cognos connectivity");
    }

    /// <summary>
    /// Hands each id to its own builder. The argument order must match the parameter order of this
    /// method.
    /// </summary>
    private void CreateGlobalApplicationFeatureCategory(long applicationFeatureCategoryFeaturesAccess, long applicationFeatureCategoryTagFeatures, long applicationFeatureCategoryTaskFeatures, long applicationFeatureCategoryCommentFeatures, long applicationFeatureCategoryImpactAnalysisFeatures)
    {
        // Each id goes to exactly one builder, and each builder receives only that id, so no
        // builder can file its features under another of the five categories.
        CreateGlobalApplicationFeatureFunctionalityAccess(applicationFeatureCategoryFeaturesAccess);
        // The three tag rights are all filed under applicationFeatureCategoryTagFeatures, the id
        // InnerExecute takes from Features_Access_Tags.
        CreateTagApplicationFeatureFunctionalityAccess(applicationFeatureCategoryTagFeatures);
        CreateTaskApplicationFeatureFunctionalityAccess(applicationFeatureCategoryTaskFeatures);
        CreateApplicationFeatureCommentsFunctionalityAccess(applicationFeatureCategoryCommentFeatures);
        // Impact-analysis features come last. Their order values start again at 10 because they
        // sit in their own category.
        CreateImpactAnalysisApplicationFeatureFunctionalityAccess(applicationFeatureCategoryImpactAnalysisFeatures);
    }


    /// <summary>
    /// Fills the global feature-access category. The explicit order values (10 to 90) set the
    /// display order, not the order of the calls here; for example, the portal feature is called
    /// third and also carries 30, while marketplace is called second with 20.
    /// </summary>
    private void CreateGlobalApplicationFeatureFunctionalityAccess(long applicationFeatureCategoryId)
    {
        CreateApplicationFeatureSimpleAccessFunctionalityAccess(applicationFeatureCategoryId);
        CreateApplicationFeatureMarketplaceFunctionalityAccess(applicationFeatureCategoryId);
        CreateApplicationFeaturePortalAccess(applicationFeatureCategoryId);
        CreateApplicationFeatureDashboardFunctionalityAccess(applicationFeatureCategoryId);
        CreateApplicationFeatureAdvancedFunctionalityAccess(applicationFeatureCategoryId);
        CreateApplicationFeatureApiFunctionalityAccess(applicationFeatureCategoryId);
        CreateApplicationFeatureDataQualityFunctionalityAccess(applicationFeatureCategoryId);
        CreateApplicationFeatureHistoryFunctionalityAccess(applicationFeatureCategoryId);
        // Order 90 is the highest value in the global category, and this call is also the last one
        // made.
        CreateApplicationFeatureRestoreMetadataFunctionalityAccess(applicationFeatureCategoryId);

    }

    /// <summary>
    /// Order 30 within the global feature-access category.
    /// </summary>
    private void CreateApplicationFeaturePortalAccess(long applicationFeatureCategoryId)
    {
        // The description is the short Allow portal, while the labels speak of access to the
        // portal; each string is stored as passed.
        var applicationFeaturePortalAccess =
            _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_Portal", "Allow portal"
            , applicationFeatureCategoryId, 30);

        CreateTranslation(applicationFeaturePortalAccess, "Accès au portail", "Allow access portal", "Accès au portail", "Allow access portal");
    }

    /// <summary>
    /// Order 50. The French label has a trailing space that the description does not.
    /// </summary>
    private void CreateApplicationFeatureAdvancedFunctionalityAccess(long applicationFeatureCategoryId)
    {
        var applicationFeatureAdvancedAccess = _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_AdvancedModule", "advanced Functionality access", applicationFeatureCategoryId, 50);
        CreateTranslation(applicationFeatureAdvancedAccess, "Accès au module avancé ", "advanced module access", "Accès au module avancé", "advanced module access");
    }
    /// <summary>
    /// Order 60 within the global feature-access category.
    /// </summary>
    private void CreateApplicationFeatureApiFunctionalityAccess(long applicationFeatureCategoryId)
    {
        var applicationFeatureApiAccess = _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_Api", "API functionality access", applicationFeatureCategoryId, 60);
        CreateTranslation(applicationFeatureApiAccess, "Accès à l'API ", "API module access", "Accès à l'API", "API module access");
    }
    /// <summary>
    /// Order 70. This grants reading data quality only; data-quality management is a separate
    /// feature under the management category.
    /// </summary>
    private void CreateApplicationFeatureDataQualityFunctionalityAccess(long applicationFeatureCategoryId)
    {
        // The call is split over four lines but keeps the usual argument sequence: internal name,
        // description, category id, order value.
        var applicationFeatureDataQualityAccess = _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_ReadDataQuality"
            , "Read access user data quality"
            , applicationFeatureCategoryId
            , 70);

        CreateTranslation(applicationFeatureDataQualityAccess, "Visualisation de la qualité de données", "Data quality visualization", "Visualisation de la qualité de données", "Data quality visualization");
    }

    /// <summary>
    /// Order 80 within the global feature-access category.
    /// </summary>
    private void CreateApplicationFeatureHistoryFunctionalityAccess(long applicationFeatureCategoryId)
    {
        // Only the internal name uses the ShowHistory wording; the description and all four labels
        // say View history.
        var applicationFeatureReadHistoryAccess = _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_ShowHistory", "View history", applicationFeatureCategoryId, 80);
        CreateTranslation(applicationFeatureReadHistoryAccess, "Voir l'historique", "View history", "Voir l'historique", "View history");
    }

    /// <summary>
    /// Order 90. The description names the recycle bin; viewing the bin itself is a separate
    /// feature under the management category.
    /// </summary>
    private void CreateApplicationFeatureRestoreMetadataFunctionalityAccess(long applicationFeatureCategoryId)
    {
        var applicationFeatureReadRestoreMetadataAccess =
            _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_RestoreMetadata"
                , "Application feature to restore a metadata from the recycle bin"
                , applicationFeatureCategoryId
                , 90);
        CreateTranslation(applicationFeatureReadRestoreMetadataAccess, "Restaurer une métadonnée", "Restore a metadata", "Fonctionnalité permettant de restaurer une métadonnée", "Functionality for restoring metadata");
    }

    /// <summary>
    /// Order 20 within the global feature-access category.
    /// </summary>
    private void CreateApplicationFeatureMarketplaceFunctionalityAccess(long applicationFeatureCategoryId)
    {
        // Called second and given order 20, so for this feature the call position and the order
        // value agree.
        var applicationFeatureMarketplaceAccess =
            _applicationFeatureOperations.GetOrCreateApplicationFeature(
                "FunctionalityAccess_DataMarketplace"
                , "Application feature to access to the marketplace"
                , applicationFeatureCategoryId
                , 20);

        CreateTranslation(applicationFeatureMarketplaceAccess, "Data Marketplace", "Data Marketplace", "Fonctionnalité permettant d'accéder à la data marketplace", "Functionality to access to the data marketplace");
    }
    /// <summary>
    /// Order 10, so it appears first in the category.
    /// </summary>
    private void CreateApplicationFeatureSimpleAccessFunctionalityAccess(long applicationFeatureCategoryId)
    {
        var applicationFeatureSimpleAccess =
            _applicationFeatureOperations.GetOrCreateApplicationFeature(
                "FunctionalityAccess_SimpleAccess"
                , "Application feature to access to the simple search"
                , applicationFeatureCategoryId
                , 10);

        // The labels are short, while both descriptions mention the simple search page with
        // suggestions.
        CreateTranslation(applicationFeatureSimpleAccess, "Accès simple", "Simple access", "Accès à la page de recherche simple avec suggestions de recherche", "Access to the simple search page with search suggestions");
    }


    /// <summary>
    /// Order 40. The description string is an identifier-like token rather than a sentence, and it
    /// is stored as given.
    /// </summary>
    private void CreateApplicationFeatureDashboardFunctionalityAccess(long applicationFeatureCategoryId)
    {
        // The variable speaks of creating a user dashboard, but the stored internal name is
        // FunctionalityAccess_DashboardAccess and the labels describe access to the portal home
        // page.
        var applicationFeatureCreateUserDashboardAccess = _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_DashboardAccess", "MenuQuickAccessDashboard", applicationFeatureCategoryId, 40);
        CreateTranslation(applicationFeatureCreateUserDashboardAccess, "Accès à l'accueil du portail", "Access to the portal home page", "Accès à l'accueil du portail", "Access to the portal home page");
    }



    /// <summary>
    /// Tag rights are split into view, assign and create, ordered 10, 20 and 30, so each can be
    /// granted separately.
    /// </summary>
    private void CreateTagApplicationFeatureFunctionalityAccess(long applicationFeatureCategoryId)
    {
        CreateApplicationFeatureTagInPortalFunctionalityAccess(applicationFeatureCategoryId);

        CreateApplicationFeatureTagAssignmentFunctionalityAccess(applicationFeatureCategoryId);

        CreateApplicationFeatureTagEditionFunctionalityAccess(applicationFeatureCategoryId);
    }


    /// <summary>
    /// Order 10 in the tag category: the right to see tags in the portal menu, granted apart from
    /// assigning or creating them.
    /// </summary>
    private void CreateApplicationFeatureTagInPortalFunctionalityAccess(long applicationFeatureCategoryId)
    {
        var applicationFeatureInPortal = _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_TagInPortal", "Right to view tags in the portal menu", applicationFeatureCategoryId, 10);
        CreateTranslation(applicationFeatureInPortal, "Visualisation des tags dans le menu du portail", "Viewing tags in the portal menu", "Visualisation des tags dans le menu du portail", "Viewing tags in the portal menu");
    }

    /// <summary>
    /// Order 20. The description says using tags, while the labels say assigning a tag to an
    /// entity.
    /// </summary>
    private void CreateApplicationFeatureTagAssignmentFunctionalityAccess(long applicationFeatureCategoryId)
    {
        var applicationFeatureAssignment = _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_TagAssignment", "Right to use tags", applicationFeatureCategoryId, 20);
        CreateTranslation(applicationFeatureAssignment, "Affectation des tags", "Assignment of tags", "Assigner un tags à une entité", "Assigning a tag to an entity");
    }

    /// <summary>
    /// Order 30. The method speaks of edition, but the stored internal name is
    /// FunctionalityAccess_TagCreation, and callers must use that name.
    /// </summary>
    private void CreateApplicationFeatureTagEditionFunctionalityAccess(long applicationFeatureCategoryId)
    {
        var applicationFeatureEdition = _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_TagCreation", "Creation right on tags", applicationFeatureCategoryId, 30);
        CreateTranslation(applicationFeatureEdition, "Création des tags", "Creation of tags", "Droit de création des tags", "Right to create tags");
    }

    /// <summary>
    /// Task rights are split into read, create/assign and delete, ordered 10, 20 and 30.
    /// </summary>
    private void CreateTaskApplicationFeatureFunctionalityAccess(long applicationFeatureCategoryId)
    {
        CreateApplicationFeatureReadTasksFunctionalityAccess(applicationFeatureCategoryId);
        CreateApplicationFeatureCreateTasksFunctionalityAccess(applicationFeatureCategoryId);
        CreateApplicationFeatureDeleteTasksFunctionalityAccess(applicationFeatureCategoryId);

    }

    /// <summary>
    /// Order 10 in the task category: reading the task list of a metadata item, granted apart from
    /// creating or deleting tasks.
    /// </summary>
    private void CreateApplicationFeatureReadTasksFunctionalityAccess(long applicationFeatureCategoryId)
    {
        var applicationFeatureReadTasks = _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_ReadMetadataTasks", "Reading and consulting the metadata tasks", applicationFeatureCategoryId, 10);
        CreateTranslation(applicationFeatureReadTasks, "Visualisation des tâches", "Visualization of tasks", "Visualiser la liste des tâches pour une métadonnée", "Reading the list of tasks of metadata");
    }

    /// <summary>
    /// Order 20. One internal name, FunctionalityAccess_CreateAndAssignTasks, covers both creating
    /// a task and assigning it to a role or user, so the two cannot be granted separately.
    /// </summary>
    private void CreateApplicationFeatureCreateTasksFunctionalityAccess(long applicationFeatureCategoryId)
    {
        var applicationFeatureEditAndAssignTasks = _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_CreateAndAssignTasks", "Creation and Assignment of Tasks", applicationFeatureCategoryId, 20);
        CreateTranslation(applicationFeatureEditAndAssignTasks, "Création et affectation des tâches", "Creation and assignment of tasks", "Créer une tâche et l'affecter à un rôle ou un utilisateur", "Create a task and assign it to a role or user");
    }

    /// <summary>
    /// The internal name does not follow the FunctionalityAccess_ prefix used by its siblings, yet
    /// the translation labels it as task deletion. Callers look it up by this exact name.
    /// </summary>
    private void CreateApplicationFeatureDeleteTasksFunctionalityAccess(long applicationFeatureCategoryId)
    {
        // This shares its description with Management_Tasks under the management category, but the
        // internal names differ, so they are separate records.
        var applicationFeatureManagementTasks = _applicationFeatureOperations.GetOrCreateApplicationFeature("Management_Administration_Tasks", "Organization Tasks Management", applicationFeatureCategoryId, 30);
        CreateTranslation(applicationFeatureManagementTasks, "Suppression des tâches", "Deleting tasks", "Fonctionnalité de suppression des tâches", "Task deletion functionality");
    }

    /// <summary>
    /// Two separate comment rights: read (10) and post (20).
    /// </summary>
    private void CreateApplicationFeatureCommentsFunctionalityAccess(long applicationFeatureCategoryId)
    {
        // Both records are created before either is translated, the same pattern the security
        // builder follows.
        var applicationFeatureReadUserCommentsAccess = _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_ReadUserComments", "Read access user comments", applicationFeatureCategoryId, 10);
        var applicationFeaturePostUserCommentsAccess = _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_PostUserComments", "Post access user comments", applicationFeatureCategoryId, 20);

        CreateTranslation(applicationFeatureReadUserCommentsAccess, "Lecture des commentaires", "Read comments", "Lecture des commentaires", "Read comments");
        CreateTranslation(applicationFeaturePostUserCommentsAccess, "Poster des commentaires", "Post comments", "Poster des commentaires", "Post comments");
    }

    /// <summary>
    /// Impact-analysis rights: publish (10) and delete (20).
    /// </summary>
    private void CreateImpactAnalysisApplicationFeatureFunctionalityAccess(long applicationFeatureCategoryId)
    {
        CreateApplicationFeatureImpactAnalysisPublishFunctionalityAccess(applicationFeatureCategoryId);
        CreateApplicationFeatureImpactAnalysisDeletionFunctionalityAccess(applicationFeatureCategoryId);
    }

    /// <summary>
    /// Order 10. The description is the bare token ImpactAnalysisPublish rather than a sentence; it
    /// is stored as passed.
    /// </summary>
    private void CreateApplicationFeatureImpactAnalysisPublishFunctionalityAccess(long applicationFeatureCategoryId)
    {
        var applicationFeatureImpactAnalysisPublish =
            _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_ImpactAnalysisPublish",
                "ImpactAnalysisPublish",
                applicationFeatureCategoryId,
                10);

        CreateTranslation(applicationFeatureImpactAnalysisPublish, "Publier la sauvegarde d'une analyse d'impact", "Publish the backup of an impact analysis", "Publier la sauvegarde d'une analyse d'impact", "Publish the backup of an impact analysis");
    }

    /// <summary>
    /// Order 20. It mirrors the publish builder with the token ImpactAnalysisDelete as description,
    /// and its labels limit it to the backup of a published analysis.
    /// </summary>
    private void CreateApplicationFeatureImpactAnalysisDeletionFunctionalityAccess(long applicationFeatureCategoryId)
    {
        var applicationFeatureImpactAnalysisDeletion =
            _applicationFeatureOperations.GetOrCreateApplicationFeature("FunctionalityAccess_ImpactAnalysisDelete",
                "ImpactAnalysisDelete",
                applicationFeatureCategoryId,
                20);

        CreateTranslation(applicationFeatureImpactAnalysisDeletion, "Supprimer la sauvegarde d'une analyse d'impact publiée", "Delete the backup of a published impact analysis", "Supprimer la sauvegarde d'une analyse d'impact publiée", "Delete the backup of a published impact analysis");

    }

    /// <summary>
    /// Management features use orders 10 to 60, the impact analysis management at 40.
    /// </summary>
    private void CreateApplicationFeatureOrganization(long applicationFeatureCategoryId)
    {
        // Six management features are created in order-value sequence and then translated in the
        // same sequence, so each translation line pairs with the creation at the same position.
        var applicationFeatureManagementUserCommentsManagement = _applicationFeatureOperations.GetOrCreateApplicationFeature("Management_UserCommentsManagement", "Organization UserCommentsManagement", applicationFeatureCategoryId, 10);
        var applicationFeatureManagementWorkflow = _applicationFeatureOperations.GetOrCreateApplicationFeature("Management_WorkflowManagement", "Organization WorkflowManagement", applicationFeatureCategoryId, 20);
        var applicationFeatureDataQualityManagement = _applicationFeatureOperations.GetOrCreateApplicationFeature("Management_DataQualityManagement", "Data quality management", applicationFeatureCategoryId, 30);
        // Management_ImpactAnalysisManagement is separate from the publish and delete rights filed
        // in the impact-analysis category under FunctionalityAccess_ internal names.
        var applicationFeatureImpactAnalysisManagement = _applicationFeatureOperations.GetOrCreateApplicationFeature("Management_ImpactAnalysisManagement", "Impact analysis management", applicationFeatureCategoryId, 40);
        // The variable name does not reflect the feature. The record is identified by its internal
        // name, Management_Tasks.
        var applicationFeatureManagementDashboard = _applicationFeatureOperations.GetOrCreateApplicationFeature("Management_Tasks", "Organization Tasks Management", applicationFeatureCategoryId, 50);
        var applicationFeatureManagementRecycleBin = _applicationFeatureOperations.GetOrCreateApplicationFeature("Management_RecycleBin", "Organization recycle bin management", applicationFeatureCategoryId, 60);


        CreateTranslation(applicationFeatureManagementUserCommentsManagement, "Administration des commentaires", "Administration comments", "Administration des commentaires", "Administration comments");
        CreateTranslation(applicationFeatureManagementWorkflow, "Workflow", "Workflow", "Administration des workflows", "Workflow management");
        CreateTranslation(applicationFeatureDataQualityManagement, "Qualité de données", "Data quality", "Administration de la qualité de données", "Data quality management");
        CreateTranslation(applicationFeatureImpactAnalysisManagement, "Analyses d'impact", "Impact analyses", "Administration des analyses d'impact", "Impact analysis management");
        CreateTranslation(applicationFeatureManagementDashboard, "Tâches", "Tasks", "Tâches", "Tasks");
        // Only the descriptions narrow this right to viewing; the labels simply say recycle bin.
        CreateTranslation(applicationFeatureManagementRecycleBin, "Corbeille", "Recycle bin", "Droit de visualisation de la corbeille", "Right to view the trash");

    }
    /// <summary>
    /// Public, unlike most builders here, but it is only called from InnerExecute in this class.
    /// </summary>
    public void CreateApplicationFeatureDocumentation(long applicationFeatureCategoryId)
    {
        // The variable name is unrelated to the feature. The internal name
        // Documentation_Visualization is what is stored.
        var applicationFeatureManagementAccessLogs = _applicationFeatureOperations.GetOrCreateApplicationFeature("Documentation_Visualization", "Visualization of Power BI documents", applicationFeatureCategoryId, 10);
        // The labels say Visualization only; the descriptions narrow it to Power BI documents.
        CreateTranslation(applicationFeatureManagementAccessLogs, "Visualisation", "Visualization", "Visualisation des documents Power BI", "Visualization of Power BI documents");
    }
    /// <summary>
    /// Public, unlike most builders here, and called from InnerExecute. The feature reuses the
    /// category's wording but has its own internal name, Development.
    /// </summary>
    public void CreateApplicationFeatureDevelopment(long applicationFeatureCategoryId)
    {
        var applicationFeatureManagementAccessLogs = _applicationFeatureOperations.GetOrCreateApplicationFeature("Development", "Development pages for html samples", applicationFeatureCategoryId, 10);
        CreateTranslation(applicationFeatureManagementAccessLogs, "Développement", "Development", "Développement", "Development");
    }

    /// <summary>
    /// Translations are keyed by the feature's InternalName. Renaming an internal name therefore
    /// also changes the key its labels are stored under.
    /// </summary>
    private void CreateTranslation(ApplicationFeaturesRecord applicationFeaturesRecord, string french, string english, string frenchDescription = null, string englishDescription = null)
    {
        // Argument order is French label, English label, French description, English description.
        // Both descriptions default to null when left out.
        _translationSeedingOperations.CreateTranslationForEntity(applicationFeaturesRecord, applicationFeaturesRecord.InternalName, french, english, frenchDescription, englishDescription);
    }

    /// <summary>
    /// Same translation call as CreateTranslation, but for a category record instead of a feature
    /// record. The argument order is the same.
    /// </summary>
    private void CreateTranslationCategories(ApplicationFeatureCategoriesRecord applicationFeatureCategoriesRecord, string french, string english, string frenchDescription = null, string englishDescription = null)
    {
        // The category record is passed both as the entity and, through its InternalName, as the
        // key. A category and a feature with the same internal name, such as
        // Administration_Advanced, therefore hand the same key to CreateTranslationForEntity with
        // different entity records.
        _translationSeedingOperations.CreateTranslationForEntity(applicationFeatureCategoriesRecord, applicationFeatureCategoriesRecord.InternalName, french, english, frenchDescription, englishDescription);
    }

    /// <summary>
    /// Rank of this seeding class among the others. How the value is compared lives in the base
    /// class, so check there before changing it.
    /// </summary>
    public override int Priority => 51000;
    /// <summary>
    /// Places this seeder in the Entities group of SeedingClassCategories.
    /// </summary>
    public override SeedingClassCategories Category => SeedingClassCategories.Entities;

    /// <summary>
    /// Declared for this class, but none of the seeding steps above write to it.
    /// </summary>
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
}
