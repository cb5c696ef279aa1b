/*
 * Seeds the translation data for the impact-analysis screen: one group record keyed
 * "UI.AdvancedModule.ImpactAnalysis", a set of item records under it, and a French and an English
 * label for each item. All of the work happens in two phases inside one private method. First,
 * every GetOrCreateItem call receives the group record returned at the start, and each result is
 * held in a local variable. Then every GetOrCreateLabel call receives one of those item records
 * together with the _french or _english field. Items must exist before any label that refers to
 * them, but the order of labels within a language section is free.
 */
using System;
using System.Linq;
using CalreVik.Contracts;
using CalreVik.DAL.Model;
using CalreVik.Framework.ImpactAnalysis;
using Microsoft.EntityFrameworkCore;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public partial class TranslationsSeeding : TranslationSeedingBase
    {
/// <summary>
/// Builds the impact-analysis group, its items and their labels. The method is void, so its only
/// results are the records handled by the GetOrCreate calls it makes. The locals declared in the
/// first phase exist only to carry each item record down to its two label calls. Adding a text
/// means one GetOrCreateItem call plus one GetOrCreateLabel call per language. An item declared
/// here with no label calls would get no text from this method.
/// </summary>
private void UIAdvancedModuleImpactAnalysis()
{
    // The group key is the second argument. The record returned here is the first argument of
    // every item call below, so all items in this method are tied to this one group. The third
    // argument is a readable description, and the fourth is true, as it is for every item call in
    // the method. _keyedElementsType is a field of the class, passed through unchanged.
    TranslationGroupsRecord translationGroupAdvancedModuleImpactAnalysis = GetOrCreateGroup("UI.AdvancedModule.ImpactAnalysis", "Impact analysis view", _keyedElementsType, true);
    
    // Each item call takes the parent group, the key as second argument, a description as third
    // and true as fourth. The key, not the variable name, is the string being seeded. Here the
    // variable is named after metadata-type selection while its key is "selectionTitle", and its
    // labels read as the selection page title. Renaming a variable only affects this method, while
    // editing a key string changes what is seeded.
    TranslationItemsRecord translationItemSelectMetadataType = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "selectionTitle", "Impact analysis selection page title", true);
    TranslationItemsRecord translationItemImpactAnalysisTitle = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "title", "Impact analysis page title", true);
    TranslationItemsRecord translationItemNewImpactAnalysis = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "btnNewImpactAnalysis", "Button label to start a new impact analysis", true);
    TranslationItemsRecord translationItemErase = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "erase", "Erase selection", true);
    // The variable name has an extra lowercase l after "Item" and stands as written, since both
    // label sections refer to it by this exact name. In both languages the left and right delete
    // items receive upstream and downstream wording. So in the seeded text "left" maps to upstream
    // and "right" maps to downstream.
    TranslationItemsRecord translationItemlLeftDelete = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "leftDelete", "Delete on the left label", true);
    TranslationItemsRecord translationItemRightDelete = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "rightDelete", "Delete on the right label", true);
    
    // Button labels start here, and each description names the button the item is for. The texts
    // seeded later are short verbs or nouns such as "Reorganize", "Add" and "Import".
    TranslationItemsRecord translationItemDetailedSheet = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "detailedSheet", "Label for detailed sheet button", true);
    TranslationItemsRecord translationItemReorganize = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "reorganize", "Label for reorganize button", true);
    TranslationItemsRecord translationItemAddNode = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "addNode", "Label to add new node button", true);
    TranslationItemsRecord translationItemImportMetadata = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "importMetadata", "Label to import metadata button", true);
    // Show and hide are two separate items rather than one toggled text. Each gets its own labels:
    // "Afficher propriétés"/"Show properties" and "Masquer propriétés"/"Hide properties".
    TranslationItemsRecord translationItemShowPropertiesView = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "showPropertiesView", "Label to show properties view button", true);
    TranslationItemsRecord translationItemHidePropertiesView = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "hidePropertiesView", "Label to hide properties view button", true); 
    
    // These three items name creation and import actions for single metadata and associations.
    // Their texts ("New metadata", "Import metadata", "New association") are longer than those of
    // the addNode and importMetadata items above, whose labels are just "Add" and "Import".
    TranslationItemsRecord translationItemNewMetadataInstance = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "newMetadataInstance", "Label to create new metadata", true);
    TranslationItemsRecord translationItemImportMetadataInstance = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "importMetadataInstance", "Label to import metadata", true);
    TranslationItemsRecord translationItemNewAssociationInstance = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "newAssociationInstance", "Label for create new association", true);

    // Load, save and details items for stored analyses. Their labels are seeded further down in a
    // different order from this declaration order. That is harmless, because each label call is
    // given the item record itself.
    TranslationItemsRecord translationItemLoadImpactAnalysis = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "loadImpactAnalysis", "Label to load an impact analysis", true);
    TranslationItemsRecord translationItemSaveImpactAnalysis = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "saveImpactAnalysis", "Label to save an impact analysis", true);
    TranslationItemsRecord translationItemDetailsImpactAnalysis = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "detailsImpactAnalysis", "Label details button an impact analysis", true);

    // Items for the list of stored analyses: an empty-list message, the published and personal
    // list headings, the name field, the view count, last seen and publication.
    // descriptionImpactAnalysis is described as a description, but both languages label it as the
    // analysis name.
    TranslationItemsRecord translationItemNoImpactAnalysisLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "noImpactAnalysisFound", "Label no impact analysis found", true);
    TranslationItemsRecord translationItemAllImpactAnalysisPublishedLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "allImpactAnalysisPublished", "Label all impact analysis published", true);
    TranslationItemsRecord translationItemMyImpactAnalysisLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "myImpactAnalysis", "Label my impact analysis", true);
    TranslationItemsRecord translationItemDescriptionImpactAnalysisLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "descriptionImpactAnalysis", "Description of the impact analysis", true);
    TranslationItemsRecord translationItemNumberOfViewLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "numberOfViews", "Number of view label", true);
    TranslationItemsRecord translationItemLastSeenLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "lastSeen", "Last seen label", true);
    TranslationItemsRecord translationItemPublishImpactAnalysis = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "publishImpactAnalysis", "Publish the impact analysis", true);

    // For these three items the description repeats the key instead of explaining it. The first
    // description ends in "Exists" while its key ends in "Exist". The labels seeded below give the
    // three cases: the analysis is missing or deleted, the analysis is not published, or its
    // starting metadata is not accessible.
    TranslationItemsRecord translationItemImpactAnalysisNotExistItem = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "impactAnalysisNotExist", "impactAnalysisNotExists", true);
    TranslationItemsRecord translationItemImpactAnalysisNotAccessibleItem = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "impactAnalysisNotAccessible", "impactAnalysisNotAccessible", true);
    TranslationItemsRecord translationItemImpactAnalysisMetadataNotAccessibleItem = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "impactAnalysisMetadataNotAccessible", "impactAnalysisMetadataNotAccessible", true);

    // Generic save and save-as button items, separate from saveImpactAnalysis above. They are
    // seeded as "Enregistrer"/"Save" and "Enregistrer sous"/"Save as".
    TranslationItemsRecord translationItemSaveButton = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "saveButton", "save button label", true);
    TranslationItemsRecord translationItemSaveAsButton = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "saveAsButton", "save as button label", true);

    // Items for the settings panel follow: domain and metadata-type selectors, depth settings with
    // tooltips, and headings. domain and domains are separate items, with singular and plural
    // texts in each language.
    TranslationItemsRecord translationItemImpactAnalysisDomain = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "domain", "Label for domain", true);
    TranslationItemsRecord translationItemImpactAnalysisDomains = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "domains", "Label for domains selection", true);
    TranslationItemsRecord translationItemImpactAnalysisTypeOfMetadata = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "metadataType", "Label for type of metadata", true);
    TranslationItemsRecord translationItemImpactAnalysisTypeOfMetadataInstance = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "metadataInstance", "Label for metadata instance", true);
    TranslationItemsRecord translationItemImpactAnalysisAssociationLinkType = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "associationLinkType", "Label for type of assocation", true);
    // A setting that shows a tooltip has a second item whose key adds the suffix "Tooltip". The
    // two items of a pair are seeded independently, so giving another setting a tooltip means
    // adding its own item and two more label calls.
    TranslationItemsRecord translationItemLabelForDefaultDeployment = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "defaultDeployment", "Label for default deployment", true);
    TranslationItemsRecord translationItemLabelForDefaultDeploymentTooltip = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "defaultDeploymentTooltip", "Label for default deployment tooltip", true);
    TranslationItemsRecord translationItemLabelForDeploymentOnClick = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "deploymentOnClick", "Label for deployment on click", true);
    TranslationItemsRecord translationItemLabelForDeploymentOnClickTooltip = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "deploymentOnClickTooltip", "Label for deployment on click tooltip", true);
    // The limitChildren key is described as nodes per block and labelled that way in both
    // languages. Its tooltip text says the number applies when a metadata is strongly linked.
    TranslationItemsRecord translationItemLabelForLimitChildren = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "limitChildren", "Label for node per bloc", true);
    TranslationItemsRecord translationItemLabelForLimitChildrenTooltip = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "limitChildrenTooltip", "Label for node per bloc tooltip", true);
    TranslationItemsRecord translationItemImpactAnalysisParameters = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "parameters", "Label for parameter", true);
    // settingImpactAnalysis is the settings title, and modelLabel is a plain "Model" label.
    // loadingSettings is the text whose labels, in both languages, end with an ellipsis while the
    // configuration loads.
    TranslationItemsRecord translationItemImpactAnalysisSettings = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "settingImpactAnalysis", "Label for impact analysis settings", true);
    TranslationItemsRecord translationItemImpactAnalysisLoadingSettings = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "loadingSettings", "Label for loading settings", true);
    TranslationItemsRecord translationItemImpactAnalysisModel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "modelLabel", "Label for model", true);

    // This item's text is a format pattern: both the French and the English label contain the
    // placeholders {0} and {1}, in that order. An edited translation should keep both
    // placeholders, so that the same two values can still be placed into either language's text.
    TranslationItemsRecord translationItemImpactAnalysisAssociationAlreadyExist = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "alreadyExistAssociation", "Notification message association already exists", true);

    // Legend items start here. They mix category headings (legendCategoryRanking,
    // legendCategoryDataQuality), entries under those headings, and the see-more/see-less texts at
    // the end. Keys such as legendPersonnalData are kept with their spelling, since the key string
    // is what gets seeded.
    TranslationItemsRecord translationItemImpactAnalysisLegendPersonnalData = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "legendPersonnalData", "Personnal data item in legend", true);
    TranslationItemsRecord translationItemImpactAnalysisLegendKpiData = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "legendKpiData", "Kpi data item in legend", true);
    TranslationItemsRecord translationItemImpactAnalysisLegendReferenceData = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "legendReferenceData", "Reference data item in legend", true);
    // legendCategoryRanking and the legendRanking item below are two items with identical texts in
    // each language: "Classification" in French, "Ranking" in English. Changing the label of one
    // does not change the other.
    TranslationItemsRecord translationItemImpactAnalysisLegendCategoryRanking = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "legendCategoryRanking", "Ranking category in legend", true);
    TranslationItemsRecord translationItemImpactAnalysisLegendRanking = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "legendRanking", "Ranking item in legend", true);
    // Gold, silver and bronze ranking entries. Each gets one French and one English label further
    // down.
    TranslationItemsRecord translationItemImpactAnalysisLegendGoldRanking = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "legendGoldRanking", "Gold ranking item in legend", true);
    TranslationItemsRecord translationItemImpactAnalysisLegendSilverRanking = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "legendSilverRanking", "Silver ranking item in legend", true);
    TranslationItemsRecord translationItemImpactAnalysisLegendBronzeRanking = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "legendBronzeRanking", "Bronze ranking item in legend", true);
    TranslationItemsRecord translationItemImpactAnalysisLegendAssociationToDisplay = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "legendAssociationToDisplay", "Association to display item in legend", true);
    // A data-quality heading followed by three entries. Their keys use OK, Warn and KO, and the
    // seeded texts are success, warning and failure in each language.
    TranslationItemsRecord translationItemImpactAnalysisLegendCategoryDataQuality = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "legendCategoryDataQuality", "Data quality category in legend", true);
    TranslationItemsRecord translationItemImpactAnalysisLegendOKDataQuality = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "legendOKDataQuality", "Data quality OK item in legend", true);
    TranslationItemsRecord translationItemImpactAnalysisLegendWarnDataQuality = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "legendWarnDataQuality", "Data quality warning item in legend", true);
    TranslationItemsRecord translationItemImpactAnalysisLegendKODataQuality = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "legendKODataQuality", "Data quality failed item in legend", true);
    // SeeMore and SeeLess are two separate items for the expand and collapse texts of the legend
    // ("Plus d'infos"/"More info" and "Moins d'infos"/"Less info").
    TranslationItemsRecord translationItemImpactAnalysisLegendSeeMore = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "legendSeeMore", "Label to deploy more information in legend", true);
    TranslationItemsRecord translationItemImpactAnalysisLegendSeeLess = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "legendSeeLess", "Label to reply some information in legend", true);

    // Export format items whose labels are the same format name in both languages (SVG, PDF,
    // Excel). Each language still gets its own label call, so either one can be changed alone.
    TranslationItemsRecord translationItemSaveAsSvg = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "saveAsSvg", "Save as svg", true);
    TranslationItemsRecord translationItemSaveAsPdf = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "saveAsPdf", "Save as pdf", true);
    TranslationItemsRecord translationItemSaveAsExcel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "saveAsExcel", "Save as excel", true);

    // Confirm-button items for the static and dynamic analysis modes. Static is labelled
    // "Standard" in both languages. Dynamic is "Evolutif" in French and "Scalable" in English.
    TranslationItemsRecord translationItemImpactAnalysisConfirmButtonStatic = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "confirmButtonStatic", "confirm button label for static impact analysis", true);
    TranslationItemsRecord translationItemImpactAnalysisConfirmButtonDynamic = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "confirmButtonDynamic", "confirm button label for dynamic impact analysis", true);

    // Notification items: a generic retry message, then three messages about a loaded diagram.
    // They cover metadata that is not accessible with the selected roles, metadata that was
    // deleted, and associations that were deleted.
    TranslationItemsRecord translationItemRetryActionNotification = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "retryActionNotification", "retry action message notification", true);
    TranslationItemsRecord translationItemMetadataNoAccessAfterLoadNotification = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "metadataNoAccessAfterLoadNotification", "metadata no access after loading diagram notification", true);
    TranslationItemsRecord translationItemMetadataDeletedAfterLoadNotification = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "metadataDeletedAfterLoadNotification", "metadata deleted after loading diagram notification", true);
    TranslationItemsRecord translationItemAssociationDeletedAfterLoadNotification = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "associationDeletedAfterLoadNotification", "association deleted after loading diagram notification", true);
    
    // Labels for the two ends of a new association, seeded as Origine/Destination in French and
    // From/To in English.
    TranslationItemsRecord translationItemLabelForNewAssociationFrom = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "newAssociationFrom", "label for the new association from", true);
    TranslationItemsRecord translationItemLabelForNewAssociationTo = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "newAssociationTo", "label for the new association to", true);

    // Notification for metadata that cannot be associated. French is "Impossible d'associer les
    // métadonnées" and English is "Unable to associate metadata".
    TranslationItemsRecord translationItemNoAssociableMetadata = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "noAssociableMetadata", "notification no associable metadata", true);

    // Result messages for saving, updating and deleting an analysis: one success item and one
    // error item per operation, plus a general error item. Their labels name the impact analysis
    // explicitly in both languages.
    TranslationItemsRecord translationItemAddSuccessLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "addSuccess", "add Success", true);
    TranslationItemsRecord translationItemAddErrorLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "addError", "add Error", true);
    TranslationItemsRecord translationItemUpdateSuccessLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "updateSuccess", "update Success", true);
    TranslationItemsRecord translationItemUpdateErrorLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "updateError", "update Error", true);
    TranslationItemsRecord translationItemDeleteSuccessLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "deleteSuccess", "delete Success", true);
    TranslationItemsRecord translationItemDeleteErrorLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "deleteError", "delete Error", true);
    TranslationItemsRecord translationItemErrorLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "error", "error", true);

    // Two access-denied items: one where access is blocked by the user's roles, one where it is
    // blocked by the metadata's workflow state. The second key begins with a capital A, unlike the
    // other keys in this method, and is seeded exactly as written.
    TranslationItemsRecord translationItemAccessDeniedFromMetadataTypeLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "accessDeniedFromMetadataType", "access denied for metadata from metadata type", true);
    TranslationItemsRecord translationItemAccessDeniedFromWorkflowStateLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "AccessDeniedFromWorkflowState", "access denied for metadata from workflow state", true);

    // Body text of the confirmation shown before deleting a stored analysis. Both languages phrase
    // it as a question ending in " ?".
    TranslationItemsRecord translationItemContentConfirmDeleteInstanceLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "contentConfirmDeleteImpactAnalysisInstance", "content confirm delete impact analysis instance", true);

    // Context-menu items for annotations and logical groups: annotate, create an empty group,
    // regroup, add to a group, edit appearance, ungroup and exclude nodes. The next two items hold
    // the default texts for a new annotation and a new group.
    TranslationItemsRecord translationItemContextMenuLabelAnnotateMetadata = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "addAnnotationContextMenuLabel", "context menu label for add annotation for impact analysis", true);
    TranslationItemsRecord translationItemContextMenuLabelAddNewGroup = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "createLogicalGroupContextMenuLabel", "context menu label for add new empty logical group for impact analysis", true);
    TranslationItemsRecord translationItemContextMenuLabelAddGroup = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "regroupContextMenuLabel", "context menu label for add logical group for impact analysis", true);
    TranslationItemsRecord translationItemContextMenuLabelAddToGroup = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "addToGroupContextMenuLabel", "context menu label for add node to logical group for impact analysis", true);
    // editAppearanceContextMenuLabel gets "Affichage"/"Display", the same words as
    // tabLabelForDisplayParameters further down. They are still two separate items, so their texts
    // can differ later.
    TranslationItemsRecord translationItemContextMenuLabelEditAppearance = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "editAppearanceContextMenuLabel", "context menu label for the appearance of logical group for impact analysis", true);
    TranslationItemsRecord translationItemContextMenuLabelUnGroup = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "ungroupContextMenuLabel", "context menu label for ungroup for impact analysis", true);
    TranslationItemsRecord translationItemContextMenuLabelExcludeNodesFromGroup = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "excludeNodesFromGroupContextMenuLabel", "context menu label for exclude nodes from logical group for impact analysis", true);
    TranslationItemsRecord translationItemDefaultAnnotationContentMessage = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "defaultAnnotationContentMessage", "default annotation message for impact analysis", true);
    TranslationItemsRecord translationItemDefaultLogicalGroupName = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "defaultLogicalGroupName", "default logical group name for impact analysis", true);
    // Items for the pop-in that edits a group's appearance: its title; the background colour, text
    // position and font size selectors; and the three font size choices small, medium and large.
    TranslationItemsRecord translationItemTitlesPopinEditAppearance = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "popinEditAppearanceTitle", "title of popin to edit appearance of group for impact analysis", true);
    TranslationItemsRecord translationItemPopinColorChooserLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "popinColorChooserLabel", "label for background color chooser for impact analysis", true);
    TranslationItemsRecord translationItemPopinFontSizeSelectorLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "popinFontSizeSelectorLabel", "label for font size selector for impact analysis", true);
    TranslationItemsRecord translationItemPopinTextPositionSelectorLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "popinTextPositionSelectorLabel", "label for text position selector for impact analysis", true);
    TranslationItemsRecord translationItemPopinFontSizeSmallLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "popinFontSizeSmallLabel", "label for small font size for impact analysis", true);
    TranslationItemsRecord translationItemPopinFontSizeMediumLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "popinFontSizeMediumLabel", "label for medium font size for impact analysis", true);
    TranslationItemsRecord translationItemPopinFontSizeLargeLabel = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "popinFontSizeLargeLabel", "label for large font size for impact analysis", true);

    // Tab labels for the parameter view. The domains tab uses the same wording as the domains item
    // above ("Domaines"/"Domains") but is a separate item.
    TranslationItemsRecord translationItemTabLabelForDomainsParameters = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "tabLabelForDomainsParameters", "Tab label for domains parameters for impact analysis", true);
    TranslationItemsRecord translationItemTabLabelForMetadataTypesParameters = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "tabLabelForMetadataTypesParameters", "Tab label for metadata types parameters for impact analysis", true);
    TranslationItemsRecord translationItemTabLabelForDisplayParameters = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "tabLabelForDisplayParameters", "Tab label for display parameters for impact analysis", true);
    
    // Heading for the setting that controls how labels on associations are displayed. The five
    // items after it are the choices for that setting.
    TranslationItemsRecord translationItemLabelForDisplayLinkLabelParameter = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, "displayLinkLabelParameterLabel", "label for display link label parameter for impact analysis", true);
    // The key is built from an enum member name. Enum.GetName returns the member's name, so for
    // OnHover the key is "labelForLinkLabelDisplayMode_OnHover". Renaming the enum member changes
    // this key, and removing it stops this line from compiling. All five mode items share one
    // description, so only the key suffix tells them apart.
    TranslationItemsRecord translationItemLabelForDisplayLinkLabelDisplayModeOnHover = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, $"labelForLinkLabelDisplayMode_{Enum.GetName(typeof(LinkLabelDisplayModeImpactAnalysisEnum), LinkLabelDisplayModeImpactAnalysisEnum.OnHover)}", "label for display link label mode parameter for impact analysis", true);
    TranslationItemsRecord translationItemLabelForDisplayLinkLabelDisplayModeAlways = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, $"labelForLinkLabelDisplayMode_{Enum.GetName(typeof(LinkLabelDisplayModeImpactAnalysisEnum), LinkLabelDisplayModeImpactAnalysisEnum.Always)}", "label for display link label mode parameter for impact analysis", true);
    // Same pattern for Never: the key becomes "labelForLinkLabelDisplayMode_Never", and its labels
    // are "Jamais" and "Never".
    TranslationItemsRecord translationItemLabelForDisplayLinkLabelDisplayModeNever = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, $"labelForLinkLabelDisplayMode_{Enum.GetName(typeof(LinkLabelDisplayModeImpactAnalysisEnum), LinkLabelDisplayModeImpactAnalysisEnum.Never)}", "label for display link label mode parameter for impact analysis", true);
    TranslationItemsRecord translationItemLabelForDisplayLinkLabelDisplayModeBottom = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, $"labelForLinkLabelDisplayMode_{Enum.GetName(typeof(LinkLabelDisplayModeImpactAnalysisEnum), LinkLabelDisplayModeImpactAnalysisEnum.Bottom)}", "label for display link label mode parameter for impact analysis", true);
    // NameInstance gives the key "labelForLinkLabelDisplayMode_NameInstance", labelled "Nom de
    // l'instance" and "Instance name". Only the five members named in these lines get an item. A
    // further member added to the enum would get no key or label from this method.
    TranslationItemsRecord translationItemLabelForDisplayLinkLabelDisplayModeNameInstance = GetOrCreateItem(translationGroupAdvancedModuleImpactAnalysis, $"labelForLinkLabelDisplayMode_{Enum.GetName(typeof(LinkLabelDisplayModeImpactAnalysisEnum), LinkLabelDisplayModeImpactAnalysisEnum.NameInstance)}", "label for display link label mode parameter for impact analysis", true);
    
    // French
    GetOrCreateLabel(translationItemSelectMetadataType, _french, "Sélection des types de métadonnées", false);
    // Each label call takes an item record from above, the language field, the text, and false as
    // fourth argument; false is passed in every label call in the method. The French section
    // follows declaration order only loosely. This has no effect, because each call names its item
    // record directly.
    GetOrCreateLabel(translationItemImpactAnalysisTitle, _french, "Analyse d'impact", false);
    GetOrCreateLabel(translationItemNewImpactAnalysis, _french, "Démarrer une nouvelle analyse", false);
    GetOrCreateLabel(translationItemErase, _french, "Effacer", false);
    // The left and right delete items get "amont" and "aval" here. This matches the Upstream and
    // Downstream wording of the same items in the English section.
    GetOrCreateLabel(translationItemlLeftDelete, _french, "Suppression amont", false);
    GetOrCreateLabel(translationItemRightDelete, _french, "Suppression aval", false);
    GetOrCreateLabel(translationItemDetailedSheet, _french, "Fiche détaillée", false);
    GetOrCreateLabel(translationItemReorganize, _french, "Réorganiser", false);
    GetOrCreateLabel(translationItemAddNode, _french, "Ajouter", false);
    GetOrCreateLabel(translationItemImportMetadata, _french, "Importer", false);
    GetOrCreateLabel(translationItemShowPropertiesView, _french, "Afficher propriétés", false);
    GetOrCreateLabel(translationItemHidePropertiesView, _french, "Masquer propriétés", false);
    GetOrCreateLabel(translationItemNewMetadataInstance, _french, "Nouvelle métadonnée", false);
    GetOrCreateLabel(translationItemImportMetadataInstance, _french, "Import métadonnée", false);
    GetOrCreateLabel(translationItemNewAssociationInstance, _french, "Nouvelle association", false);

    // French labels for the settings items. Each tooltip gets a full sentence, while its setting
    // gets a short noun phrase.
    GetOrCreateLabel(translationItemImpactAnalysisDomain, _french, "Domaine", false);
    GetOrCreateLabel(translationItemImpactAnalysisDomains, _french, "Domaines", false);
    GetOrCreateLabel(translationItemImpactAnalysisTypeOfMetadata, _french, "Type de métadonnée", false);
    GetOrCreateLabel(translationItemImpactAnalysisTypeOfMetadataInstance, _french, "Métadonnée", false);
    GetOrCreateLabel(translationItemImpactAnalysisAssociationLinkType, _french, "Type d'association", false);
    GetOrCreateLabel(translationItemLabelForDefaultDeployment, _french, "Profondeur initiale", false);
    GetOrCreateLabel(translationItemLabelForDefaultDeploymentTooltip, _french, "Il s'agit de la profondeur de l'analyse au premier chargement.", false);
    GetOrCreateLabel(translationItemLabelForDeploymentOnClick, _french, "Profondeur du déploiement", false);
    GetOrCreateLabel(translationItemLabelForDeploymentOnClickTooltip, _french, "Il s'agit de la profondeur de l'analyse lors d'un déploiement manuel.", false);
    GetOrCreateLabel(translationItemLabelForLimitChildren, _french, "Nombre de noeuds par bloc", false);
    GetOrCreateLabel(translationItemLabelForLimitChildrenTooltip, _french, "Il s'agit du nombre de noeuds représentés dans un bloc lorsqu'une métadonnée est fortement liée.", false);
    GetOrCreateLabel(translationItemImpactAnalysisParameters, _french, "Paramètres", false);
    GetOrCreateLabel(translationItemImpactAnalysisSettings, _french, "Paramétrage de l'analyse d'impact", false);
    GetOrCreateLabel(translationItemImpactAnalysisLoadingSettings, _french, "Chargement du paramétrage...", false);
    GetOrCreateLabel(translationItemImpactAnalysisModel, _french, "Modèle", false);

    // The placeholders {0} and {1} appear in the same order as in the English label, following
    // "entre" and "et" respectively.
    GetOrCreateLabel(translationItemImpactAnalysisAssociationAlreadyExist, _french, "Une association existe déja entre {0} et {1}", false);

    GetOrCreateLabel(translationItemImpactAnalysisLegendPersonnalData, _french, "Donnée personnelle", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendKpiData, _french, "Kpi", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendReferenceData, _french, "Donnée de référence", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendCategoryRanking, _french, "Classification", false);
    // The gold entry is seeded before legendRanking, out of declaration order. Nothing in this
    // method depends on that order.
    GetOrCreateLabel(translationItemImpactAnalysisLegendGoldRanking, _french, "Or", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendRanking, _french, "Classification", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendSilverRanking, _french, "Argent", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendBronzeRanking, _french, "Bronze", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendAssociationToDisplay, _french, "Existence d'association", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendCategoryDataQuality, _french, "Indicateurs qualité de données", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendOKDataQuality, _french, "Succès", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendWarnDataQuality, _french, "Avertissement", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendKODataQuality, _french, "Échec", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendSeeMore, _french, "Plus d'infos", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendSeeLess, _french, "Moins d'infos", false);
    // The format names are identical to the English ones, but they are still separate per-language
    // labels.
    GetOrCreateLabel(translationItemSaveAsSvg, _french, "SVG", false);
    GetOrCreateLabel(translationItemSaveAsPdf, _french, "PDF", false);
    GetOrCreateLabel(translationItemSaveAsExcel, _french, "Excel", false);

    GetOrCreateLabel(translationItemImpactAnalysisConfirmButtonStatic, _french, "Standard", false);
    // Dynamic mode reads "Evolutif" here. The English label for the same item is "Scalable", while
    // static mode is "Standard" in both languages.
    GetOrCreateLabel(translationItemImpactAnalysisConfirmButtonDynamic, _french, "Evolutif", false);

    GetOrCreateLabel(translationItemRetryActionNotification, _french, "Une erreur est survenue, veuillez réessayer l'action", false);
    // The three load-time notices share one shape: some metadata or associations are not visible,
    // followed by the cause (roles or deletion).
    GetOrCreateLabel(translationItemMetadataNoAccessAfterLoadNotification, _french, "Certaines métadonnées ne pas sont visibles car elles ne sont pas accessibles avec les roles selectionnés", false);
    GetOrCreateLabel(translationItemMetadataDeletedAfterLoadNotification, _french, "Certaines métadonnées ne pas sont visibles car elles ont été supprimées", false);
    GetOrCreateLabel(translationItemAssociationDeletedAfterLoadNotification, _french, "Certaines associations ne pas sont visibles car elles ont été supprimées", false);
    
    GetOrCreateLabel(translationItemLabelForNewAssociationFrom, _french, "Origine", false);
    GetOrCreateLabel(translationItemLabelForNewAssociationTo, _french, "Destination", false);

    // Labels for the stored-analysis list and its actions. descriptionImpactAnalysis is labelled
    // as the analysis name, "Nom de l'analyse d'impact".
    GetOrCreateLabel(translationItemLoadImpactAnalysis, _french, "Charger", false);
    GetOrCreateLabel(translationItemDetailsImpactAnalysis, _french, "Informations", false);
    GetOrCreateLabel(translationItemNoImpactAnalysisLabel, _french, "Aucune analyse d'impact", false);
    GetOrCreateLabel(translationItemAllImpactAnalysisPublishedLabel, _french, "Analyses d'impact publiées", false);
    GetOrCreateLabel(translationItemMyImpactAnalysisLabel, _french, "Mes analyses d'impact", false);
    GetOrCreateLabel(translationItemSaveImpactAnalysis, _french, "Sauvegarder l'analyse d'impact", false);
    GetOrCreateLabel(translationItemDescriptionImpactAnalysisLabel, _french, "Nom de l'analyse d'impact", false);
    GetOrCreateLabel(translationItemNumberOfViewLabel, _french, "Nombre de visualisations", false);
    GetOrCreateLabel(translationItemLastSeenLabel, _french, "Dernière visualisation", false);
    GetOrCreateLabel(translationItemPublishImpactAnalysis, _french, "Publication", false);

    GetOrCreateLabel(translationItemSaveButton, _french, "Enregistrer", false);
    GetOrCreateLabel(translationItemSaveAsButton, _french, "Enregistrer sous", false);

    // Success and error texts for add, update and delete, each naming the impact analysis. The
    // general error item gets the longer text about creation or update.
    GetOrCreateLabel(translationItemAddSuccessLabel, _french, "L'analyse d'impact a été sauvegardée", false);
    GetOrCreateLabel(translationItemAddErrorLabel, _french, "L'analyse d'impact n'a pas pu être sauvegardée", false);
    GetOrCreateLabel(translationItemUpdateSuccessLabel, _french, "L'analyse d'impact a été mise à jour", false);
    GetOrCreateLabel(translationItemUpdateErrorLabel, _french, "L'analyse d'impact n'a pas pu être mise à jour", false);
    GetOrCreateLabel(translationItemDeleteSuccessLabel, _french, "L'analyse d'impact a été supprimée", false);
    GetOrCreateLabel(translationItemDeleteErrorLabel, _french, "L'analyse d'impact n'a pas pu être supprimée", false);
    GetOrCreateLabel(translationItemErrorLabel, _french, "La création ou la mise à jour de l'analyse d'impact ne peut pas être effectuée en raison d'une erreur", false);
    GetOrCreateLabel(translationItemAccessDeniedFromMetadataTypeLabel, _french, "La métadonnée n'est pas accessible en raison de vos rôles", false);
    GetOrCreateLabel(translationItemAccessDeniedFromWorkflowStateLabel, _french, "La métadonnée n'est pas accessible en raison de son état de workflow", false);
    GetOrCreateLabel(translationItemContentConfirmDeleteInstanceLabel, _french, "Voulez-vous vraiment supprimer l'analyse d'impact ?", false);

    GetOrCreateLabel(translationItemNoAssociableMetadata, _french, "Impossible d'associer les métadonnées", false);

    // The three existence and access messages for a requested analysis: missing or deleted, not
    // published, and starting metadata not accessible.
    GetOrCreateLabel(translationItemImpactAnalysisNotExistItem, _french, "L'analyse d'impact demandée n'existe pas ou a été supprimée.", false);
    GetOrCreateLabel(translationItemImpactAnalysisNotAccessibleItem, _french, "L'analyse d'impact demandée n'est pas accessible car elle n'est pas publiée", false);
    GetOrCreateLabel(translationItemImpactAnalysisMetadataNotAccessibleItem, _french, "La metadonnée d'origine de l'analyse d'impact n'est pas accessible", false);
    
    // Context-menu and pop-in texts. editAppearance and the display tab both read "Affichage"
    // here.
    GetOrCreateLabel(translationItemContextMenuLabelAnnotateMetadata, _french, "Annoter", false);
    GetOrCreateLabel(translationItemContextMenuLabelAddNewGroup, _french, "Créer un groupe", false);
    GetOrCreateLabel(translationItemContextMenuLabelAddGroup, _french, "Regrouper", false);
    GetOrCreateLabel(translationItemContextMenuLabelAddToGroup, _french, "Ajouter au groupe", false);
    GetOrCreateLabel(translationItemContextMenuLabelEditAppearance, _french, "Affichage", false);
    GetOrCreateLabel(translationItemContextMenuLabelUnGroup, _french, "Supprimer le groupe", false);
    GetOrCreateLabel(translationItemContextMenuLabelExcludeNodesFromGroup, _french, "Exclure du groupe", false);
    GetOrCreateLabel(translationItemDefaultAnnotationContentMessage, _french, "Ecrivez une annotation", false);
    // Default name given to a new logical group, with "Sans titre" in French and "Untitled" in
    // English.
    GetOrCreateLabel(translationItemDefaultLogicalGroupName, _french, "Sans titre", false);
    GetOrCreateLabel(translationItemTitlesPopinEditAppearance, _french, "Paramètres d'affichage", false);
    GetOrCreateLabel(translationItemPopinColorChooserLabel, _french, "Sélectionner une couleur de fond", false);
    GetOrCreateLabel(translationItemPopinTextPositionSelectorLabel, _french, "Sélectionner la position du texte", false);
    GetOrCreateLabel(translationItemPopinFontSizeSelectorLabel, _french, "Sélectionner une taille de police", false);
    GetOrCreateLabel(translationItemPopinFontSizeSmallLabel, _french, "Petit", false);
    GetOrCreateLabel(translationItemPopinFontSizeMediumLabel, _french, "Moyen", false);
    GetOrCreateLabel(translationItemPopinFontSizeLargeLabel, _french, "Grand", false);

    // The tab labels and the display-mode labels close the French section. Each mode label points
    // to the item whose key was built from an enum member name.
    GetOrCreateLabel(translationItemTabLabelForDomainsParameters, _french, "Domaines", false);
    GetOrCreateLabel(translationItemTabLabelForMetadataTypesParameters, _french, "Types", false);
    GetOrCreateLabel(translationItemTabLabelForDisplayParameters, _french, "Affichage", false);
    GetOrCreateLabel(translationItemLabelForDisplayLinkLabelParameter, _french, "Affichage des labels sur les associations", false);
    GetOrCreateLabel(translationItemLabelForDisplayLinkLabelDisplayModeOnHover, _french, "Au survol", false);
    GetOrCreateLabel(translationItemLabelForDisplayLinkLabelDisplayModeAlways, _french, "Toujours", false);
    GetOrCreateLabel(translationItemLabelForDisplayLinkLabelDisplayModeNever, _french, "Jamais", false);
    GetOrCreateLabel(translationItemLabelForDisplayLinkLabelDisplayModeBottom, _french, "En dessous", false);
    GetOrCreateLabel(translationItemLabelForDisplayLinkLabelDisplayModeNameInstance, _french, "Nom de l'instance", false);
    
    // English
    GetOrCreateLabel(translationItemSelectMetadataType, _english, "Metadata types selection", false);
    // The English section repeats the French one with English texts. Every item declared above
    // gets one label here as well, so both languages cover the same items.
    GetOrCreateLabel(translationItemImpactAnalysisTitle, _english, "Impact analysis", false);
    GetOrCreateLabel(translationItemNewImpactAnalysis, _english, "Start a new analysis", false);
    GetOrCreateLabel(translationItemErase, _english, "Erase", false);
    GetOrCreateLabel(translationItemlLeftDelete, _english, "Upstream delete", false);
    GetOrCreateLabel(translationItemRightDelete, _english, "Downstream delete", false);
    GetOrCreateLabel(translationItemDetailedSheet, _english, "Detailed sheet", false);
    GetOrCreateLabel(translationItemReorganize, _english, "Reorganize", false);
    GetOrCreateLabel(translationItemAddNode, _english, "Add", false);
    GetOrCreateLabel(translationItemImportMetadata, _english, "Import", false);
    GetOrCreateLabel(translationItemShowPropertiesView, _english, "Show properties", false);
    GetOrCreateLabel(translationItemHidePropertiesView, _english, "Hide properties", false);
    GetOrCreateLabel(translationItemNewMetadataInstance, _english, "New metadata", false);
    GetOrCreateLabel(translationItemImportMetadataInstance, _english, "Import metadata", false);
    GetOrCreateLabel(translationItemNewAssociationInstance, _english, "New association", false);

    // English settings labels. The tooltip items again get full sentences beside the short setting
    // labels.
    GetOrCreateLabel(translationItemImpactAnalysisDomain, _english, "Domain", false);
    GetOrCreateLabel(translationItemImpactAnalysisDomains, _english, "Domains", false);
    GetOrCreateLabel(translationItemImpactAnalysisTypeOfMetadata, _english, "Type of metadata", false);
    GetOrCreateLabel(translationItemImpactAnalysisTypeOfMetadataInstance, _english, "Metadata", false);
    GetOrCreateLabel(translationItemImpactAnalysisAssociationLinkType, _english, "Type of association", false);
    GetOrCreateLabel(translationItemLabelForDefaultDeployment, _english, "Initial depth", false);
    GetOrCreateLabel(translationItemLabelForDefaultDeploymentTooltip, _english, "This is the depth of the analysis at the first loading.", false);
    GetOrCreateLabel(translationItemLabelForDeploymentOnClick, _english, "Deployment depth", false);
    GetOrCreateLabel(translationItemLabelForDeploymentOnClickTooltip, _english, "This is the depth of analysis during manual deployment.", false);
    GetOrCreateLabel(translationItemLabelForLimitChildren, _english, "Number of nodes per block", false);
    GetOrCreateLabel(translationItemLabelForLimitChildrenTooltip, _english, "This is the number of nodes represented in a block when a metadata is strongly linked.", false);
    GetOrCreateLabel(translationItemImpactAnalysisParameters, _english, "Parameters", false);
    GetOrCreateLabel(translationItemImpactAnalysisSettings, _english, "Setting up the impact analysis", false);
    GetOrCreateLabel(translationItemImpactAnalysisLoadingSettings, _english, "Loading the configuration...", false);
    GetOrCreateLabel(translationItemImpactAnalysisModel, _english, "Model", false);

    // The English pattern carries the same two placeholders as the French one, with {0} before
    // {1}.
    GetOrCreateLabel(translationItemImpactAnalysisAssociationAlreadyExist, _english, "Association already exists  between {0} and {1}", false);

    GetOrCreateLabel(translationItemImpactAnalysisLegendPersonnalData, _english, "Personnal data", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendKpiData, _english, "Kpi", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendReferenceData, _english, "Reference data", false);
    // The ranking heading and the ranking entry both read "Ranking" in English, just as both read
    // "Classification" in French.
    GetOrCreateLabel(translationItemImpactAnalysisLegendCategoryRanking, _english, "Ranking", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendGoldRanking, _english, "Gold", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendRanking, _english, "Ranking", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendSilverRanking, _english, "Silver", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendBronzeRanking, _english, "Bronze", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendAssociationToDisplay, _english, "existence of association", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendCategoryDataQuality, _english, "Data quality indicators", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendOKDataQuality, _english, "Success", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendWarnDataQuality, _english, "Warning", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendKODataQuality, _english, "Failure", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendSeeMore, _english, "More info", false);
    GetOrCreateLabel(translationItemImpactAnalysisLegendSeeLess, _english, "Less info", false);
    // Format names match the French labels.
    GetOrCreateLabel(translationItemSaveAsSvg, _english, "SVG", false);
    GetOrCreateLabel(translationItemSaveAsPdf, _english, "PDF", false);
    GetOrCreateLabel(translationItemSaveAsExcel, _english, "Excel", false);

    GetOrCreateLabel(translationItemImpactAnalysisConfirmButtonStatic, _english, "Standard", false);
    // "Scalable" is the English text for the dynamic mode, paired with the French "Evolutif".
    GetOrCreateLabel(translationItemImpactAnalysisConfirmButtonDynamic, _english, "Scalable", false);

    GetOrCreateLabel(translationItemRetryActionNotification, _english, "An error has occurred, please try the action again", false);
    GetOrCreateLabel(translationItemMetadataNoAccessAfterLoadNotification, _english, "Some Metadata are not visible because they are not accessible with the selected roles", false);
    GetOrCreateLabel(translationItemMetadataDeletedAfterLoadNotification, _english, "Some Metadata are not visible because they are deleted", false);
    GetOrCreateLabel(translationItemAssociationDeletedAfterLoadNotification, _english, "Some Association are not visible because they are deleted", false);
    
    GetOrCreateLabel(translationItemLabelForNewAssociationFrom, _english, "From", false);
    GetOrCreateLabel(translationItemLabelForNewAssociationTo, _english, "To", false);

    // In this block the list labels come in a different order than in French: the published and
    // personal headings come before the empty-list message. The order has no effect on the data
    // seeded.
    GetOrCreateLabel(translationItemLoadImpactAnalysis, _english, "Load", false);
    GetOrCreateLabel(translationItemDetailsImpactAnalysis, _english, "Information", false);
    GetOrCreateLabel(translationItemAllImpactAnalysisPublishedLabel, _english, "Impact analysis published", false);
    GetOrCreateLabel(translationItemMyImpactAnalysisLabel, _english, "My impact analysis", false);
    GetOrCreateLabel(translationItemNoImpactAnalysisLabel, _english, "No impact analysis", false);
    GetOrCreateLabel(translationItemSaveImpactAnalysis, _english, "Save the impact analysis", false);
    GetOrCreateLabel(translationItemDescriptionImpactAnalysisLabel, _english, "Impact analysis name", false);
    GetOrCreateLabel(translationItemNumberOfViewLabel, _english, "Number of views", false);
    GetOrCreateLabel(translationItemLastSeenLabel, _english, "Last seen", false);
    GetOrCreateLabel(translationItemPublishImpactAnalysis, _english, "Publication", false);

    GetOrCreateLabel(translationItemSaveButton, _english, "Save", false);
    GetOrCreateLabel(translationItemSaveAsButton, _english, "Save as", false);

    // English result texts for add, update and delete, with one success and one error text per
    // operation.
    GetOrCreateLabel(translationItemAddSuccessLabel, _english, "The impact analysis has been saved", false);
    GetOrCreateLabel(translationItemAddErrorLabel, _english, "The impact analysis  could not be saved", false);
    GetOrCreateLabel(translationItemUpdateSuccessLabel, _english, "The impact analysis has been updated", false);
    GetOrCreateLabel(translationItemUpdateErrorLabel, _english, "The impact analysis  could not be updated", false);
    GetOrCreateLabel(translationItemDeleteSuccessLabel, _english, "The impact analysis has been deleted", false);
    GetOrCreateLabel(translationItemDeleteErrorLabel, _english, "The impact analysis  could not be deleted", false);
    GetOrCreateLabel(translationItemErrorLabel, _english, "Creating or updating impact analysis can not be done due to an error", false);
    // English access-denied texts for the role case and the workflow-state case.
    GetOrCreateLabel(translationItemAccessDeniedFromMetadataTypeLabel, _english, "The metadata is not accessible due to your roles", false);
    GetOrCreateLabel(translationItemAccessDeniedFromWorkflowStateLabel, _english, "The metadata is not accessible due to its workflow state", false);
    GetOrCreateLabel(translationItemContentConfirmDeleteInstanceLabel, _english, "Are you sure you want to delete the impact analysis ?", false);

    // English existence and access messages for a requested analysis, in the same three cases as
    // the French ones.
    GetOrCreateLabel(translationItemImpactAnalysisNotExistItem, _english, "The requested impact analysis is not exist or has been deleted.", false);
    GetOrCreateLabel(translationItemImpactAnalysisNotAccessibleItem, _english, "The requested impact analysis is not accessible because it is not published.", false);
    GetOrCreateLabel(translationItemImpactAnalysisMetadataNotAccessibleItem, _english, "The original metadata of the impact analysis is not accessible.", false);
   
    GetOrCreateLabel(translationItemNoAssociableMetadata, _english, "Unable to associate metadata", false);

    // English context-menu texts for annotations and logical groups, followed by the default
    // annotation text and the default group name.
    GetOrCreateLabel(translationItemContextMenuLabelAnnotateMetadata, _english, "Annotate", false);
    GetOrCreateLabel(translationItemContextMenuLabelAddNewGroup, _english, "Create a group", false);
    GetOrCreateLabel(translationItemContextMenuLabelAddGroup, _english, "Regroup", false);
    GetOrCreateLabel(translationItemContextMenuLabelAddToGroup, _english, "Add to group", false);
    GetOrCreateLabel(translationItemContextMenuLabelEditAppearance, _english, "Display", false);
    GetOrCreateLabel(translationItemContextMenuLabelUnGroup, _english, "Delete group", false);
    GetOrCreateLabel(translationItemContextMenuLabelExcludeNodesFromGroup, _english, "Exclude from group", false);
    GetOrCreateLabel(translationItemDefaultAnnotationContentMessage, _english, "Write an annotation", false);
    GetOrCreateLabel(translationItemDefaultLogicalGroupName, _english, "Untitled", false);
    GetOrCreateLabel(translationItemTitlesPopinEditAppearance, _english, "Display settings", false);
    GetOrCreateLabel(translationItemPopinColorChooserLabel, _english, "Select a background color", false);
    GetOrCreateLabel(translationItemPopinTextPositionSelectorLabel, _english, "select the text position", false);
    GetOrCreateLabel(translationItemPopinFontSizeSelectorLabel, _english, "select a font size", false);
    GetOrCreateLabel(translationItemPopinFontSizeSmallLabel, _english, "Small", false);
    GetOrCreateLabel(translationItemPopinFontSizeMediumLabel, _english, "Medium", false);
    GetOrCreateLabel(translationItemPopinFontSizeLargeLabel, _english, "Large", false);

    // English tab labels. The domains tab shares "Domains" with the domains item, and the display
    // tab shares "Display" with the edit-appearance menu item.
    GetOrCreateLabel(translationItemTabLabelForDomainsParameters, _english, "Domains", false);
    GetOrCreateLabel(translationItemTabLabelForMetadataTypesParameters, _english, "Types", false);
    GetOrCreateLabel(translationItemTabLabelForDisplayParameters, _english, "Display", false);
    GetOrCreateLabel(translationItemLabelForDisplayLinkLabelParameter, _english, "Displaying labels on associations", false);
    // English texts for the five display modes, one per enum-named item. Bottom is labelled
    // "Below".
    GetOrCreateLabel(translationItemLabelForDisplayLinkLabelDisplayModeOnHover, _english, "On hover", false);
    GetOrCreateLabel(translationItemLabelForDisplayLinkLabelDisplayModeAlways, _english, "Always", false);
    GetOrCreateLabel(translationItemLabelForDisplayLinkLabelDisplayModeNever, _english, "Never", false);
    GetOrCreateLabel(translationItemLabelForDisplayLinkLabelDisplayModeBottom, _english, "Below", false);
    GetOrCreateLabel(translationItemLabelForDisplayLinkLabelDisplayModeNameInstance, _english, "Instance name", false);
}
    }
}
