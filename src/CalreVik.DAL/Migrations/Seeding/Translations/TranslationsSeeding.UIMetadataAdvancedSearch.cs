/*
 * Seeds the French and English interface texts for the metadata advanced-search screen. It is one
 * method of the partial TranslationsSeeding class. The method gets one group, then nineteen
 * string-keyed items under that group, then exactly one French and one English label for each
 * item. Each call's return value feeds the next step: the group object goes into every item call,
 * and each item object goes into its two label calls. That makes the order group, items, labels a
 * hard requirement.
 */
using System;
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding
    {
        /// <summary>
        /// Seeds the advanced-search group. Some of its item keys match keys in the simple-search
        /// group, such as "caseSensitiveOption". They stay separate items because each is created
        /// under its own group.
        /// </summary>
        private void UIMetadataAdvancedSearch()
        {
            // Groups
            var metadataAdvancedSearchGroup = GetOrCreateGroup("MetadataAdvancedSearch", "UI metadata advanced search", _keyedElementsType, true);

            // Items
            var advancedSearchLabelItem = GetOrCreateItem(metadataAdvancedSearchGroup, "advancedSearchLabel", "The name of the advanced search feature", true);
            // Each item call takes the group, a key string and a description. The returned item is
            // kept in a local only so the label calls further down can attach their texts to it.
            var filterButtonLabelItem = GetOrCreateItem(metadataAdvancedSearchGroup, "filterButtonLabel", "The label of the button to apply filters", true);
            var searchButtonLabelItem = GetOrCreateItem(metadataAdvancedSearchGroup, "searchButtonLabel", "The label of the button to launch the search", true);
            // The and/or operator items get the short words "Et"/"Ou" and "And"/"Or" below, with
            // no punctuation.
            var andOperatorItem = GetOrCreateItem(metadataAdvancedSearchGroup, "andOperator", "The label of the and logic operator", true);
            var orOperatorItem = GetOrCreateItem(metadataAdvancedSearchGroup, "orOperator", "The label of the or logic operator", true);
            var selectMetadataTypeLabelItem = GetOrCreateItem(metadataAdvancedSearchGroup, "selectMetadataTypeLabel", "The label for select metadata type in drop-down list", true);
            // The description is the same as on the metadata-type item above. Only the key tells
            // the two apart.
            var selectFieldLabelItem = GetOrCreateItem(metadataAdvancedSearchGroup, "selectFieldLabel", "The label for select metadata type in drop-down list", true);
            // The variable is named for an operator, but the key is "containsLabel". Its texts,
            // "Contient" and "Contains", are the same as those of the substringSearchMode item, so
            // two keys carry identical wording.
            var containsOperatorItem = GetOrCreateItem(metadataAdvancedSearchGroup, "containsLabel", "The label contains operator", true);
            var noValidFilterMessageItem = GetOrCreateItem(metadataAdvancedSearchGroup, "noValidFilterMessage", "Message displayed when no valid filter is entered.", true);
            var noValidFilterMessageComplementItem = GetOrCreateItem(metadataAdvancedSearchGroup, "noValidFilterMessageComplement", "Complement message displayed when no valid filter is entered", true);
            // This message states the same 2 to 125 character bounds as the simple-search message.
            // They must be changed together.
            var noValidSearchTextItem = GetOrCreateItem(metadataAdvancedSearchGroup, "noValidSearchText", 
                "Error message when the searched text does not contain between 2 and 125 characters", true);
            // This item, noRightsOnFields and the two selected-roles items cover empty-access
            // cases, one each for types, fields and chosen roles.
            var noRightsOnMetadataTypesItem = GetOrCreateItem(metadataAdvancedSearchGroup, "noRightsOnMetadataTypes", "Message metadata type dropdown list is empty", true);
            // The description is the same as on the metadata-type rights item. Only the key tells
            // the two apart.
            var noRightsOnFieldsItem = GetOrCreateItem(metadataAdvancedSearchGroup, "noRightsOnFields", "Message metadata type dropdown list is empty", true);
            // This message and the complement item after it are seeded as a pair, as are
            // noValidFilterMessage and its complement. Both halves of each pair receive texts in
            // both languages below.
            var noRightsWithSelectedRolesItem = GetOrCreateItem(metadataAdvancedSearchGroup, "noRightsWithSelectedRoles",
                "Message displayed when selected roles do not have access to any metadata type", true);
            var noRightsWithSelectedRolesComplementItem = GetOrCreateItem(metadataAdvancedSearchGroup, "noRightsWithSelectedRolesComplement",
                "Complement message displayed when selected roles do not have access to any metadata type", true);

            // The "msw" variables are named differently from their keys. Lookups use the key
            // strings.
            var mswSearchModeItem = GetOrCreateItem(metadataAdvancedSearchGroup, "wholeWordSearchMode", "The label of the search mode whole word", true);
            // The start-with mode item gets "Commence par" and "Start with". Both differ in form
            // from the other mode labels, which are noun phrases.
            var mswStartWithModeItem = GetOrCreateItem(metadataAdvancedSearchGroup, "startWithSearchMode", "The label of the search mode word start with", true);
            var mswCaseOptionItem = GetOrCreateItem(metadataAdvancedSearchGroup, "caseSensitiveOption", "The label of the case sensitive option", true);
            var mswSubstringModeItem = GetOrCreateItem(metadataAdvancedSearchGroup, "substringSearchMode", "The label of the search mode substring", true);

            // Labels
            // Advanced search label
            GetOrCreateLabel(advancedSearchLabelItem, _french, "CalreVik - Recherche avancée", false);
            // French labels are all created before the English ones. Each call passes an item from
            // above, a language field and the literal text.
            GetOrCreateLabel(filterButtonLabelItem, _french, "Filtrer", false);
            GetOrCreateLabel(searchButtonLabelItem, _french, "Rechercher", false);
            GetOrCreateLabel(andOperatorItem, _french, "Et", false);
            GetOrCreateLabel(orOperatorItem, _french, "Ou", false);
            GetOrCreateLabel(selectMetadataTypeLabelItem, _french, "Type", false);
            GetOrCreateLabel(selectFieldLabelItem, _french, "Champ", false);
            GetOrCreateLabel(containsOperatorItem, _french, "Contient", false);
            // The short "Filtre non valide" heading is paired with the longer complement that
            // follows it.
            GetOrCreateLabel(noValidFilterMessageItem, _french, "Filtre non valide", false);
            // The text contains <br> tags, so the interface must render it as HTML for the line
            // breaks to appear. The English version uses the same markup.
            GetOrCreateLabel(
                noValidFilterMessageComplementItem,
                _french,
                "Pour chacun des filtres :<br>- Le type de métadonnée doit être renseigné<br>- Le champ de la métadonnée doit être renseigné<br>- Le texte recherché doit contenir entre 2 et 125 caractères.",
                false
            );
            // The 2-to-125 bound appears here, in this item's description and in the last rule of
            // the complement message in both languages. Changing the limit means editing every one
            // of those strings.
            GetOrCreateLabel(noValidSearchTextItem, _french, "Le texte recherché doit contenir entre 2 et 125 caractères.", false);
            GetOrCreateLabel(noRightsOnMetadataTypesItem, _french, "Vous n'avez accès à aucun type de métadonnée", false);
            GetOrCreateLabel(noRightsOnFieldsItem, _french, "Vous n'avez accès à aucun champ.", false);
            // The text "le(s) rôle(s) sélectionné(s)" covers one or several chosen roles with a
            // single string, so no plural form is seeded.
            GetOrCreateLabel(noRightsWithSelectedRolesItem, _french, "Vous n'avez accès à aucun type de métadonnée avec le(s) rôle(s) sélectionné(s)", false);
            GetOrCreateLabel(noRightsWithSelectedRolesComplementItem, _french, "Sélectionnez d'autres rôles pour élargir votre recherche.", false);

            // These labels match the simple-search wording except "Commence par", which differs
            // from "Commençant par" there.
            GetOrCreateLabel(mswSearchModeItem, _french, "Mot entier", false);
            GetOrCreateLabel(mswStartWithModeItem, _french, "Commence par", false);
            GetOrCreateLabel(mswCaseOptionItem, _french, "Respecter la casse", false);
            // This uses the same French word as the contains operator label above, so the screen
            // can show "Contient" for two different keys.
            GetOrCreateLabel(mswSubstringModeItem, _french, "Contient", false);

            // English
            GetOrCreateLabel(advancedSearchLabelItem, _english, "CalreVik - Advanced search", false);
            // The English labels follow the French block in the same item order, one call per
            // item. That makes a missing language entry easy to spot by comparing the two blocks.
            GetOrCreateLabel(filterButtonLabelItem, _english, "Filter", false);
            GetOrCreateLabel(searchButtonLabelItem, _english, "Search", false);
            GetOrCreateLabel(andOperatorItem, _english, "And", false);
            GetOrCreateLabel(orOperatorItem, _english, "Or", false);
            // "Type" is the same word in both languages, but it is still seeded as a separate
            // English label on the same item.
            GetOrCreateLabel(selectMetadataTypeLabelItem, _english, "Type", false);
            GetOrCreateLabel(selectFieldLabelItem, _english, "Field", false);
            GetOrCreateLabel(containsOperatorItem, _english, "Contains", false);
            GetOrCreateLabel(noValidFilterMessageItem, _english, "Invalid filter", false);
            // The English complement lists the same three rules in the same order as the French
            // text and uses the same <br> separators.
            GetOrCreateLabel(
                noValidFilterMessageComplementItem,
                _english,
                "For each of the filters :<br>- The metadata type must be defined <br>- The metadata field must be defined<br>- The search text must contain between 2 and 125 characters.",
                false
                );
            // This states the same bound as the last rule of the English complement, so the
            // wording must stay in step with it.
            GetOrCreateLabel(noValidSearchTextItem, _english, "The search text must contain between 2 and 125 characters.", false);
            GetOrCreateLabel(noRightsOnMetadataTypesItem, _english, "You don't have access to any type of metadata", false);
            // Both no-rights messages are seeded in English under separate keys, with type and
            // field named separately.
            GetOrCreateLabel(noRightsOnFieldsItem, _english, "You don't have access to any field", false);
            GetOrCreateLabel(noRightsWithSelectedRolesItem, _english, "You do not have access to any type of metadata with the selected role(s)", false);
            // This is the second half of the selected-roles pair. It suggests widening the role
            // choice after the message above.
            GetOrCreateLabel(noRightsWithSelectedRolesComplementItem, _english, "Select other roles to expand your search.", false);

            // The English search-mode labels mirror the French ones item for item. "Start with"
            // corresponds to "Commence par".
            GetOrCreateLabel(mswSearchModeItem, _english, "Whole word", false);
            GetOrCreateLabel(mswStartWithModeItem, _english, "Start with", false);
            GetOrCreateLabel(mswCaseOptionItem, _english, "Case sensitive", false);
            // "Contains" repeats the English text of the contains operator item, just as the
            // French labels share "Contient".
            GetOrCreateLabel(mswSubstringModeItem, _english, "Contains", false);
        }
    }
}
