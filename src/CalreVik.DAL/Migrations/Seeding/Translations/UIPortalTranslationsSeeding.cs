/*
 * Seeds the French and English texts for the portal's related-metadata view: one group with two
 * items, the add button label and the message shown when there is nothing to list. InnerExecute
 * calls Prepare before building them, because the label calls read the base's `_french`,
 * `_english` and `_keyedElementsType` fields.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Translations;

internal class UIPortalTranslationsSeeding : TranslationSeedingBase
{
    public UIPortalTranslationsSeeding(CalreVikContextProvider contextProvider, IDomainsRecordRepository domainsRepository, ITranslationSeedingOperations translationSeedingOperations) : base(contextProvider, domainsRepository, translationSeedingOperations)
    {
    }

    /// <summary>
    /// Set to -1, one above the -2 used by UIPageTitlesTranslationsSeeding.
    /// </summary>
    public override int Priority => -1;

    protected override void InnerExecute()
    {
        Prepare();
        PortalRelatedMetadata();
    }

    void PortalRelatedMetadata()
    {
        TranslationGroupsRecord group = GetOrCreateGroup("UI.Portal.RelatedMetadata", "Translations used in the related metadata view in portal", _keyedElementsType, true);

        // Both items are created before any label, and each then receives one French and one
        // English label.
        TranslationItemsRecord item = GetOrCreateItem(group, "addCard", "Button label for add metadata instance in portal");
        TranslationItemsRecord item2 = GetOrCreateItem(group, "noMetadataMessage", "Label to inform the user that no data is available");

        GetOrCreateLabel(item, _french, "Ajouter");
        GetOrCreateLabel(item2, _french, "Aucun élément disponible");

        GetOrCreateLabel(item, _english, "Add");
        GetOrCreateLabel(item2, _english, "No items available");
    }
}
