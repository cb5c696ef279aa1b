/*
 * Defines French and English UI texts for tags, tag assignments, data quality, widgets, the
 * dashboard, documentation and composite-key maintenance screens. Each private method follows the
 * same path: it gets a group record from GetOrCreateGroup using a group key, a description and
 * _keyedElementsType. It then gets one item per text key from GetOrCreateItem under that group.
 * Last, it passes each item with _french or _english and the text to GetOrCreateLabel. The group
 * and item records are held only in locals of each method. Inside a method an item must be fetched
 * before its labels, because every label call takes that item record.
 */
using System;
using Microsoft.EntityFrameworkCore;
using NLog;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
	public partial class TranslationsSeeding : TranslationSeedingBase
	{
		#region UI

		#region Tags

		/// <summary>
		/// Covers the tag-management texts: sixteen keys under one group, each given exactly one
		/// French and one English label. The first six are screen texts such as the delete
		/// confirmation and the search prompts. The other ten are result messages for add, update
		/// and delete.
		/// </summary>
		private void UITags()
		{
			// The group record returned here is passed to every GetOrCreateItem call below, so
			// this call has to come first; the group key string, not the local variable, is what
			// identifies the group.
			TranslationGroupsRecord group = GetOrCreateGroup("Enum.EnumTagManagementResult", "Tags", _keyedElementsType);
				
			// The second argument is the item key and the third is a description. The C# local
			// names only carry the record to the label calls, so renaming a local changes nothing
			// passed on. Only the key strings do.
			var contentConfirmDeleteTag = GetOrCreateItem(group, "contentConfirmDeleteTag", "Popin content for tag deletion");
			var tagIntroductionTooltip = GetOrCreateItem(group, "tagsIntroductionLabel", "The tags introduction label");	
			var addTagButtonLabel = GetOrCreateItem(group, "addTagButtonLabel", "The label for add tag button label");	
			var tagSearchNotFoundMessage = GetOrCreateItem(group, "tagSearchNotFoundMessage", "Tag search not found message");	
			var tagSearchAddMessage = GetOrCreateItem(group, "tagSearchAddMessage", "Tag search add message");	
			var tagSearchAddButtonLabel = GetOrCreateItem(group, "tagSearchAddButtonLabel", "Tag add button label");		

			// These ten keys are result messages. Their texts use a {0} slot for the tag name or
			// names, and the screen texts above mostly have none.
			var addSuccess = GetOrCreateItem(group, "addSuccess", "The tag has been successfully added");
			var addError = GetOrCreateItem(group, "addError", "Error while saving the tag");
			var alreadyExist = GetOrCreateItem(group, "alreadyExist", "The tag already exists");
			var updateSuccess = GetOrCreateItem(group, "updateSuccess", "The tag has been modified");
			var updateError = GetOrCreateItem(group, "updateError", "Error while updating the tag");
			var deleteSuccess = GetOrCreateItem(group, "deleteSuccess", "The tag has been removed");
			var deleteListSuccess = GetOrCreateItem(group, "deleteListSuccess", "The tags have been removed");
			var deleteError = GetOrCreateItem(group, "deleteError", "Error while deleting the tag");
			var deleteListError = GetOrCreateItem(group, "deleteListError", "Error while deleting the tags");
			var error = GetOrCreateItem(group, "error", "Error while saving the tag");

			// French labels in the same key order as the items. Keep the placeholder set of each
			// French text equal to its English twin, since one set of format arguments serves both
			// languages.
			GetOrCreateLabel(contentConfirmDeleteTag, _french, "Voulez-vous vraiment supprimer ce tag ?");
			GetOrCreateLabel(tagIntroductionTooltip, _french, "Tags");
			GetOrCreateLabel(addTagButtonLabel, _french, "Ajouter un tag");
			// If filled with string.Format(text, "urgent"), this gives "Tag urgent non trouvé.";
			// the English twin takes the same single argument.
			GetOrCreateLabel(tagSearchNotFoundMessage, _french, "Tag {0} non trouvé.");
			GetOrCreateLabel(tagSearchAddMessage, _french, "Voulez-vous ajouter ce tag ?");
			GetOrCreateLabel(tagSearchAddButtonLabel, _french, "Ajouter le tag");
			GetOrCreateLabel(addSuccess, _french, "Le tag {0} a été sauvegardé");
			GetOrCreateLabel(addError, _french, "Le tag {0} n'a pas pu être sauvegardé");
			GetOrCreateLabel(alreadyExist, _french, "Le tag {0} existe déjà");
			GetOrCreateLabel(updateSuccess, _french, "Le tag {0} a été mis à jour");
			GetOrCreateLabel(updateError, _french, "Le tag {0} n'a pas pu être mis à jour");
			GetOrCreateLabel(deleteSuccess, _french, "Le tag {0} a été supprimé");
			// The list messages still have a single {0}, so all tag names have to arrive as one
			// already-joined argument, e.g. "a, b" giving "Les tags a, b ont été supprimés".
			GetOrCreateLabel(deleteListSuccess, _french, "Les tags {0} ont été supprimés");
			GetOrCreateLabel(deleteError, _french, "Le tag {0} n'a pas pu être supprimé");
			GetOrCreateLabel(deleteListError, _french, "Les tags {0} n'ont pas pu être supprimés");
			GetOrCreateLabel(error, _french, "La création ou la mise à jour du tag {0} n'a pas pu être effectué");

			// English labels for the same sixteen items, again one per item, with the same {0}
			// slots as the French block above.
			GetOrCreateLabel(contentConfirmDeleteTag, _english, "Do you really want to delete this tag?");
			GetOrCreateLabel(tagIntroductionTooltip, _english, "Tags");
			GetOrCreateLabel(addTagButtonLabel, _english, "Add a tag");
			GetOrCreateLabel(tagSearchNotFoundMessage, _english, "Tag {0} not found.");
			GetOrCreateLabel(tagSearchAddMessage, _english, "Would you like to add it?");
			GetOrCreateLabel(tagSearchAddButtonLabel, _english, "Adding tag");
			GetOrCreateLabel(addSuccess, _english, "The tag {0} has been saved");
			GetOrCreateLabel(addError, _english, "The tag {0} could not be saved");
			GetOrCreateLabel(alreadyExist, _english, "The tag {0} already exist");
			GetOrCreateLabel(updateSuccess, _english, "The tag {0} has been updated");
			GetOrCreateLabel(updateError, _english, "The tag {0} could not be updated");
			GetOrCreateLabel(deleteSuccess, _english, "The tag {0} has been deleted");
			GetOrCreateLabel(deleteListSuccess, _english, "The tags {0} have been removed");
			GetOrCreateLabel(deleteError, _english, "The tag {0} could not be deleted");
			GetOrCreateLabel(deleteListError, _english, "The tags {0} could not be deleted");
			GetOrCreateLabel(error, _english, "Creating or updating tag {0} can not be done");
		}

		#endregion

		#region TagAssignments

		/// <summary>
		/// Covers the two result messages for restoring tag assignments, under their own group,
		/// each with one French and one English label. Neither text has a placeholder, so callers
		/// pass no format arguments.
		/// </summary>
		private void UITagAssignments()
		{
			// The group key and description differ from the tag group above, so these two items
			// are kept apart from the tag-management keys even though both concern tags.
			TranslationGroupsRecord group = GetOrCreateGroup("Enum.EnumTagAssignmentManagementResult", "Tag assignments", _keyedElementsType);

			var restoreSuccess = GetOrCreateItem(group, "restoreSuccess", "Tagg assignment are correctly restored");
			var restoreError = GetOrCreateItem(group, "restoreError", "An error occured during restore tag assignments");

			// Both texts are fixed sentences; the French and English versions carry no {0} slot,
			// unlike the tag result messages.
			GetOrCreateLabel(restoreSuccess, _french, "Les tags ont été restaurés");
			GetOrCreateLabel(restoreError, _french, "Une erreur est survenue lors de la restauration des tags");

			GetOrCreateLabel(restoreSuccess, _english, "The tags have been restored");
			GetOrCreateLabel(restoreError, _english, "An error occurred while restoring tags");
		}

		#endregion
		#region DataQuality

		/// <summary>
		/// Covers data-quality screen texts in two batches under one group: four chart and
		/// threshold texts, then eight campaign, grid and error texts. Each batch fetches its items
		/// before labelling them. All twelve items get one French and one English label, none with
		/// a placeholder.
		/// </summary>
		private void UIDataQualityLabels()
		{
			// The group key here is a plain word rather than a dotted path like the tag groups; it
			// is passed as given.
			TranslationGroupsRecord group = GetOrCreateGroup("DataQuality", "Data quality", _keyedElementsType);

			// First batch: chart title, the empty-state text and the two threshold captions,
			// labelled in both languages right below.
			var ChartLineTitle = GetOrCreateItem(group, "ChartLineTitle", "data quality chart line title");
			var noDataQualityInformation = GetOrCreateItem(group, "noDataQualityInformation", "information to display when no data quality is available");
			var thresholdLabel = GetOrCreateItem(group, "thresholdLabel", "data quality threshold label");
			var optimumThresholdLabel = GetOrCreateItem(group, "optimumThresholdLabel", "data quality optimum threshold label");

			GetOrCreateLabel(ChartLineTitle, _french, "Évolution des contrôles");
			GetOrCreateLabel(noDataQualityInformation, _french, "Aucune information de qualité de données");
			GetOrCreateLabel(thresholdLabel, _french, "Seuil admissible");
			GetOrCreateLabel(optimumThresholdLabel, _french, "Seuil optimum");

			GetOrCreateLabel(ChartLineTitle, _english, "Controls evolution");
			GetOrCreateLabel(noDataQualityInformation, _english, "No data quality information");
			GetOrCreateLabel(thresholdLabel, _english, "Allowable threshold");
			GetOrCreateLabel(optimumThresholdLabel, _english, "Optimum threshold");

			// Second batch, fetched only after the first batch is fully labelled; this works
			// because each label call needs just its own item, which is created a few lines
			// earlier in the same batch.
			var campaignDropDownListTitle = GetOrCreateItem(group, "campaignDropDownListTitle", "campaign dropdown list title");
			var qualityDatePickerTitle = GetOrCreateItem(group, "qualityDatePickerTitle", "quality date picker title");
			var gridControlColumnName = GetOrCreateItem(group, "gridControlColumnName", "grid control column name");
			var gridMetadataColumnName = GetOrCreateItem(group, "gridMetadataColumnName", "grid metadata column name");
			var gridMetadataTypeColumnName = GetOrCreateItem(group, "gridMetadataTypeColumnName", "grid metadata type column name");
			var gridQualityValueColumnName = GetOrCreateItem(group, "gridQualityValueColumnName", "grid quality value column name");
			var gridEditButtonLabel = GetOrCreateItem(group, "gridEditButtonLabel", "grid edit button label");
			var noAvailableDataQualityError = GetOrCreateItem(group, "noAvailableDataQualityError", "error to display when data quality management is not available");


			// French grid and picker captions; these are short column and button texts with no
			// format slots.
			GetOrCreateLabel(campaignDropDownListTitle, _french, "Campagne");
			GetOrCreateLabel(qualityDatePickerTitle, _french, "Date de la campagne");
			GetOrCreateLabel(gridControlColumnName, _french, "Contrôle");
			GetOrCreateLabel(gridMetadataColumnName, _french, "Métadonnée");
			GetOrCreateLabel(gridMetadataTypeColumnName, _french, "Type de métadonnée");
			GetOrCreateLabel(gridQualityValueColumnName, _french, "Valeur");
			GetOrCreateLabel(gridEditButtonLabel, _french, "Modifier");
			// The error text is one fixed sentence with no {0}, so it reads the same whatever
			// data-quality setup is missing.
			GetOrCreateLabel(noAvailableDataQualityError, _french, "La saisie de qualité de donnée n'est pas possible pour le moment. Veuillez ajouter et paramètrer les campagnes, contrôles et informations");

			GetOrCreateLabel(campaignDropDownListTitle, _english, "Campaign");
			GetOrCreateLabel(qualityDatePickerTitle, _english, "Campaign date");
			GetOrCreateLabel(gridControlColumnName, _english, "Control");
			GetOrCreateLabel(gridMetadataColumnName, _english, "Metadata");
			GetOrCreateLabel(gridMetadataTypeColumnName, _english, "Metadata type");
			GetOrCreateLabel(gridQualityValueColumnName, _english, "Value");
			GetOrCreateLabel(gridEditButtonLabel, _english, "Edit");
			GetOrCreateLabel(noAvailableDataQualityError, _english, "Data quality entry is not possible at the moment.Please add and set up campaigns, controls and information");
		}

		#endregion

		#region Widget

		/// <summary>
		/// Covers the home widgets: titles for recent visualizations, searches, exports and
		/// favorites updates, plus their empty-state texts and a download caption. Eight items,
		/// each with one French and one English label, none taking format arguments.
		/// </summary>
		private void UIWidgetLabels()
		{
			// The group key and description are the same string here; both go to GetOrCreateGroup
			// as separate arguments.
			TranslationGroupsRecord group = GetOrCreateGroup("Widget", "Widget", _keyedElementsType);

			var lastVisualizationWidgetTitle = GetOrCreateItem(group, "lastVisualizationWidgetTitle", "title last visualization widget");
			var lastSearchWidgetTitle = GetOrCreateItem(group, "lastSearchWidgetTitle", "title last search widget");
			var noSearchToDisplayLabel = GetOrCreateItem(group, "noSearchToDisplayLabel", "label for no search to display for last search widget");
			var myExportsWidgetTitle = GetOrCreateItem(group, "myExportsWidgetTitle", "title my exports widget");
			var downloadExportLabel = GetOrCreateItem(group, "downloadExportLabel", "download export Label");
			var noExportDisplayLabel = GetOrCreateItem(group, "noExportDisplayLabel", "label for no export to display for my exports widget");
			var lastFavoritesUpdatesTitle = GetOrCreateItem(group, "lastFavoritesUpdatesTitle", "Last favorites updates widget title");
			var noMetadataForFavorites = GetOrCreateItem(group, "noMetadataForFavorites", "Message for no metadata found on favorites widget");


			// French texts, in the same order as the items above; the empty-state labels pair with
			// the title of the widget they belong to.
			GetOrCreateLabel(lastVisualizationWidgetTitle, _french, "Dernières consultations");
			GetOrCreateLabel(lastSearchWidgetTitle, _french, "Dernières recherches");
			GetOrCreateLabel(noSearchToDisplayLabel, _french, "Aucune recherche");
			GetOrCreateLabel(myExportsWidgetTitle, _french, "Mes exports");
			GetOrCreateLabel(downloadExportLabel, _french, "Télécharger");
			GetOrCreateLabel(noExportDisplayLabel, _french, "Aucun export n'a été trouvé");
			GetOrCreateLabel(lastFavoritesUpdatesTitle, _french, "Actualités des favoris");
			GetOrCreateLabel(noMetadataForFavorites, _french, "Aucun favori");

			// English texts for the same eight items, one per item, in the same order as the
			// French block.
			GetOrCreateLabel(lastVisualizationWidgetTitle, _english, "Latest consultations");
			GetOrCreateLabel(lastSearchWidgetTitle, _english, "Latest searches");
			GetOrCreateLabel(noSearchToDisplayLabel, _english, "No search");
			GetOrCreateLabel(myExportsWidgetTitle, _english, "My exports");
			GetOrCreateLabel(downloadExportLabel, _english, "Download");
			GetOrCreateLabel(noExportDisplayLabel, _english, "No export found");
			GetOrCreateLabel(lastFavoritesUpdatesTitle, _english, "Favorites news");
			GetOrCreateLabel(noMetadataForFavorites, _english, "No favorite");
		}
		#endregion

		#region Dashboard
		/// <summary>
		/// Covers dashboard texts: widget titles, tab links, graph tooltips, data-quality counters,
		/// access-rights notices, a select-all caption and the tasks title. Nineteen items, each
		/// with one French and one English label. Only restrictedAccess takes a format argument.
		/// </summary>
		private void UIDashboardLabels()
		{
			TranslationGroupsRecord group = GetOrCreateGroup("Dashboard", "Dashboard", _keyedElementsType);

			// The third argument is a description only; several items share a description, while
			// each key string is distinct within the group.
			var latestSubjects = GetOrCreateItem(group, "latestSubjects", "title latest subjects widget");
			var displayLink = GetOrCreateItem(group, "displayLink", "Non specified");
			var newMetadata = GetOrCreateItem(group, "newMetadata", "New metadata instance");
			var updateAndNewsTitle = GetOrCreateItem(group, "updateAndNewsTitle", "Updates and New metadata instances widget title");
			var sheetsOrMetadata = GetOrCreateItem(group, "sheetsOrMetadata", "Updated metadata instances tab link");
			var comments = GetOrCreateItem(group, "comments", "Updated metadata instances tab link");
			var metadataAddedToolTipGraph = GetOrCreateItem(group, "metadataAddedToolTipGraph", "metadata Added label ToolTip Graph");
			var metadataUpdatedToolTipGraph = GetOrCreateItem(group, "metadataUpdatedToolTipGraph", "metadata updated label ToolTip Graph");
			var latestComments = GetOrCreateItem(group, "latestComments", "latest Comments title widget");
			var pendingWorkflowTransitions = GetOrCreateItem(group, "pendingWorkflowTransitions", "Pending workflow transition");
			var dataQualityBlocTitle = GetOrCreateItem(group, "dataQualityBlocTitle", "Data quality bloc title");
			var dataQualityMetadata = GetOrCreateItem(group, "dataQualityMetadata", "Data quality metadata");
			var dataQualityMetadataInError = GetOrCreateItem(group, "dataQualityMetadataInError", "Data quality metadata in error");
			var dataQualityMetadataWithoutEntries = GetOrCreateItem(group, "dataQualityMetadataWithoutEntries", "Data quality metadata without entries");
			var dataQualityMetadataInWarning = GetOrCreateItem(group, "dataQualityMetadataInWarning", "Data quality metadata in warning");
			// The two rights-related texts: the first is a notification with a {0} slot, the
			// second a field tooltip with none.
			var restrictedAccess = GetOrCreateItem(group, "restrictedAccess", "Notification message when the user does not have access rights for all the metadata");
			var restrictedFieldAccess = GetOrCreateItem(group, "restrictedFieldAccess", "Tooltip message when the user does not have viewing rights for the field");
			var checkUncheckCheckboxLabel = GetOrCreateItem(group, "checkUncheckCheckboxLabel", "checkUncheckCheckboxLabel");
			var tasksWidgetTitle = GetOrCreateItem(group, "tasksWidgetTitle", "Title of tasks widget for dashboard");


			// The label calls here are not in item order, e.g. the tooltip labels come before
			// sheetsOrMetadata; each call names its own item, so only the item-before-label order
			// matters.
			GetOrCreateLabel(latestSubjects, _french, "Derniers sujets");
			GetOrCreateLabel(displayLink, _french, "Afficher");
			GetOrCreateLabel(newMetadata, _french, "Nouveauté");
			GetOrCreateLabel(updateAndNewsTitle, _french, "Mises à jour et Nouveautés");
			GetOrCreateLabel(metadataAddedToolTipGraph, _french, "Métadonnées ajoutées");
			GetOrCreateLabel(metadataUpdatedToolTipGraph, _french, "Métadonnées modifiées");
			GetOrCreateLabel(sheetsOrMetadata, _french, "Fiches");
			GetOrCreateLabel(comments, _french, "Commentaires");
			GetOrCreateLabel(latestComments, _french, "Derniers commentaires");
			GetOrCreateLabel(pendingWorkflowTransitions, _french, "Transitions en attente");
			GetOrCreateLabel(dataQualityBlocTitle, _french, "Qualité de données");
			// Texts are per language, not word-for-word: French uses "Fiches" for this counter
			// while English uses "Metadata"; change one side without assuming the other follows.
			GetOrCreateLabel(dataQualityMetadata, _french, "Fiches");
			GetOrCreateLabel(dataQualityMetadataInError, _french, "Fiches en erreur");
			GetOrCreateLabel(dataQualityMetadataWithoutEntries, _french, "Fiches sans valeur");
			GetOrCreateLabel(dataQualityMetadataInWarning, _french, "Fiches en avertissement");
			// {0} stands for the kind of element being listed, e.g. string.Format(text, "fiches")
			// gives "...accéder à l'ensemble des fiches, ou un filtre..."; the English twin has
			// the same single slot.
			GetOrCreateLabel(restrictedAccess, _french, "Vous n'avez pas les droits suffisants pour accéder à l'ensemble des {0}, ou un filtre est appliqué sur les domaines");
			GetOrCreateLabel(restrictedFieldAccess, _french, "Champ inaccessible pour ce domaine");
			GetOrCreateLabel(checkUncheckCheckboxLabel, _french, "Sélectionner tout");
			GetOrCreateLabel(tasksWidgetTitle, _french, "Mes tâches");


			// English labels for all nineteen dashboard items, again with one slot only in
			// restrictedAccess.
			GetOrCreateLabel(latestSubjects, _english, "Last subjects");
			GetOrCreateLabel(displayLink, _english, "Display");
			GetOrCreateLabel(newMetadata, _english, "New");
			GetOrCreateLabel(metadataAddedToolTipGraph, _english, "Added metadata");
			GetOrCreateLabel(metadataUpdatedToolTipGraph, _english, "Updated metadata");
			GetOrCreateLabel(updateAndNewsTitle, _english, "Updates and News");
			GetOrCreateLabel(sheetsOrMetadata, _english, "Sheets");
			GetOrCreateLabel(comments, _english, "Comments");
			GetOrCreateLabel(latestComments, _english, "Last comments");
			GetOrCreateLabel(pendingWorkflowTransitions, _english, "Pending transitions");
			GetOrCreateLabel(dataQualityBlocTitle, _english, "Data quality");
			GetOrCreateLabel(dataQualityMetadata, _english, "Metadata");
			GetOrCreateLabel(dataQualityMetadataInError, _english, "Metadata in error");
			GetOrCreateLabel(dataQualityMetadataWithoutEntries, _english, "Metadata without entries");
			GetOrCreateLabel(dataQualityMetadataInWarning, _english, "Metadata in warning");
			GetOrCreateLabel(restrictedAccess, _english, "You do not have sufficient rights to access all {0}, or a filter has been applied to the domains.");
			GetOrCreateLabel(restrictedFieldAccess, _english, "Inaccessible field for this domain");
			GetOrCreateLabel(checkUncheckCheckboxLabel, _english, "Select all");
			GetOrCreateLabel(tasksWidgetTitle, _english, "My tasks");
		}

		#endregion

		#endregion

		#region Documentation

		/// <summary>
		/// Covers the two documentation-visualization texts, a list title and a report-name
		/// caption, each with one French and one English label and no placeholders.
		/// </summary>
		private void UIDocumentationVisualization()
		{
			// This group key is a dotted path; the description argument is passed as the fixed
			// text shown.
			TranslationGroupsRecord group = GetOrCreateGroup("UI.Documentation.Visualization", "Non specified", _keyedElementsType);
				
			var visualizationVueTitle = GetOrCreateItem(group, "visualizationVueTitle", "Non specified");	
			var reportName = GetOrCreateItem(group, "reportName", "Non specified");	
				
			GetOrCreateLabel(visualizationVueTitle, _french, "Liste des documents");
			GetOrCreateLabel(reportName, _french, "Nom du rapport");
				
			GetOrCreateLabel(visualizationVueTitle, _english, "List of documents");
			GetOrCreateLabel(reportName, _english, "Report name");		
		}

		#endregion

		#region Technical Data Maintenance

		/// <summary>
		/// Covers the maintenance screen for composite keys: end-of-run notifications, analysis and
		/// update buttons, a force option, headings, and the messages reported per element during
		/// analysis or calculation. Twenty-one items, each with one French and one English label.
		/// Many of the texts take format arguments.
		/// </summary>
		private void UITechnicalDataMaintenance()
		{
			// Every item below is created under this one group record, so it has to be fetched
			// before the first GetOrCreateItem call.
			TranslationGroupsRecord group = GetOrCreateGroup("UITechnicalDataMaintenance", "Translations for data maintenance UI", _keyedElementsType);

			var endMetadataCompositeKeyComputation = GetOrCreateItem(group, "endMetadataCompositeKeyComputation", "notification end of metadata instances composite keys computation");
			var endAssociationCompositeKeyComputation = GetOrCreateItem(group, "endAssociationCompositeKeyComputation", "notification end of associations instances composite keys computation");
			var metadataAnalysis = GetOrCreateItem(group, "metadataAnalysis", "Button label for composite key analysis of metadata");
			var metadataCalculation = GetOrCreateItem(group, "metadataCalculation", "Label for composite key calculation of metadata button");
			var associationAnalysis = GetOrCreateItem(group, "associationAnalysis", "Button label for composite key analysis of associations");
			var associationCalculation = GetOrCreateItem(group, "associationCalculation", "Label for composite key calculation of associations button");
			var forceCalculation = GetOrCreateItem(group, "forceCalculation", "Force composite key calculation label");
			var statistics = GetOrCreateItem(group, "statistics", "Statistics label");
			var compositeKeyCalculation = GetOrCreateItem(group, "compositeKeyCalculation", "Composite keys calculation label");
			var messageFilterTitle = GetOrCreateItem(group, "messageFilterTitle", "Label for message filter");
			// From here on the items are result messages. Their texts carry numbered slots:
			// analysisResultMessage has one, sameCompositeKey two, updatedCompositeKey three, and
			// calculationInternalError none.
			var analysisResultMessage = GetOrCreateItem(group, "analysisResultMessage", "Result message for composite key completion analysis");
			var nullCompositeKeyMessage = GetOrCreateItem(group, "nullCompositeKeyMessage", "Result message for null composite key found");
			var sameCompositeKey = GetOrCreateItem(group, "sameCompositeKey", "Result message for same composite key after calculation");
			var updatedCompositeKey = GetOrCreateItem(group, "updatedCompositeKey", "Result message for updated composite key after calculation");
			var calculationFailure = GetOrCreateItem(group, "calculationFailure", "Result message for failure in composite key calculation");
			var successGenericMessage = GetOrCreateItem(group, "successGenericMessage", "Generic message for the calculation of composite keys");
			var failureGenericMessage = GetOrCreateItem(group, "failureGenericMessage", "Generic message for calculating composite keys in error");
			var missingValuesForComputation = GetOrCreateItem(group, "missingValuesForComputation", "Message for missing FieldValues for composite key calculation");
			var noCompositeKeyFieldDefined = GetOrCreateItem(group, "noCompositeKeyFieldDefined", "Message for no composite key field defined");
			var noUsableValuesFoundForCalculation = GetOrCreateItem(group, "noUsableValuesFoundForCalculation", "Message for no composite key field defined");
			var calculationInternalError = GetOrCreateItem(group, "calculationInternalError", "Message for internal error during calculation");

			GetOrCreateLabel(endMetadataCompositeKeyComputation, _french, "Le calcul des clés composites des instances de métadonnées est terminé");
			GetOrCreateLabel(endAssociationCompositeKeyComputation, _french, "Le calcul des clés composites des instances d'associations est terminé");
			GetOrCreateLabel(metadataAnalysis, _french, "Analyse des métadonnées");
			GetOrCreateLabel(metadataCalculation, _french, "Mise à jour des métadonnées");
			GetOrCreateLabel(associationAnalysis, _french, "Analyse des associations");
			GetOrCreateLabel(associationCalculation, _french, "Mise à jour des associations");
			GetOrCreateLabel(forceCalculation, _french, "Forcer le recalcul des éléments qui ont déjà une clé composite");
			GetOrCreateLabel(statistics, _french, "Statistiques :");
			GetOrCreateLabel(compositeKeyCalculation, _french, "Calcul des clés composites :");
			GetOrCreateLabel(messageFilterTitle, _french, "Filtrer les messages :");
			// {0} is a count, e.g. string.Format(text, 3) gives "3 élément(s) non supprimé(s)
			// n'a/ont pas de clé composite définie"; the English version also takes only the
			// count.
			GetOrCreateLabel(analysisResultMessage, _french, "{0} élément(s) non supprimé(s) n'a/ont pas de clé composite définie");
			GetOrCreateLabel(nullCompositeKeyMessage, _french, "- La clé composite de l'élément {0} n'est pas définie");
			// Two slots: {0} names the element and {1} is the key value, in that order in both
			// languages.
			GetOrCreateLabel(sameCompositeKey, _french, "La clé pour {0} était la même avant et après le calcul. Valeur : {1}");
			// Three slots in a fixed order: element, new key, previous key. The English twin keeps
			// the same numbering, so arguments stay valid whichever label is chosen.
			GetOrCreateLabel(updatedCompositeKey, _french, "Mise à jour de {0} avec la clé {1}. La valeur précédente était {2}");
			GetOrCreateLabel(calculationFailure, _french, "Échec du calcul de la clé composite pour {0}. Messages émis : {1}");
			GetOrCreateLabel(successGenericMessage, _french, "Clé composite avec hash : {0}, valeur : {1}");
			GetOrCreateLabel(failureGenericMessage, _french, "Échec du calcul de la clé composite. Erreur(s) : {0}");
			GetOrCreateLabel(missingValuesForComputation, _french, "Impossible de calculer la clé composite, car aucune valeur n'est définie pour le champ {0}, qui est une partie obligatoire de la clé.");
			// The \" escapes put literal double quotes around the two field-property names in the
			// stored text; {0} is the element the key could not be computed for.
			GetOrCreateLabel(noCompositeKeyFieldDefined, _french, "Impossible de calculer la clé composite de {0} car il ne semble avoir ni de champ \"IsPartOfCompositeKey\" ni de champ \"IsMainLabel\".");
			GetOrCreateLabel(noUsableValuesFoundForCalculation, _french, "Impossible de calculer la clé composite pour {0} car aucune valeur de champ utilisable n'a été trouvée.");
			GetOrCreateLabel(calculationInternalError, _french, "Erreur interne lors du calcul de la clé composite. Voir les logs pour plus de détails.");

			// English labels for all twenty-one items; each keeps the same numbered slots as its
			// French twin above.
			GetOrCreateLabel(endMetadataCompositeKeyComputation, _english, "The calculation of the composite keys of the metadata instances is completed");
			GetOrCreateLabel(endAssociationCompositeKeyComputation, _english, "The calculation of the composite keys of the association instances is completed");
			GetOrCreateLabel(metadataAnalysis, _english, "Metadata composite keys analysis");
			GetOrCreateLabel(metadataCalculation, _english, "Update of metadata");
			GetOrCreateLabel(associationAnalysis, _english, "Associations composite keys analysis");
			GetOrCreateLabel(associationCalculation, _english, "Update of associations");
			GetOrCreateLabel(forceCalculation, _english, "Force recomputation also for elements that already have a composite key");
			GetOrCreateLabel(statistics, _english, "Statistics:");
			GetOrCreateLabel(compositeKeyCalculation, _english, "Calculation of composite keys:");
			GetOrCreateLabel(messageFilterTitle, _english, "Messages filter:");
			GetOrCreateLabel(analysisResultMessage, _english, "{0} non-deleted item(s) have no composite key defined");
			GetOrCreateLabel(nullCompositeKeyMessage, _english, "- The composite key of element {0} is not defined");
			GetOrCreateLabel(sameCompositeKey, _english, "The key for {0} was the same before and after computation. Value: {1}");
			// With string.Format(text, "Sheet A", "k2", "k1") this yields "Updated Sheet A with
			// key k2. Previous value was k1", so swapping arguments swaps the new and old key in
			// the message.
			GetOrCreateLabel(updatedCompositeKey, _english, "Updated {0} with key {1}. Previous value was {2}");
			GetOrCreateLabel(calculationFailure, _english, "Failed to compute composite key for {0}. Messages emitted: {1}");
			// {0} is the hash and {1} the raw value; the French text labels the second slot
			// "valeur" but takes the same two arguments in the same order.
			GetOrCreateLabel(successGenericMessage, _english, "Composite key with hash: {0}, raw value: {1}");
			GetOrCreateLabel(failureGenericMessage, _english, "Composite key failed to compute. Error(s): {0}");
			GetOrCreateLabel(missingValuesForComputation, _english, "The composite key cannot be calculated because no value is defined for the field {0}, which is a mandatory part of the key.");
			// Same escaped quotes as the French text. If these texts go through string.Format, any
			// literal brace added later must be doubled, since single braces mark slots.
			GetOrCreateLabel(noCompositeKeyFieldDefined, _english, "Unable to calculate the composite key of {0} as it appears to have neither an \"IsPartOfCompositeKey\" nor an \"IsMainLabel\" field.");
			GetOrCreateLabel(noUsableValuesFoundForCalculation, _english, "Unable to calculate the composite key for {0} as no usable field value was found.");
			GetOrCreateLabel(calculationInternalError, _english, "Internal error while computing composite key. See logs for details.");
		}

		#endregion
	}
}
