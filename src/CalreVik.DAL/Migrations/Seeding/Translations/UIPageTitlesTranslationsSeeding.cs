/*
 * Seeds the browser-tab and window titles of the application's pages as translated labels.
 * InnerExecute calls Prepare first and then PageTitles, which builds one translation group and
 * hangs every title item off it. Each item gets exactly one French and one English label, passed
 * through the `_french` and `_english` fields inherited from TranslationSeedingBase. Each label
 * call takes the item returned by GetOrCreateItem, so an item's creation must come before its
 * labels. The class keeps no state of its own. Several titles contain a `{0}` composite-format
 * placeholder, which takes one argument such as an entity name.
 */
using System;

using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;

using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Translations;

/// <summary>
/// Its labels are seeded through the group, item and label helpers of TranslationSeedingBase,
/// against the `_french`, `_english` and `_keyedElementsType` fields that base supplies.
/// </summary>
public class UIPageTitlesTranslationsSeeding : TranslationSeedingBase
{
    /// <summary>
    /// Keeps no fields of its own: the context provider, domains repository and seeding operations
    /// go straight to the base constructor, which the helper calls below depend on.
    /// </summary>
    public UIPageTitlesTranslationsSeeding(CalreVikContextProvider contextProvider, IDomainsRecordRepository domainsRepository, ITranslationSeedingOperations translationSeedingOperations) : base(contextProvider, domainsRepository, translationSeedingOperations)
    {
    }

    /// <summary>
    /// Set to -2, lower than the -1 used by UIPortalTranslationsSeeding.
    /// </summary>
    public override int Priority => -2;

    /// <summary>
    /// Prepare must run before PageTitles, because PageTitles reads `_keyedElementsType`, `_french`
    /// and `_english` from the base and only calls base helpers, so anything Prepare sets up has to
    /// be in place first.
    /// </summary>
    protected override void InnerExecute()
    {
        Prepare();
        PageTitles();
    }

