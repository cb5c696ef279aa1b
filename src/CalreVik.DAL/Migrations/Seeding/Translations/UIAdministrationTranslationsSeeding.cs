/*
 * Seeds the translation texts for the association import screen: shared import controls, feature
 * field labels and validation errors. InnerExecute calls Prepare, then three methods that each
 * create a keyed group, register items inside it and attach labels per language. The label calls
 * rely on the inherited fields _french, _english and _keyedElementsType, so Prepare runs before
 * any of them. Many texts hold .NET composite format placeholders that callers fill with column
 * names, positions or counts.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    /// <summary>
    /// Seeding des traductions en fonction de l'ensemble d'entrée du builder
    /// </summary>
    public class UIAdministrationTranslationsSeeding : TranslationSeedingBase
    {
        /// <summary>
        /// Passes the context provider, domain repository and seeding operations straight to the
        /// base class without storing them here.
        /// </summary>
        public UIAdministrationTranslationsSeeding(
            CalreVikContextProvider contextProvider,
            IDomainsRecordRepository domainsRepository,
            ITranslationSeedingOperations translationSeedingOperations
        ) : base(contextProvider, domainsRepository, translationSeedingOperations)
        { }

        /// <inheritdoc />
        public override int Priority => -1;

        /// <inheritdoc />
        protected override void InnerExecute()
        {
            // Prepare comes before every helper below, since those read the language and
            // group-type fields.
            this.Prepare();

            // Generic import labels are seeded first, then the feature labels, then the error
            // messages; each call creates its own group, so the three do not depend on each
            // other's results.
            this.ImportGenericLabels();
            this.AssociationImport();
            this.AssociationsImportErrors();
        }

        /// <summary>
        /// Generic import strings, not depending on a particular import feature
        /// </summary>
        private void ImportGenericLabels()
        {
            // "Generic.Import" holds strings meant for any import screen, not for association
            // import only.
            var translationGroup = this.GetOrCreateGroup("Generic.Import", "Generic import messages",
                this._keyedElementsType, true);

            // Both items are registered with the default value for the fourth argument, since only
            // three arguments are passed.
            var downloadTemplate = this.GetOrCreateItem(translationGroup, "downloadTemplate", "Non specified");
            var uploadFile = this.GetOrCreateItem(translationGroup, "uploadFile", "Non specified");

            // French texts for the two generic controls.
            this.GetOrCreateLabel(downloadTemplate, this._french, "Modèle de téléchargement");
            this.GetOrCreateLabel(uploadFile, this._french, "Télécharger le fichier");

            // English texts for the same two items.
            this.GetOrCreateLabel(downloadTemplate, this._english, "Download template");
            this.GetOrCreateLabel(uploadFile, this._english, "Upload file");
        }

        /// <summary>
        /// Import feature specific entries.
        /// </summary>
        private void AssociationImport()
        {
            // Items for the association import form and its result summary, stored under the
            // "Association.Import" group.
            var translationGroup = this.GetOrCreateGroup("Association.Import", "Metadata import feature messages",
                this._keyedElementsType, true);

            // Field keys start with "Field" and match form inputs: file, language, metadata type,
            // association definition and simulation switch.
            var fieldFileLabel = this.GetOrCreateItem(translationGroup, "FieldFile", "Non specified");
            var FieldLanguageLabel = this.GetOrCreateItem(translationGroup, "FieldLanguage", "Non specified");
            var fieldMetadataTypeLabel = this.GetOrCreateItem(translationGroup, "FieldMetadataType", "Non specified");
            var fieldAssociationDefinitionLabel = this.GetOrCreateItem(translationGroup, "FieldAssociationDefinition", "Non specified");
            var fieldSimulateLabel = this.GetOrCreateItem(translationGroup, "FieldSimulate", "Non specified");
            var importStatistics = this.GetOrCreateItem(translationGroup, "ImportStatistics", "Non specified");
            var messagesEmitted = this.GetOrCreateItem(translationGroup, "MessagesEmitted", "Non specified");
            var runningSimulation = this.GetOrCreateItem(translationGroup, "RunningSimulation", "Non specified");
            var sameValueAsExisting = this.GetOrCreateItem(translationGroup, "SameValueAsExisting", "Non specified");
            var updateDone = this.GetOrCreateItem(translationGroup, "UpdateDone", "Non specified");
            var usableLineCount = this.GetOrCreateItem(translationGroup, "UsableLineCount", "Non specified");
            // Only this item in the group has a descriptive text instead of "Non specified".
            var selectedAssociation = this.GetOrCreateItem(translationGroup, "SelectedAssociation", "Brief summary of selected association definition");

            // French texts for all twelve items, in the order they were registered.
            this.GetOrCreateLabel(fieldFileLabel, this._french, "Fichier d'associations à charger");
            this.GetOrCreateLabel(FieldLanguageLabel, this._french, "Chargement d'associations pour la langue");
            this.GetOrCreateLabel(fieldMetadataTypeLabel, this._french, "Type de métadonnée associée");
            this.GetOrCreateLabel(fieldAssociationDefinitionLabel, this._french, "Chargement d'association du type");
            this.GetOrCreateLabel(fieldSimulateLabel, this._french, "Activer la simulation");
            // Two placeholders: {0} takes the line count and {1} the field count, so formatting
            // with 120 and 5 gives "Le fichier contenait 120 lignes d'associations à créer ou
            // mettre à jour avec 5 champs".
            this.GetOrCreateLabel(importStatistics, this._french, "Le fichier contenait {0} lignes d'associations à créer ou mettre à jour avec {1} champs");
            this.GetOrCreateLabel(messagesEmitted, this._french, "Messages émis au cours de l'import :");
            this.GetOrCreateLabel(runningSimulation, this._french, "L'import est en mode simulation : aucune modification ne sera appliquée à la base de données.");
            this.GetOrCreateLabel(sameValueAsExisting, this._french, "La valeur existante est identique à la nouvelle valeur");
            this.GetOrCreateLabel(updateDone, this._french, "Mise à jour terminée");
            // {0} is the count left after empty lines are removed; for 100 lines with 4 empty, the
            // caller would pass 96.
            this.GetOrCreateLabel(usableLineCount, this._french, "Après exclusion des lignes vides il y avait {0} lignes non vides dans le fichier.");
            this.GetOrCreateLabel(selectedAssociation, this._french, "Association sélectionnée");
            // English text for the selected-association summary, attached after its French
            // counterpart.
            this.GetOrCreateLabel(selectedAssociation, this._english, "Selected association");
        }

        /// <summary>
        /// Error labels specific to the import feature
        /// </summary>
        private void AssociationsImportErrors()
        {
            // Error messages for association import, kept in their own group so they can be looked
            // up apart from the form labels.
            var translationGroup = this.GetOrCreateGroup("Association.Import.Errors", "Metadata import feature errors",
                this._keyedElementsType, true);

            // The first seven errors describe checks on the request itself (encoding, extension,
            // CSV format, missing language, association or file); the rest concern fields and
            // columns.
            var criticalGeneralError = this.GetOrCreateItem(translationGroup, "CriticalGeneralError", "Non specified");
            var invalidEncoding = this.GetOrCreateItem(translationGroup, "InvalidEncoding", "Non specified");
            var invalidFileExtension = this.GetOrCreateItem(translationGroup, "InvalidFileExtension", "Non specified");
            var unableToReadCSV = this.GetOrCreateItem(translationGroup, "UnableToReadAsCSV", "Non specified");
            var languageMandatory = this.GetOrCreateItem(translationGroup, "LanguageMandatory", "Non specified");
            var associationMandatory = this.GetOrCreateItem(translationGroup, "AssociationMandatory", "Non specified");
            var fileMandatory = this.GetOrCreateItem(translationGroup, "FileMandatory", "Non specified");
            // Field-level errors carry placeholders for the field or column name and, in some
            // cases, a position or row.
            var fieldNotFound = this.GetOrCreateItem(translationGroup, "FieldNotFound", "Field not found error");
            var missingColumn = this.GetOrCreateItem(translationGroup, "missingColumn", "Missing column for mandatory field error");
            var emptyValueForMandatoryFieldError = this.GetOrCreateItem(translationGroup, "emptyValueForMandatoryField", "Empty value for column X at row Y");
            var fieldForbidden = this.GetOrCreateItem(translationGroup, "FieldForbidden", "No right to update field X");
            var assocDefMandatory = this.GetOrCreateItem(translationGroup, "AssociationDefinitionMandatory", "No association definition selected");

            // French error texts, one per item above.
            this.GetOrCreateLabel(criticalGeneralError, this._french, "Une erreur critique est survenue au cours de l'import. Contacter l'administrateur en cas de besoin");
            // The text names the required encoding explicitly: UTF-8 with a byte order mark, which
            // lets a reader detect the encoding from the first bytes of the file.
            this.GetOrCreateLabel(invalidEncoding, this._french, "Impossible de déterminer l'encodage du fichier. Aucun BOM trouvé, ou BOM non supporté. Veuillez envoyer uniquement des fichiers encodés en UTF-8 avec un BOM pour permettre la prise en charge des caractères étrangers. Interruption de l'import");
            this.GetOrCreateLabel(invalidFileExtension, this._french, "L'extension du fichier doit être CSV");
            this.GetOrCreateLabel(unableToReadCSV, this._french, "Impossible de lire le fichier comme un CSV valide. Vérifiez que les délimiteurs utilisés sont ceux attendus, et que le nombre de colonnes correspond au format.");
            this.GetOrCreateLabel(languageMandatory, this._french, "Vous devez spécifier la langue des éléments importés");
            this.GetOrCreateLabel(associationMandatory, this._french, "Vous devez spécifier la définition d'association des éléments importés");
            this.GetOrCreateLabel(fileMandatory, this._french, "Un fichier à importer doit être fourni");
            // {0} is the field name and {1} the column position; formatting with "Title" and 3
            // gives a message about a field named "Title" for the column at position 3.
            this.GetOrCreateLabel(fieldNotFound, this._french, "Impossible de trouver un champ nommé \"{0}\" pouvant correspondre à la colonne à la position {1}");
            this.GetOrCreateLabel(missingColumn, this._french, "Le type de métadonnée comporte un champ \"{0}\" marqué comme obligatoire mais aucune colonne n'a été trouvée dans le fichier à charger pour alimenter ce champ.");
            // The French text uses only {0}, the column name; string.Format ignores surplus
            // arguments, so callers can pass the column and the row for either language.
            this.GetOrCreateLabel(emptyValueForMandatoryFieldError, this._french, "Valeur vide trouvée pour la colonne \"{0}\", alors que le champ est marqué comme obligatoire.");
            this.GetOrCreateLabel(fieldForbidden, this._french, "Vous n'avez pas les droits requis pour mettre à jour le champ {0} associé à la colonne {1}");
            this.GetOrCreateLabel(assocDefMandatory, this._french, "Vous devez sélectionner une association");

            // English error texts follow, attached to the same items as the French block.
            this.GetOrCreateLabel(criticalGeneralError, this._english, "A critical error occurred during import. Contact the administrator if necessary");

            // Same encoding rule as the French text: only UTF-8 files with a byte order mark are
            // described as accepted.
            this.GetOrCreateLabel(invalidEncoding, this._english, "Unable to determine the encoding of the file. No BOM found, or BOM not supported. Please send only files encoded in UTF-8 with a BOM to allow foreign characters to be supported. Interruption of the import.");
            this.GetOrCreateLabel(invalidFileExtension, this._english, "The file extension must be CSV");
            this.GetOrCreateLabel(unableToReadCSV, this._english, "Unable to read the file as a valid CSV. Check that the delimiters used are the ones expected, and that the number of columns corresponds to the format.");
            this.GetOrCreateLabel(languageMandatory, this._english, "You must specify the language of the imported elements.");
            this.GetOrCreateLabel(associationMandatory, this._english, "You must specify the association definition of the imported elements.");
            this.GetOrCreateLabel(fileMandatory, this._english, "A file to be imported must be provided");

            // Same argument order as the French text: field name first, column position second.
            this.GetOrCreateLabel(fieldNotFound, this._english, "Unable to find a field with name \"{0}\" to match with column at position {1}");
            this.GetOrCreateLabel(missingColumn, this._english, "The metadata type contains a field \"{0}\" but there is no such column in loaded file to feed the field");
            // {0} is the column name and {1} the row; for column "Title" at row 12 the message
            // reads "Empty value for column "Title" at row 12, despite the field is mandatory."
            this.GetOrCreateLabel(emptyValueForMandatoryFieldError, this._english, "Empty value for column \"{0}\" at row {1}, despite the field is mandatory.");
            this.GetOrCreateLabel(fieldForbidden, this._english, "You don't have required rights to update field \"{0}\" related to column {1}");
            // English counterpart of the message shown when no association is selected.
            this.GetOrCreateLabel(assocDefMandatory, this._english, "You must select an association");
        }
    }
}
