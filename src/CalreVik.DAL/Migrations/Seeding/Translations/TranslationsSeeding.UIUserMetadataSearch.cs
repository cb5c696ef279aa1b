/*
 * Seeds the translation entries used by the user metadata search screen: it obtains one group, 52
 * items inside that group, then one French and one English label per item. Data flows one way: the
 * group value returned first goes to every GetOrCreateItem call, and each item value returned goes
 * to the two GetOrCreateLabel calls for that item. Group, then items, then labels is the order the
 * code needs, because each later call uses a value an earlier call produced. Labels are grouped by
 * language, French first, and both blocks list the items in the same order.
 */
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding
    {
        /// <summary>
        /// Declares all 52 items before any label so that both language blocks can reuse the same
        /// item variables; moving a label above its item's declaration would not compile.
        /// </summary>
        private void UIUserMetadataSearch()
        {
            // Groups
            var metadataSearchGroup = GetOrCreateGroup("MetadataSearch", "UI user metadata search", _keyedElementsType, true);
            // Items
            var searchLabelItem = GetOrCreateItem(metadataSearchGroup, "searchLabel", "The name of the search feature", true);
            // The item only names the message; the character range the user sees comes from the
            // label text seeded below.
            var searchMinLengthErrorMessageItem = GetOrCreateItem(metadataSearchGroup, "searchMinLengthErrorMessage", "min length error message", true);
            var searchPlaceholderMessageItem = GetOrCreateItem(metadataSearchGroup, "searchPlaceholderMessage", "search placeholder message", true);
            var aiSearchTooltipLabelItem = GetOrCreateItem(metadataSearchGroup, "aiSearchTooltipLabel", "ai search tooltip label", true);
            var searchEmptyResultsMessageItem = GetOrCreateItem(metadataSearchGroup, "searchEmptyResultsMessage", "search empty results message", true);
            var searchOriginalTextItem = GetOrCreateItem(metadataSearchGroup, "searchOriginalText", "search original text", true);
            // searchAllResults and selectAllLabel both end up as "All" in English (with "Tous" and
            // "Tout" in French) but are separate items, so changing one wording leaves the other
            // untouched.
            var searchAllResultsItem = GetOrCreateItem(metadataSearchGroup, "searchAllResults", "search All Results", true);
            var resultTextItem = GetOrCreateItem(metadataSearchGroup, "resultText", "result text", true);
            var suggestionResultTextItem = GetOrCreateItem(metadataSearchGroup, "suggestionResultText", "suggestion Result Text", true);
            var aiSuggestionResultTextItem = GetOrCreateItem(metadataSearchGroup, "aiSuggestionResultText", "IA suggestion result text", true);
            var exactResultTextItem = GetOrCreateItem(metadataSearchGroup, "exactResultText", "exact Result Text", true);
            // These two button labels form a pair: per their label text, one offers searching all
            // fields and the other searching names only.
            var searchMoreBtnLabelItem = GetOrCreateItem(metadataSearchGroup, "searchMoreBtnLabel", "search more button Label", true);
            var searchMainLabelBtnLabelItem = GetOrCreateItem(metadataSearchGroup, "searchMainLabelBtnLabel", "search main label button Label", true);
            // The variable name and the key string differ here and on several lines below
            // (rolesTitleItem passes "domainsFilterTitle", logicalAndItem passes "inclusiveAnd"),
            // so search by the string, not the variable, when tracing an entry elsewhere.
            var metadataFieldsTitleItem = GetOrCreateItem(metadataSearchGroup, "fieldsMetadataTypeFilterTitle", "title for fields by metadata type filter", true);
            var metadataTypeTitleItem = GetOrCreateItem(metadataSearchGroup, "metadataTypesFilterTitle", "title for metadata type filter", true);
            var metadataTypeMetadataCategoryTitleItem = GetOrCreateItem(metadataSearchGroup, "metadataTypeMetadataCategoryFilterTitle", "title for metadata type by metadata catagory filter", true);
            var rolesDomainTitleItem = GetOrCreateItem(metadataSearchGroup, "rolesDomainFilterTitle", "title for roles by domain filter", true);
            var rolesTitleItem = GetOrCreateItem(metadataSearchGroup, "domainsFilterTitle", "title for domains filter", true);
            var tagsTitleItem = GetOrCreateItem(metadataSearchGroup, "tagsFilterTitle", "title for tags filter", true);
            var rankingTitleItem = GetOrCreateItem(metadataSearchGroup, "rankingFilterTitle", "title for ranking filter", true);
            var technologiesTitleItem = GetOrCreateItem(metadataSearchGroup, "technologyFilterTitle", "title for technology filter", true);
            // A single item covers the undefined choice; no per-filter variants are created in
            // this method.
            var undefinedItem = GetOrCreateItem(metadataSearchGroup, "undefinedFilterChoice", "Text for undefined value filter choice", true);
            var statesWorkflowTitleItem = GetOrCreateItem(metadataSearchGroup, "statesWorkflowTitle", "title for states by workflow filter", true);

            // From here on most items repeat the key string as their third argument, where the
            // first batch passed a readable description; the exceptions are sort, group, the two
            // threshold messages, the two suggestion labels, the empty-results-for-extension
            // message and the AI error tooltip.
            var fullTextOptionItem = GetOrCreateItem(metadataSearchGroup, "fullTextSearchOption", "fullTextSearchOption", true);
            var containsSearchOptionItem = GetOrCreateItem(metadataSearchGroup, "containsSearchOption", "containsSearchOption", true);
            var caseSensitiveOptionItem = GetOrCreateItem(metadataSearchGroup, "caseSensitiveOption", "caseSensitiveOption", true);
            var startsWithSearchItem = GetOrCreateItem(metadataSearchGroup, "startsWithOption", "startsWithOption", true);
            var searchOptionsItem = GetOrCreateItem(metadataSearchGroup, "searchOptions", "searchOptions", true);
            var searchModeItem = GetOrCreateItem(metadataSearchGroup, "searchMode", "searchMode", true);
            var phraseModeItem = GetOrCreateItem(metadataSearchGroup, "phraseMode", "phraseMode", true);
            var phraseSplitItem = GetOrCreateItem(metadataSearchGroup, "phraseSplit", "phraseSplit", true);
            var phraseExactItem = GetOrCreateItem(metadataSearchGroup, "phraseExact", "phraseExact", true);
            var metadataPerPagesItem = GetOrCreateItem(metadataSearchGroup, "metadataPerPages", "metadataPerPages", true);
            var metadataIndexesItem = GetOrCreateItem(metadataSearchGroup, "metadataIndexes", "metadataIndexes", true);
            // The key strings say "inclusive" for both And and Or; the labels below describe them
            // as matching all words versus at least one word.
            var logicalAndItem = GetOrCreateItem(metadataSearchGroup, "inclusiveAnd", "inclusiveAnd", true);
            var logicalOrItem = GetOrCreateItem(metadataSearchGroup, "inclusiveOr", "inclusiveOr", true);
            var searchErrorItem = GetOrCreateItem(metadataSearchGroup, "searchError", "searchError", true);
            var searchTimeOutItem = GetOrCreateItem(metadataSearchGroup, "searchTimeOut", "searchTimeOut", true);
            var sortTitleItem = GetOrCreateItem(metadataSearchGroup, "sort", "Label for sorting selection", true);
            var groupTitleItem = GetOrCreateItem(metadataSearchGroup, "group", "Label for grouping selection", true);
            var groupSelectAllItem = GetOrCreateItem(metadataSearchGroup, "selectAllLabel", "selectAllLabel", true);
            var groupFilterLabelItem = GetOrCreateItem(metadataSearchGroup, "filtersLabel", "filtersLabel", true);
            // Both threshold items carry a {0} placeholder in their labels, so the two messages
            // differ only in which filter they announce.
            var thresholdMessageAlertMetadataTypeItem = GetOrCreateItem(metadataSearchGroup, "thresholdSearchResultAlertMessageForMetadataType", "threshold Search Result Alert Message on metadata ype", true);
            var thresholdMessageAlertRatingItem = GetOrCreateItem(metadataSearchGroup, "thresholdSearchResultAlertMessageForRating", "threshold Search Result Alert Message on rating", true);
            var searchSuggestionInProgressItem = GetOrCreateItem(metadataSearchGroup, "searchSuggestionInProgressLabel", "message Search Suggestion in progress", true);
            var displaySearchSuggestionButtonLabelItem = GetOrCreateItem(metadataSearchGroup, "displaySearchSuggestionButtonLabel", "display Search Suggestion Button Label", true);
            var errorNotificationSuggestionSearchItem = GetOrCreateItem(metadataSearchGroup, "errorNotificationSuggestionSearch", "errorNotificationSuggestionSearch", true);
            var errorNotificationDisplaySuggestionResultItem = GetOrCreateItem(metadataSearchGroup, "errorNotificationDisplaySuggestionResult", "errorNotificationDisplaySuggestionResult", true);
            var noSuggestionFoundMessageItem = GetOrCreateItem(metadataSearchGroup, "noSuggestionFoundMessage", "noSuggestionFoundMessage", true);
            // Distinct from searchEmptyResultsMessage above: its labels speak of no exact results,
            // while the other's say no metadata was found.
            var searchEmptyResultsMessageForExtensionItem = GetOrCreateItem(metadataSearchGroup, "searchEmptyResultsMessageForExtension", "search empty results message for extension", true);
            var searchDisplayMoreItem = GetOrCreateItem(metadataSearchGroup, "displayMoreLabel", "displayMoreLabel",true);

            // Kept apart from the batch above but still declared before both label blocks, each of
            // which uses it as its final entry.
            var tooltipAiSearchOnErrorMessageItem = GetOrCreateItem(metadataSearchGroup, "tooltipAiSearchOnErrorMessage", "Message for tooltip when Ai Search is on error", true);
                

            // Labels
            // Search label
            GetOrCreateLabel(searchLabelItem, _french, "CalreVik - Recherche", false);
            // The 2 and 125 limits exist only as text in this label and its English twin; if the
            // limits change, both strings must be edited together, since nothing here ties them to
            // a value.
            GetOrCreateLabel(searchMinLengthErrorMessageItem, _french, "Vous devez saisir entre 2 et 125 caractères pour effectuer la recherche", false);
            GetOrCreateLabel(searchPlaceholderMessageItem, _french, "Que recherchez-vous ?", false);
            GetOrCreateLabel(aiSearchTooltipLabelItem, _french, "Recherche IA", false);
            GetOrCreateLabel(searchEmptyResultsMessageItem, _french, "Aucune métadonnée trouvée", false);
            // Ends with a trailing space, as does the English "Search for: ", so text placed right
            // after it stays separated.
            GetOrCreateLabel(searchOriginalTextItem, _french, "Recherche de : ", false);
            GetOrCreateLabel(searchAllResultsItem, _french, "Tous", false);
            // {0} is a composite format placeholder; filled by string.Format with 12 it gives
            // "Résultats (12)", and the English label gives "Results (12)".
            GetOrCreateLabel(resultTextItem, _french, "Résultats ({0})", false);
            GetOrCreateLabel(searchMoreBtnLabelItem, _french, "Rechercher sur tous les champs", false);
            GetOrCreateLabel(searchMainLabelBtnLabelItem, _french, "Rechercher sur les noms", false);
            GetOrCreateLabel(suggestionResultTextItem, _french, "Suggestions", false);
            GetOrCreateLabel(aiSuggestionResultTextItem, _french, "Suggestions IA", false);
            GetOrCreateLabel(exactResultTextItem, _french, "Résultats exacts", false);
            GetOrCreateLabel(metadataFieldsTitleItem, _french, "Types de métadonnées / Champs", false);
            GetOrCreateLabel(metadataTypeTitleItem, _french, "Types", false);
            GetOrCreateLabel(metadataTypeMetadataCategoryTitleItem, _french, "Types de métadonnées", false);
            GetOrCreateLabel(rolesDomainTitleItem, _french, "Domaines / Rôles", false);
            GetOrCreateLabel(rolesTitleItem, _french, "Domaines", false);
            // Tags, Suggestions and Technologies read the same in both languages yet still get one
            // label per language here, keeping the two blocks the same length.
            GetOrCreateLabel(tagsTitleItem, _french, "Tags", false);
            GetOrCreateLabel(rankingTitleItem, _french, "Classification", false);
            GetOrCreateLabel(technologiesTitleItem, _french, "Technologies", false);
            GetOrCreateLabel(undefinedItem, _french, "Non défini", false);
            GetOrCreateLabel(statesWorkflowTitleItem, _french, "Workflows / États", false);
            // The labels for full text, contains, case sensitive and starts with follow the same
            // order here as in the item declarations.
            GetOrCreateLabel(fullTextOptionItem, _french, "Mot entier", false);
            GetOrCreateLabel(containsSearchOptionItem, _french, "Contenant", false);
            GetOrCreateLabel(caseSensitiveOptionItem, _french, "Respecter la casse", false);
            GetOrCreateLabel(startsWithSearchItem, _french, "Commençant par", false);
            GetOrCreateLabel(searchOptionsItem, _french, "Options de recherche", false);
            GetOrCreateLabel(searchModeItem, _french, "Mode de recherche", false);
            GetOrCreateLabel(phraseModeItem, _french, "Options de phrase", false);
            GetOrCreateLabel(phraseSplitItem, _french, "Mots séparés", false);
            GetOrCreateLabel(phraseExactItem, _french, "Phrase exacte", false);
            GetOrCreateLabel(metadataPerPagesItem, _french, "Métadonnées par page", false);
            // Three placeholders: filled with 1, 20 and 57 this reads "1 - 20 sur 57 métadonnées",
            // and the English one "1 - 20 of 57 metadata"; string.Format with fewer than three
            // arguments throws FormatException.
            GetOrCreateLabel(metadataIndexesItem, _french, "{0} - {1} sur {2} métadonnées", false);
            GetOrCreateLabel(logicalAndItem, _french, "Contient tous les mots", false);
            GetOrCreateLabel(logicalOrItem, _french, "Contient au moins un mot", false);
            GetOrCreateLabel(searchErrorItem, _french, "Une erreur est survenue pendant la recherche.", false);
            // The timeout message asks the user to refine the search, which sets it apart from the
            // generic searchError message just above it.
            GetOrCreateLabel(searchTimeOutItem, _french, "Le délai de réponse de la recherche est dépassé. Veuillez affiner votre recherche.", false);
            GetOrCreateLabel(sortTitleItem, _french, "Tri", false);
            GetOrCreateLabel(groupTitleItem, _french, "Regroupement", false);
            GetOrCreateLabel(groupSelectAllItem, _french, "Tout", false);
            GetOrCreateLabel(groupFilterLabelItem, _french, "Filtres", false);
            // Filled with 500, this gives "Plus de 500 résultats ont été trouvés..."; the rating
            // variant below uses the same {0} slot.
            GetOrCreateLabel(thresholdMessageAlertMetadataTypeItem, _french, "Plus de {0} résultats ont été trouvés. Un filtre sur les types de métadonnée a été appliqué.", false);
            GetOrCreateLabel(thresholdMessageAlertRatingItem, _french, "Plus de {0} résultats ont été trouvés. Un filtre sur la classification a été appliqué.", false);
            // The suggestion status and error items are separate from the AI tooltip error, which
            // has its own item and its own label at the end of each block.
            GetOrCreateLabel(searchSuggestionInProgressItem, _french, "Suggestions en cours de récupération", false);
            GetOrCreateLabel(displaySearchSuggestionButtonLabelItem, _french, "Afficher les suggestions", false);
            GetOrCreateLabel(errorNotificationSuggestionSearchItem, _french, "Une erreur est survenue lors de la recherche des suggestions", false);
            GetOrCreateLabel(errorNotificationDisplaySuggestionResultItem, _french, "Une erreur est survenue lors de l'affichage des suggestions", false);
            GetOrCreateLabel(noSuggestionFoundMessageItem, _french, "Aucune suggestion n'a été trouvée", false);
            GetOrCreateLabel(searchEmptyResultsMessageForExtensionItem, _french, "Aucun résultat exact trouvé", false);
            GetOrCreateLabel(searchDisplayMoreItem, _french, "Afficher plus", false);
            // Ends the French block; the English block below lists the same 52 items, giving one
            // label per item per language in this method.
            GetOrCreateLabel(tooltipAiSearchOnErrorMessageItem, _french, "Une erreur est survenue lors de la recherche IA", false);


            // === Anglais===
            GetOrCreateLabel(searchLabelItem, _english, "CalreVik - Search", false);
            // Starts the English block, which walks the items in the same order as the French
            // block, so a missing or extra line is easy to spot by comparing positions.
            GetOrCreateLabel(searchMinLengthErrorMessageItem, _english, "You must enter between 2 and 125 characters to perform the search", false);
            GetOrCreateLabel(searchPlaceholderMessageItem, _english, "What are you looking for?", false);
            GetOrCreateLabel(aiSearchTooltipLabelItem, _english, "AI Search", false);
            GetOrCreateLabel(searchEmptyResultsMessageItem, _english, "No metadata found", false);
            GetOrCreateLabel(searchOriginalTextItem, _english, "Search for: ", false);
            GetOrCreateLabel(searchAllResultsItem, _english, "All", false);
            GetOrCreateLabel(resultTextItem, _english, "Results ({0})", false);
            GetOrCreateLabel(searchMoreBtnLabelItem, _english, "Search on all fields", false);
            GetOrCreateLabel(searchMainLabelBtnLabelItem, _english, "Search on names", false);
            GetOrCreateLabel(suggestionResultTextItem, _english, "Suggestions", false);
            GetOrCreateLabel(aiSuggestionResultTextItem, _english, "AI Suggestions", false);
            GetOrCreateLabel(exactResultTextItem, _english, "Exact results", false);
            GetOrCreateLabel(metadataFieldsTitleItem, _english, "Metadata types / Fields", false);
            GetOrCreateLabel(metadataTypeTitleItem, _english, "Types", false);
            GetOrCreateLabel(metadataTypeMetadataCategoryTitleItem, _english, "Metadata types ", false);
            GetOrCreateLabel(rolesDomainTitleItem, _english, "Domains / Roles", false);
            GetOrCreateLabel(rolesTitleItem, _english, "Domains", false);
            GetOrCreateLabel(tagsTitleItem, _english, "Tags", false);
            GetOrCreateLabel(rankingTitleItem, _english, "Ranking", false);
            GetOrCreateLabel(technologiesTitleItem, _english, "Technologies", false);
            GetOrCreateLabel(undefinedItem, _english, "Undefined", false);
            GetOrCreateLabel(statesWorkflowTitleItem, _english, "Workflows / States", false);
            GetOrCreateLabel(fullTextOptionItem, _english, "Full text", false);
            GetOrCreateLabel(containsSearchOptionItem, _english, "Contains", false);
            GetOrCreateLabel(caseSensitiveOptionItem, _english, "Case sensitive", false);
            GetOrCreateLabel(startsWithSearchItem, _english, "Starts with", false);
            GetOrCreateLabel(searchOptionsItem, _english, "Search options", false);
            GetOrCreateLabel(searchModeItem, _english, "Search mode", false);
            GetOrCreateLabel(phraseModeItem, _english, "Phrase options", false);
            GetOrCreateLabel(phraseSplitItem, _english, "Split words", false);
            GetOrCreateLabel(phraseExactItem, _english, "Exact phrase", false);
            GetOrCreateLabel(metadataPerPagesItem, _english, "Metadata per page", false);
            // Keeps {0}, {1} and {2} as the French label does; when formatted, a missing index
            // just omits that value, while an index beyond the arguments given makes string.Format
            // throw FormatException.
            GetOrCreateLabel(metadataIndexesItem, _english, "{0} - {1} of {2} metadata", false);
            GetOrCreateLabel(logicalAndItem, _english, "Contains all words", false);
            GetOrCreateLabel(logicalOrItem, _english, "Contains at least one word", false);
            GetOrCreateLabel(searchErrorItem, _english, "An error occurred during ur search.", false);
            GetOrCreateLabel(searchTimeOutItem, _english, "The search response time has expired. Please refine ur search.", false);
            GetOrCreateLabel(sortTitleItem, _english, "Sort", false);
            GetOrCreateLabel(groupTitleItem, _english, "Grouping", false);
            GetOrCreateLabel(groupSelectAllItem, _english, "All", false);
            GetOrCreateLabel(groupFilterLabelItem, _english, "Filters", false);
            // Filled with 500, this reads "More than 500 results were found. A filter on metadata
            // types has been applied."
            GetOrCreateLabel(thresholdMessageAlertMetadataTypeItem, _english, "More than {0} results were found. A filter on metadata types has been applied.", false);
            GetOrCreateLabel(thresholdMessageAlertRatingItem, _english, "More than {0} results were found. A filter on rating has been applied.", false);
            GetOrCreateLabel(searchSuggestionInProgressItem, _english, "Suggestion recovery in progress", false);
            GetOrCreateLabel(displaySearchSuggestionButtonLabelItem, _english, "Show suggestions", false);
            GetOrCreateLabel(errorNotificationSuggestionSearchItem, _english, "An error occurred while searching for suggestions", false);
            GetOrCreateLabel(errorNotificationDisplaySuggestionResultItem, _english, "An error occurred while displaying suggestions", false);
            GetOrCreateLabel(noSuggestionFoundMessageItem, _english, "No suggestions found", false);
            GetOrCreateLabel(searchEmptyResultsMessageForExtensionItem, _english, "No exact results found", false);
            GetOrCreateLabel(searchDisplayMoreItem, _english, "Show more", false);
            // Final label; together with its French counterpart it completes the pair for the item
            // declared last.
            GetOrCreateLabel(tooltipAiSearchOnErrorMessageItem, _english, "An error occurred during the AI \u200B\u200Bsearch", false);
        }
    }
}