    /// <summary>
    /// Works block by block: it creates or fetches the items for one area of the application, then
    /// attaches the French labels, then the English ones. Every item here is tied to the single
    /// `group` created at the top.
    /// </summary>
    void PageTitles()
    {
        // The single group that every item below is passed to, keyed "UI.PagesTitles", with
        // `_keyedElementsType` and `true` as its last two arguments.
        TranslationGroupsRecord group = GetOrCreateGroup("UI.PagesTitles", "Titles (as displayed in browser tab or window title) for the pages of the application", _keyedElementsType, true);

        // Both languages keep the trailing " - ", so placing another label straight after it, such
        // as "Users list", reads "CalreVik - Users list" and not "CalreVik-Users list".
        TranslationItemsRecord item = GetOrCreateItem(group, "pageTitlePrefix", "Prefix that should appear in the title of all pages");
        GetOrCreateLabel(item, _french, "CalreVik - ");
        GetOrCreateLabel(item, _english, "CalreVik - ");

        // Unlike the prefix, this text has no trailing separator, so it can stand on its own as a
        // complete title.
        TranslationItemsRecord item4 = GetOrCreateItem(group, "defaultTitle", "Prefix that should appear in the title of all pages");
        GetOrCreateLabel(item4, _french, "CalreVik");
        GetOrCreateLabel(item4, _english, "CalreVik");

        // Each list, create and edit triple follows the same layout: three items, then three
        // French labels, then three English labels. The item variables are kept only so that the
        // label calls can refer to them.
        TranslationItemsRecord item5 = GetOrCreateItem(group, "SecurityDomainsList");
        TranslationItemsRecord item6 = GetOrCreateItem(group, "SecurityDomainsActionCreate");
        TranslationItemsRecord item7 = GetOrCreateItem(group, "SecurityDomainsActionEdit");
        GetOrCreateLabel(item5, _french, "Liste des domaines");
        GetOrCreateLabel(item6, _french, "Création d'un domaine");
        // `{0}` is a composite-format slot. For example, string.Format("Domaine {0}", "Finance")
        // gives "Domaine Finance", and the English "Domain {0}" gives "Domain Finance".
        GetOrCreateLabel(item7, _french, "Domaine {0}");
        GetOrCreateLabel(item5, _english, "Domains list");
        GetOrCreateLabel(item6, _english, "New domain creation");
        GetOrCreateLabel(item7, _english, "Domain {0}");

        // Same triple layout for user pages; the edit title again takes one argument in `{0}`.
        TranslationItemsRecord item14 = GetOrCreateItem(group, "SecurityUsersList");
        TranslationItemsRecord item15 = GetOrCreateItem(group, "SecurityUsersActionCreate");
        TranslationItemsRecord item16 = GetOrCreateItem(group, "SecurityUsersActionEdit");
        GetOrCreateLabel(item14, _french, "Liste des utilisateurs");
        GetOrCreateLabel(item15, _french, "Création d'un utilisateur");
        GetOrCreateLabel(item16, _french, "Utilisateur {0}");
        GetOrCreateLabel(item14, _english, "Users list");
        GetOrCreateLabel(item15, _english, "New user creation");
        GetOrCreateLabel(item16, _english, "User {0}");

        // Role pages: list, create and edit, with the edit title holding the `{0}` slot.
        TranslationItemsRecord item17 = GetOrCreateItem(group, "SecurityRolesList");
        TranslationItemsRecord item18 = GetOrCreateItem(group, "SecurityRolesActionCreate");
        TranslationItemsRecord item19 = GetOrCreateItem(group, "SecurityRolesActionEdit");
        GetOrCreateLabel(item17, _french, "Liste des rôles");
        GetOrCreateLabel(item18, _french, "Création d'un rôle");
        GetOrCreateLabel(item19, _french, "Rôle {0}");
        GetOrCreateLabel(item17, _english, "Roles list");
        GetOrCreateLabel(item18, _english, "New role creation");
        GetOrCreateLabel(item19, _english, "Role {0}");

        // Titles for the pages that manage domain groups, following the same list, create and edit
        // layout.
        TranslationItemsRecord item26 = GetOrCreateItem(group, "SecurityDomainGroupsList");
        TranslationItemsRecord item27 = GetOrCreateItem(group, "SecurityDomainGroupsActionCreate");
        TranslationItemsRecord item28 = GetOrCreateItem(group, "SecurityDomainGroupsActionEdit");
        GetOrCreateLabel(item26, _french, "Liste des groupes de domaines");
        GetOrCreateLabel(item27, _french, "Création d'un groupe de domaines");
        GetOrCreateLabel(item28, _french, "Groupe de domaines {0}");
        GetOrCreateLabel(item26, _english, "Domains groups list");
        GetOrCreateLabel(item27, _english, "New domains group creation");
        GetOrCreateLabel(item28, _english, "Domains group {0}");

        // Titles for the pages that manage user groups, again as a list, create and edit triple.
        TranslationItemsRecord item32 = GetOrCreateItem(group, "SecurityUsersGroupsList");
        TranslationItemsRecord item33 = GetOrCreateItem(group, "SecurityUsersGroupsActionCreate");
        TranslationItemsRecord item34 = GetOrCreateItem(group, "SecurityUsersGroupsActionEdit");
        GetOrCreateLabel(item32, _french, "Liste des groupes d'utilisateurs");
        GetOrCreateLabel(item33, _french, "Création d'un groupe d'utilisateurs");
        GetOrCreateLabel(item34, _french, "Groupe d'utilisateurs {0}");
        GetOrCreateLabel(item32, _english, "Users groups list");
        GetOrCreateLabel(item33, _english, "New Users group creation");
        GetOrCreateLabel(item34, _english, "Users group {0}");

        TranslationItemsRecord item38 = GetOrCreateItem(group, "CustomMetadataTypesList");
        TranslationItemsRecord item39 = GetOrCreateItem(group, "CustomMetadataTypesActionCreate");
        TranslationItemsRecord item40 = GetOrCreateItem(group, "CustomMetadataTypesActionEdit");
        // A fourth item beside the usual triple, and the only one of the four here with a
        // description; its labels are declared with the others, after all four items have been
        // created.
        TranslationItemsRecord item41 = GetOrCreateItem(group, "CustomMetadataTypesOrder", "page to reorder the list of metadata type");
        GetOrCreateLabel(item38, _french, "Liste des types de métadonnées");
        GetOrCreateLabel(item39, _french, "Création d'un type de métadonnée");
        GetOrCreateLabel(item40, _french, "Type de métadonnée {0}");
        GetOrCreateLabel(item41, _french, "Ordonner la liste des types de métadonnées");
        GetOrCreateLabel(item38, _english, "Metadata types list");
        GetOrCreateLabel(item39, _english, "New metadata type creation");
        GetOrCreateLabel(item40, _english, "Type of metadata {0}");
        GetOrCreateLabel(item41, _english, "Ordering list of metadata types");

        TranslationItemsRecord item47 = GetOrCreateItem(group, "CustomAssociationsDefinitionsList");
        TranslationItemsRecord item48 = GetOrCreateItem(group, "CustomAssociationsDefinitionsActionCreate");
        TranslationItemsRecord item49 = GetOrCreateItem(group, "CustomAssociationsDefinitionsActionEdit");
        GetOrCreateLabel(item47, _french, "Liste des définitions d'associations");
        GetOrCreateLabel(item48, _french, "Création d'une définition d'association");
        GetOrCreateLabel(item49, _french, "Définition de l'association {0}");
        GetOrCreateLabel(item47, _english, "Association definitions list");
        GetOrCreateLabel(item48, _english, "New association definition creation");
        GetOrCreateLabel(item49, _english, "Association definition {0}");

        // Only the list item carries a description; the create and edit items are created with a
        // key alone.
        TranslationItemsRecord item59 = GetOrCreateItem(group, "CustomListsOfValuesList", "List vue of Lists of values");
        TranslationItemsRecord item60 = GetOrCreateItem(group, "CustomListsOfValuesActionCreate");
        TranslationItemsRecord item61 = GetOrCreateItem(group, "CustomListsOfValuesActionEdit");
        GetOrCreateLabel(item59, _french, "Liste des listes de valeurs");
        GetOrCreateLabel(item60, _french, "Création d'une liste de valeurs");
        GetOrCreateLabel(item61, _french, "Liste de valeurs {0}");
        GetOrCreateLabel(item59, _english, "List of lists of values");
        GetOrCreateLabel(item60, _english, "New list of values creation");
        GetOrCreateLabel(item61, _english, "List of values {0}");

        // Synonyms, field weighting and tags each have a single page title, with no create or edit
        // variant.
        TranslationItemsRecord item62 = GetOrCreateItem(group, "CustomSynonyms", "Synonyms management page");
        GetOrCreateLabel(item62, _french, "Synonymes");
        GetOrCreateLabel(item62, _english, "Synonyms");

        TranslationItemsRecord item63 = GetOrCreateItem(group, "CustomFieldWeighting", "Name for fields weights management page");
        GetOrCreateLabel(item63, _french, "Pondération des champs");
        GetOrCreateLabel(item63, _english, "Field weighting");

        TranslationItemsRecord item64 = GetOrCreateItem(group, "CustomTagsList", "List view of tags");
        GetOrCreateLabel(item64, _french, "Liste des tags");
        GetOrCreateLabel(item64, _english, "Tags list");

        // The French and English edit titles are the same string, "Workflow {0}", but they are
        // still stored as two separate labels.
        TranslationItemsRecord item66 = GetOrCreateItem(group, "CustomWorkflowsList");
        TranslationItemsRecord item67 = GetOrCreateItem(group, "CustomWorkflowsActionCreate");
        TranslationItemsRecord item68 = GetOrCreateItem(group, "CustomWorkflowsActionEdit");
        GetOrCreateLabel(item66, _french, "Liste des workflows");
        GetOrCreateLabel(item67, _french, "Création d'un workflow");
        GetOrCreateLabel(item68, _french, "Workflow {0}");
        GetOrCreateLabel(item66, _english, "Workflows list");
        GetOrCreateLabel(item67, _english, "New workflow creation");
        GetOrCreateLabel(item68, _english, "Workflow {0}");

        // A single page with no `{0}` slot, so its title does not depend on any argument.
        TranslationItemsRecord item69 = GetOrCreateItem(group, "CustomInterface");
        GetOrCreateLabel(item69, _french, "Personnalisation de l'interface");
        GetOrCreateLabel(item69, _english, "Customizing the interface");


        // The dashboard title is fixed text. The tagged-metadata and information titles are just
        // "{0}" in both languages, so the whole title is the formatted argument: "{0}" with
        // "Finance" gives "Finance".
        TranslationItemsRecord item70 = GetOrCreateItem(group, "Dashboard", "dashboard title page in the navigator");
        TranslationItemsRecord item71 = GetOrCreateItem(group, "TaggedMetadataList", "Title of the page listing the metadata of a tag");
        TranslationItemsRecord item72 = GetOrCreateItem(group, "InformationList", "Title of the page listing the metadata of statistic counter");
        GetOrCreateLabel(item70, _french, "Tableau de bord");
        GetOrCreateLabel(item71, _french, "{0}");
        GetOrCreateLabel(item72, _french, "{0}");
        GetOrCreateLabel(item70, _english, "Dashboard");
        GetOrCreateLabel(item71, _english, "{0}");
        GetOrCreateLabel(item72, _english, "{0}");

        // A fixed title for the simple search page, with no argument.
        TranslationItemsRecord item73 = GetOrCreateItem(group, "SimpleSearch", "simple search title page in the navigator");
        GetOrCreateLabel(item73, _french, "Recherche simple");
        GetOrCreateLabel(item73, _english, "Simple search");

        // The portal's metadata detail title holds one `{0}` slot in both languages, for example
        // "Metadata Finance".
        TranslationItemsRecord item74 = GetOrCreateItem(group, "portalMetadataInstanceActionDetails", "metadata portal title page");
        GetOrCreateLabel(item74, _french, "Métadonnée {0}");
        GetOrCreateLabel(item74, _english, "Metadata {0}");

        // Titles for the organization area pages, each a single item with a description and two
        // fixed labels.
        TranslationItemsRecord item75 = GetOrCreateItem(group, "OrganizationCommentsList", "organization area comments list page in the navigator");
        GetOrCreateLabel(item75, _french, "Liste des commentaires");
        GetOrCreateLabel(item75, _english, "Comments list");

        TranslationItemsRecord item76 = GetOrCreateItem(group, "OrganizationDataQualityManagement", "organization area data quality list page in the navigator");
        GetOrCreateLabel(item76, _french, "Qualité de données");
        GetOrCreateLabel(item76, _english, "Data Quality");

        // Both languages use the same text, "Workflows".
        TranslationItemsRecord item77 = GetOrCreateItem(group, "OrganizationWorkflow", "organization area comments list page in the navigator");
        GetOrCreateLabel(item77, _french, "Workflows");
        GetOrCreateLabel(item77, _english, "Workflows");

        TranslationItemsRecord item78 = GetOrCreateItem(group, "OrganizationRecycleBin", "organization area recycle bin page in the navigator");
        GetOrCreateLabel(item78, _french, "Corbeille");
        GetOrCreateLabel(item78, _english, "Recycle bin");

        TranslationItemsRecord item79 = GetOrCreateItem(group, "OrganizationTasksManagement", "organization area tasks list page in the navigator");
        GetOrCreateLabel(item79, _french, "Tâches");
        GetOrCreateLabel(item79, _english, "Tasks");

        // Titles for the advanced module's metadata instances. The English and French edit titles
        // mirror the portal detail title above, but under a different key.
        TranslationItemsRecord item80 = GetOrCreateItem(group, "AdvancedModuleMetadataInstancesList");
        TranslationItemsRecord item81 = GetOrCreateItem(group, "AdvancedModuleMetadataInstanceActionCreate");
        TranslationItemsRecord item82 = GetOrCreateItem(group, "AdvancedModuleMetadataInstanceActionEdit");
        GetOrCreateLabel(item80, _french, "Liste des métadonnées");
        GetOrCreateLabel(item81, _french, "Création d'une métadonnée");
        GetOrCreateLabel(item82, _french, "Métadonnée {0}");
        GetOrCreateLabel(item80, _english, "Metadata list");
        GetOrCreateLabel(item81, _english, "New metadata creation");
        GetOrCreateLabel(item82, _english, "Metadata {0}");

        // Associations get only create and edit items here, and no list item.
        TranslationItemsRecord item83 = GetOrCreateItem(group, "AdvancedModuleAssociationInstanceActionCreate");
        TranslationItemsRecord item84 = GetOrCreateItem(group, "AdvancedModuleAssociationInstanceActionEdit");
        GetOrCreateLabel(item83, _french, "Création d'une association");
        GetOrCreateLabel(item84, _french, "Association {0}");
        GetOrCreateLabel(item83, _english, "New association creation");
        GetOrCreateLabel(item84, _english, "Association {0}");

        // Four import-page items are created first, so that all eight label calls after them can
        // use the returned items.
        TranslationItemsRecord item85 = GetOrCreateItem(group, "ImportMetadata");
        TranslationItemsRecord item86 = GetOrCreateItem(group, "ImportMetadataResults");
        TranslationItemsRecord item87 = GetOrCreateItem(group, "ImportAssociations");
        TranslationItemsRecord item88 = GetOrCreateItem(group, "ImportAssociationsResults");
        GetOrCreateLabel(item85, _french, "Import de métadonnées");
        GetOrCreateLabel(item86, _french, "Résultat de l'import des métadonnées");
        GetOrCreateLabel(item87, _french, "Import des associations");
        GetOrCreateLabel(item88, _french, "Résultat de l'import des associations");
        GetOrCreateLabel(item85, _english, "Import of metadata");
        GetOrCreateLabel(item86, _english, "Metadata import results");
        GetOrCreateLabel(item87, _english, "Associations Import");
        GetOrCreateLabel(item88, _english, "Associations import results");

        // Import and result pages for metadata translations, as a pair of items.
        TranslationItemsRecord item89 = GetOrCreateItem(group, "ImportMetadataTranslations");
        TranslationItemsRecord item90 = GetOrCreateItem(group, "ImportMetadataTranslationsResults");
        GetOrCreateLabel(item89, _french, "Import des traductions de métadonnées");
        GetOrCreateLabel(item90, _french, "Résultat d'import des traductions de métadonnées");
        GetOrCreateLabel(item89, _english, "Importing metadata translations");
        GetOrCreateLabel(item90, _english, "Result of importing metadata translations");

        // The French label for the import page ends with a space, and the string is stored exactly
        // as written.
        TranslationItemsRecord item91 = GetOrCreateItem(group, "ImportDataquality");
        TranslationItemsRecord item92 = GetOrCreateItem(group, "ImportDataqualityResults");
        GetOrCreateLabel(item91, _french, "Import de qualité de données ");
        GetOrCreateLabel(item92, _french, "Résultat de l'import de qualité de données");
        GetOrCreateLabel(item91, _english, "Import of data quality");
        GetOrCreateLabel(item92, _english, "Data quality import results");

        // A single result page for translation imports.
        TranslationItemsRecord item93 = GetOrCreateItem(group, "ImportTranslationsResult");
        GetOrCreateLabel(item93, _french, "Résultat de l'import des traductions");
        GetOrCreateLabel(item93, _english, "Import of translations result");

        // The description repeats the key; the French and English labels give the displayed title.
        TranslationItemsRecord item94 = GetOrCreateItem(group, "ScheduleImport", "Schedule import");
        GetOrCreateLabel(item94, _french, "Planification d'un import");
        GetOrCreateLabel(item94, _english, "Planning an import");

        // A single title for the licence management page.
        TranslationItemsRecord item96 = GetOrCreateItem(group, "Licenses");
        GetOrCreateLabel(item96, _french, "Gestion de licences");
        GetOrCreateLabel(item96, _english, "Licences Management");

        // Administration language pages: the import result, management, edit and create titles
        // below are each seeded as separate single items.
        TranslationItemsRecord item97 = GetOrCreateItem(group, "AdministrationLanguageImport");
        GetOrCreateLabel(item97, _french, "Résultat d'import de traduction");
        GetOrCreateLabel(item97, _english, "Result import translation");


        TranslationItemsRecord item99 = GetOrCreateItem(group, "AdministrationLanguageManagement");
        GetOrCreateLabel(item99, _french, "Gestion des langues");
        GetOrCreateLabel(item99, _english, "Languages Management");

        TranslationItemsRecord item100 = GetOrCreateItem(group, "AdministrationLanguageEdit");
        GetOrCreateLabel(item100, _french, "Edition de langue");
        GetOrCreateLabel(item100, _english, "Edit language");

        TranslationItemsRecord item101 = GetOrCreateItem(group, "AdministrationLanguageCreate");
        GetOrCreateLabel(item101, _french, "Ajout d'une langue");
        GetOrCreateLabel(item101, _english, "Add Language");

        // Administration titles for the application settings page.
        TranslationItemsRecord item115 = GetOrCreateItem(group, "AdministrationApplicationSetting");
        GetOrCreateLabel(item115, _french, "Gestion des paramètres de l'application");
        GetOrCreateLabel(item115, _english, "Management of application settings");

        // Administration title for the usage statistics page.
        TranslationItemsRecord item117 = GetOrCreateItem(group, "AdministrationUsageStatistics");
        GetOrCreateLabel(item117, _french, "Statistiques d'utilisation");
        GetOrCreateLabel(item117, _english, "Usage statistics");

        // Titles for the user area pages, each created with a navigator description. The labels
        // "Tâches" and "Tasks" repeat the organization tasks title, but under the key "UserTasks".
        TranslationItemsRecord item118 = GetOrCreateItem(group, "UserImpactAnalysis", "user area impact analysis list page in the navigator");
        GetOrCreateLabel(item118, _french, "Analyses d'impact");
        GetOrCreateLabel(item118, _english, "Impact analyses");

        TranslationItemsRecord item119 = GetOrCreateItem(group, "UserFavorites", "user area favorites list page in the navigator");
        GetOrCreateLabel(item119, _french, "Favoris");
        GetOrCreateLabel(item119, _english, "Favorites");

        TranslationItemsRecord item120 = GetOrCreateItem(group, "UserTasks", "user area tasks list page in the navigator");
        GetOrCreateLabel(item120, _french, "Tâches");
        GetOrCreateLabel(item120, _english, "Tasks");

        // Both languages use the same text, "Exports".
        TranslationItemsRecord item121 = GetOrCreateItem(group, "UserExport", "user area export list page in the navigator");
        GetOrCreateLabel(item121, _french, "Exports");
        GetOrCreateLabel(item121, _english, "Exports");

        // The brand-style text "Data Marketplace" is kept identical in French and English.
        TranslationItemsRecord item122 = GetOrCreateItem(group, "DataMarketplace", "Data market place page title");
        GetOrCreateLabel(item122, _french, "Data Marketplace");
        GetOrCreateLabel(item122, _english, "Data Marketplace");

        // Title for the user area's API token list page.
        TranslationItemsRecord item123 = GetOrCreateItem(group, "UserApiToken", "user area API tokens list page in the navigator");
        GetOrCreateLabel(item123, _french, "Jetons API");
        GetOrCreateLabel(item123, _english, "API tokens");

        // Same labels as UserImpactAnalysis, but under its own key, so the two titles can be
        // changed independently.
        TranslationItemsRecord item124 = GetOrCreateItem(group, "OrganizationImpactAnalysis", "organization area impact analysis list page in the navigator");
        GetOrCreateLabel(item124, _french, "Analyses d'impact");
        GetOrCreateLabel(item124, _english, "Impact analyses");

    }
}
