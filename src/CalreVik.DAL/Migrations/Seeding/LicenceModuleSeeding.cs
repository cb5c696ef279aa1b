/*
 * Seeds licence modules and their French and English texts into the database through two injected
 * operation objects. InnerExecute runs one fixed sequence in three groups: application modules
 * keyed by literal strings, connectivity modules keyed by
 * LicenceModuleKeys.ConnectivityLicenceInternalName, and external authentication modules keyed by
 * LicenceModuleKeys.AuthenticationLicenceInternalName. Each LicenceModulesRecord returned by
 * GetOrCreateAction goes straight to CreateTranslation, which forwards it with its InternalName to
 * the translation operations. The context provider is handed to DataSeedingBase, and Priority and
 * Category report where this seeder sits among the other seeding classes.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Framework.DAL.Base;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding;

/// <summary>
/// A seeding class built on DataSeedingBase that supplies the InnerExecute body, a constant
/// Priority and a constant Category, with no state of its own beyond the two injected operation
/// objects.
/// </summary>
public class LicenceModuleSeeding : DataSeedingBase
{
    /// <summary>
    /// Source of every LicenceModulesRecord used in InnerExecute. Each GetOrCreateAction call takes
    /// a key first and a label second, and its result feeds the next CreateTranslation call.
    /// </summary>
    private readonly ILicenceModuleSeedingOperations _licenceModuleSeedingOperations;
    /// <summary>
    /// Used only inside CreateTranslation, so every translation written by this class passes
    /// through this one object.
    /// </summary>
    private readonly ITranslationSeedingOperations _translationSeedingOperations;

    // ReSharper disable once SuggestBaseTypeForParameterInConstructor
    public LicenceModuleSeeding(
        CalreVikContextProvider contextProvider,
        ITranslationSeedingOperations translationSeedingOperations,
        ILicenceModuleSeedingOperations licenceModuleSeedingOperations)
        : base(contextProvider)
    {
        // Both dependencies are stored as given, with no null check. A null operations object
        // would only fail when InnerExecute first calls it, not when the seeder is built.
        _translationSeedingOperations = translationSeedingOperations;
        _licenceModuleSeedingOperations = licenceModuleSeedingOperations;
    }

    /// <summary>
    /// Each module is fetched or created by its internal name, then given its French and English
    /// texts. Every pair reuses one variable, so a translation must directly follow the
    /// GetOrCreateAction call it belongs to. Moving a line splits them and attaches texts to the
    /// wrong module.
    /// </summary>
    protected override void InnerExecute()
    {
        //App modules
        LicenceModulesRecord productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction("Application", "Application access");
        // Arguments after the record are French name, English name, French description, English
        // description, in that order. Swapping the two languages stores each text under the wrong
        // language.
        CreateTranslation(productRepoKeyObject, "Accès à l'application", "Application access", "Accès à l'application", "Application access");
        // Application modules pass a literal string as the key instead of a LicenceModuleKeys
        // helper. Changing a literal's spelling therefore changes the key passed in, and the
        // translation key changes with it through record.InternalName.
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction("DataQuality", "Data quality");
        CreateTranslation(productRepoKeyObject, "Qualité de données", "Data quality", "Qualité de données", "Data quality");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction("Documentation", "Documentation");
        // The word is the same in both languages, so all four text arguments are identical. The
        // call still has to run, because each module gets its own translation entry keyed by its
        // own InternalName.
        CreateTranslation(productRepoKeyObject, "Documentation", "Documentation", "Documentation", "Documentation");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction("GDPR", "GDPR");
        // Key and English text are GDPR, while both French slots use the French abbreviation RGPD.
        CreateTranslation(productRepoKeyObject, "RGPD", "GDPR", "RGPD", "GDPR");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction("AiSearch", "AI Search");
        // The key "AiSearch" and the label "AI Search" differ in case and spacing. Only the first
        // argument is the key; the label and the translation texts can be reworded without
        // changing it.
        CreateTranslation(productRepoKeyObject, "Recherche IA", "AI Search", "Recherche IA", "AI Search");
        //Analytical modules
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.Oracle), "Oracle connectivity");
        // From here on, the key is whatever ConnectivityLicenceInternalName returns for the
        // connector type. The stored key follows that helper and the enum member, not the label or
        // the translated text.
        CreateTranslation(productRepoKeyObject, "Connectivité Oracle", "Oracle connectivity", "Connectivité Oracle", "Oracle connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.SqlServer), "Sql server connectivity");
        // Enum member SqlServer, shown to users as "Sql server" in both the label and the
        // translations.
        CreateTranslation(productRepoKeyObject, "Connectivité Sql server", "Sql server connectivity", "Connectivité Sql server", "Sql server connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.BigQuery), "BigQuery connectivity");
        // The product name stays untranslated; only the word "Connectivité" marks the French text.
        CreateTranslation(productRepoKeyObject, "Connectivité BigQuery", "BigQuery connectivity", "Connectivité BigQuery", "BigQuery connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.Starburst), "Starburst connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité Starburst", "Starburst connectivity", "Connectivité Starburst", "Starburst connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.HANA), "SAP Hana connectivity");
        // The enum member is spelled HANA while every text says "SAP Hana". Rewording the texts
        // leaves the key unchanged, because the key comes from the enum member.
        CreateTranslation(productRepoKeyObject, "Connectivité SAP Hana", "SAP Hana connectivity", "Connectivité SAP Hana", "SAP Hana connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.MariaDb), "MariaDB connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité MariaDB", "MariaDB connectivity", "Connectivité MariaDB", "MariaDB connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.MySQL), "MySql connectivity");
        // Enum member MySQL, labelled "MySql". As above, the label casing has no effect on the
        // key.
        CreateTranslation(productRepoKeyObject, "Connectivité MySql", "MySql connectivity", "Connectivité MySql", "MySql connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.DedicatedSQLPool), "Dedicated SQL Pool connectivity");
        // The French texts keep the English product name "Dedicated SQL Pool" after
        // "Connectivité".
        CreateTranslation(productRepoKeyObject, "Connectivité Dedicated SQL Pool", "Dedicated SQL Pool connectivity", "Connectivité Dedicated SQL Pool", "Dedicated SQL Pool connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.Snowflake), "Snowflake connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité Snowflake", "Snowflake connectivity", "Connectivité Snowflake", "Snowflake connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.DB2), "DB2 connectivity");
        // DB2 follows the usual pattern: the name and the description carry the same text in each
        // language.
        CreateTranslation(productRepoKeyObject, "Connectivité DB2", "DB2 connectivity", "Connectivité DB2", "DB2 connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.Teradata), "Teradata connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité Teradata", "Teradata connectivity", "Connectivité Teradata", "Teradata connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.Vectorwise), "Vectorwise connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité Vectorwise", "Vectorwise connectivity", "Connectivité Vectorwise", "Vectorwise connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.MongoDb), "MongoDB connectivity");
        // Enum member MongoDb, labelled "MongoDB". Only the enum-derived key identifies the
        // record.
        CreateTranslation(productRepoKeyObject, "Connectivité MongoDB", "MongoDB connectivity", "Connectivité MongoDB", "MongoDB connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.PostgreSQL), "PostgreSQL connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité PostgreSQL", "PostgreSQL connectivity", "Connectivité PostgreSQL", "PostgreSQL connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.DataLakeGen2), "DataLake Gen2 connectivity");
        // The label passed to GetOrCreateAction writes "Gen2", while the four translation texts
        // write "gen2". The two are separate arguments and neither affects the key.
        CreateTranslation(productRepoKeyObject, "Connectivité DataLake gen2", "DataLake gen2 connectivity", "Connectivité DataLake gen2", "DataLake gen2 connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.Genio), "Genio connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité Genio", "Genio connectivity", "Connectivité Genio", "Genio connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.Talend), "Talend");
        // Unlike its neighbours, the Talend entry leaves out the word "connectivity" in the label
        // and in all four translation texts.
        CreateTranslation(productRepoKeyObject, "Talend", "Talend", "Talend", "Talend");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.Informatica), "Informatica connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité Informatica", "Informatica connectivity", "Connectivité Informatica", "Informatica connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.ODI), "ODI connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité ODI", "ODI connectivity", "Connectivité ODI", "ODI connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.SSIS), "SSIS connectivity");
        // SSIS, ODI and Datastage are grouped with the database connectors, and each is keyed by
        // its own ConnectorTypeEnum member through the same helper.
        CreateTranslation(productRepoKeyObject, "Connectivité SSIS", "SSIS connectivity", "Connectivité SSIS", "SSIS connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.DataStage), "Datastage connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité Datastage", "Datastage connectivity", "Connectivité Datastage", "Datastage connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.PLSQL), "PLSQL connectivity");
        // PLSQL and TransacSQL (next pair) are SQL language connectors, seeded the same way as the
        // others.
        CreateTranslation(productRepoKeyObject, "Connectivité PLSQL", "PLSQL connectivity", "Connectivité PLSQL", "PLSQL connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.TransacSQL), "TransacSQL connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité TransacSQL", "TransacSQL connectivity", "Connectivité TransacSQL", "TransacSQL connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.Stambia), "Stambia connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité Stambia", "Stambia connectivity", "Connectivité Stambia", "Stambia connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.DBT), "DBT connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité DBT", "DBT connectivity", "Connectivité DBT", "DBT connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.FlowTable), "FlowTable connectivity");
        // The French text here describes the connector ("flux depuis une table") rather than
        // repeating the enum name, while the English text keeps "FlowTable".
        CreateTranslation(productRepoKeyObject, "Connectivité flux depuis une table", "FlowTable connectivity", "Connectivité flux depuis une table", "FlowTable connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.DataBricks), "Databricks connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité Databricks", "Databricks connectivity", "Connectivité Databricks", "Databricks connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.SAPBusinessObjectDataServices), "SAP BODS connectivity");
        // The long enum member SAPBusinessObjectDataServices is shown under the short label "SAP
        // BODS" in both languages.
        CreateTranslation(productRepoKeyObject, "Connectivité SAP BODS", "SAP BODS connectivity", "Connectivité SAP BODS", "SAP BODS connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.Tableau), "Tableau connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité Tableau", "Tableau connectivity", "Connectivité Tableau", "Tableau connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.BiWebi), "SAP BI Document");
        // The BiWebi connector is shown as "SAP BI Document". All four texts are the same, so
        // nothing here is language-specific.
        CreateTranslation(productRepoKeyObject, "SAP BI Document", "SAP BI Document", "SAP BI Document", "SAP BI Document");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.BiUnv), "SAP BI Univers");
        // The BiUnv connector uses the word "Univers" in both the French and the English slots.
        CreateTranslation(productRepoKeyObject, "SAP BI Univers", "SAP BI Univers", "SAP BI Univers", "SAP BI Univers");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.BiIdt), "SAP BI Idt");
        // Here the short name stays "SAP BI Idt" while the descriptions spell the tool out, so the
        // name and description arguments differ on purpose.
        CreateTranslation(productRepoKeyObject, "SAP BI Idt", "SAP BI Idt", "Outil de conception d'information SAP BI", "SAP BI Information design tool ");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.PowerBi), "PowerBi connectivity");
        // PowerBi follows the standard pattern of name equal to description in each language.
        CreateTranslation(productRepoKeyObject, "Connectivité PowerBi", "PowerBi connectivity", "Connectivité PowerBi", "PowerBi connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.Strategy), "Clé de licence pour la connectivité Strategy");
        // The descriptions here are full licence-key sentences rather than a repeat of the name,
        // and the French name stays the short "Connectivité Strategy".
        CreateTranslation(productRepoKeyObject, "Connectivité Strategy", "Clé de licence pour la connectivité Strategy", "Connectivité Strategy", "Licence key for Strategy connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.QlikView), "QlikView connectivity");
        // QlikView and QlikSense (next pair) are separate enum members, so they produce two
        // separate keys and two modules.
        CreateTranslation(productRepoKeyObject, "Connectivité QlikView", "QlikView connectivity", "Connectivité QlikView", "QlikView connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.QlikSense), "QlikSense connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité QlikSense", "QlikSense connectivity", "Connectivité QlikSense", "QlikSense connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.SSRS), "SSRS connectivity");
        // SSRS and Cognos (next pair) close the reporting tools before the Csv entries.
        CreateTranslation(productRepoKeyObject, "Connectivité SSRS", "SSRS connectivity", "Connectivité SSRS", "SSRS connectivity");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.Cognos), "Cognos connectivity");
        CreateTranslation(productRepoKeyObject, "Connectivité Cognos", "Cognos connectivity", "Connectivité Cognos", "Cognos connectivity");
        // This entry passes the literal "Csv" rather than a ConnectorTypeEnum member. Its internal
        // name therefore comes from the string overload, and any lookup must pass the same literal
        // to reach this module.
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName("Csv"), "Csv");
        // Every text for the literal "Csv" key is the same word in both languages.
        CreateTranslation(productRepoKeyObject, "Csv", "Csv", "Csv", "Csv");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.CsvAutomatic), "Csv automatic");
        // Seeded separately from the literal "Csv" above, through its own ConnectorTypeEnum
        // member, so it gets its own key. Only the French texts translate "automatic".
        CreateTranslation(productRepoKeyObject, "Csv automatique", "Csv automatic", "Csv automatique", "Csv automatic");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.ConnectivityLicenceInternalName(Connectivity.Common.Enums.ConnectorTypeEnum.FromTable), "FromTable connectivity");
        // The label passed in writes "FromTable connectivity", while the English texts write "From
        // Table connectivity". The key comes from the enum member, so this difference only affects
        // display.
        CreateTranslation(productRepoKeyObject, "Connectivité depuis une table", "From Table connectivity", "Connectivité depuis une table", "From Table connectivity");
        //External authentication
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.AuthenticationLicenceInternalName(Connectivity.Common.Enums.ExternalAuthenticationTypeEnum.AzureAD), "License for Azure AD authentication authorization");
        // Authentication modules switch to AuthenticationLicenceInternalName with
        // ExternalAuthenticationTypeEnum. Their names are the short provider name, and only the
        // descriptions hold the full licence sentence, unlike the connectivity entries where name
        // and description match.
        CreateTranslation(productRepoKeyObject, "Azure AD", "Azure AD", "Licence pour l'autorisation d'authentification Azure AD", "License for Azure AD authentication authorization");
        // The ADFS (SAML) enum member is labelled "ADFS" in both languages. Renaming the label does
        // not change the internal name, which still derives from the enum member.
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.AuthenticationLicenceInternalName(Connectivity.Common.Enums.ExternalAuthenticationTypeEnum.ADFS), "License for ADFS authentication authorization");
        CreateTranslation(productRepoKeyObject, "ADFS", "ADFS", "Licence pour l'autorisation d'authentification ADFS", "License for ADFS authentication authorization");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.AuthenticationLicenceInternalName(Connectivity.Common.Enums.ExternalAuthenticationTypeEnum.Windows), "License for Windows authentication authorization");
        // Windows keeps the same word in both name slots; only the descriptions are translated.
        CreateTranslation(productRepoKeyObject, "Windows", "Windows", "Licence pour l'autorisation d'authentification Windows", "License for Windows authentication authorization");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.AuthenticationLicenceInternalName(Connectivity.Common.Enums.ExternalAuthenticationTypeEnum.Google), "License for Google authentication authorization");
        // Google is handled like Windows: the name is identical across languages and only the
        // descriptions differ.
        CreateTranslation(productRepoKeyObject, "Google", "Google", "Licence pour l'autorisation d'authentification Google", "License for Google authentication authorization");
        productRepoKeyObject = _licenceModuleSeedingOperations.GetOrCreateAction(LicenceModuleKeys.AuthenticationLicenceInternalName(Connectivity.Common.Enums.ExternalAuthenticationTypeEnum.OpenID), "License for Open ID authentication authorization");
        // Last module in the sequence. The label passed to GetOrCreateAction says "Open ID", while
        // the translations say "Open Id"; the key comes from the OpenID enum member.
        CreateTranslation(productRepoKeyObject, "Open Id", "Open Id", "Licence pour l'autorisation d'authentification Open Id", "License for Open Id authentication authorization");
    }

    /// <summary>
    /// Translations are attached under record.InternalName, so the key always follows the module's
    /// internal name and never its display text. Both descriptions are optional and default to null
    /// when omitted.
    /// </summary>
    private void CreateTranslation(LicenceModulesRecord record, string french, string english, string? frenchDescription = null, string? englishDescription = null)
    {
        // Passes the record both as the entity and, through record.InternalName, as the key. For
        // the GDPR entry, the call carries the returned record, its InternalName, "RGPD", "GDPR",
        // "RGPD" and "GDPR". Each call is made in InnerExecute order, right after the record it
        // belongs to is obtained.
        _translationSeedingOperations
            .CreateTranslationForEntity(record, record.InternalName, french, english, frenchDescription, englishDescription);
    }

    /// <summary>
    /// Seeding classes report a priority. This class uses 500, while mail templates use 40000, so
    /// changing the value moves this class relative to other seeders.
    /// </summary>
    public override int Priority
    {
        // The value is a fixed constant returned on every read, so this seeder's position never
        // depends on runtime data.
        get { return 500; }
    }

    /// <summary>
    /// Belongs to the Entities seeding category, the same category as the mail template seeding.
    /// </summary>
    public override SeedingClassCategories Category
    {
        // Fixed on every read, like Priority, so this seeder always reports the Entities category.
        get { return SeedingClassCategories.Entities; }
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
