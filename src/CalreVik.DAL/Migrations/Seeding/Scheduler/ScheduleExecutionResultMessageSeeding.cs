/*
 * Seeds the scheduler's result messages and their French and English wording. InnerExecute runs a
 * fixed list of entries. For each entry it gets a ScheduleExecutionResultMessagesRecord from the
 * result-message operation, using two strings, and then passes that record to CreateTranslation.
 * CreateTranslation forwards the record, its InternalName and four texts to the translation
 * operation. Each translation call uses the record returned just before it, so every pair must
 * stay in that order. Most message texts hold composite-format placeholders such as {0} and {1},
 * which are filled later with values from the run.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Scheduler
{
    /// <summary>
    /// Seeding unit built on DataSeedingBase. All of its work happens in the InnerExecute override.
    /// Its only state is the two operation objects it receives at construction, and neither one is
    /// reassigned after that.
    /// </summary>
    public class ScheduleExecutionResultMessageSeeding : DataSeedingBase
    {
        /// <summary>
        /// Used only by CreateTranslation, so every text written by this seed goes through this one
        /// object.
        /// </summary>
        private readonly ITranslationSeedingOperations _translationSeedingOperations;

        /// <summary>
        /// Used only in InnerExecute, to get the record each set of texts is attached to, before
        /// CreateTranslation runs for it.
        /// </summary>
        private readonly IScheduleExecutionResultMessageSeedingOperation
            _scheduleExecutionResultMessageSeedingOperation;

        /// <summary>
        /// Takes three dependencies from the caller. Only contextProvider goes to the base
        /// constructor; the two operation objects are kept in the readonly fields for later use.
        /// </summary>
        public ScheduleExecutionResultMessageSeeding(
            CalreVikContextProvider contextProvider,
            ITranslationSeedingOperations translationSeedingOperations,
            IScheduleExecutionResultMessageSeedingOperation scheduleExecutionResultMessageSeedingOperation) :
            base(contextProvider)
        {
            // Neither argument is checked for null here. A null operation object would only fail,
            // with a NullReferenceException, the first time InnerExecute or CreateTranslation
            // calls it.
            _translationSeedingOperations = translationSeedingOperations;
            _scheduleExecutionResultMessageSeedingOperation = scheduleExecutionResultMessageSeedingOperation;
        }

        /// <summary>
        /// Runs as one straight sequence with no branches or loops. Each block first asks for a
        /// record from its two strings and then writes four texts for it: French message, English
        /// message, French description, English description. To add a message, add one more such
        /// pair. If a GetOrCreate call is deleted but its CreateTranslation is kept, the build
        /// fails because the local variable is no longer declared.
        /// </summary>
        protected override void InnerExecute()
        {
            #region Planification

            // The two strings go straight to the operation object; in this entry both are
            // identical. Only these strings decide which record comes back. The local variable is
            // a handle read once, by the CreateTranslation call that follows, and its name has no
            // effect.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageError =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MetadataNotFound", "MetadataNotFound");

            // Both messages have two placeholders, {0} for the metadata name and {1} for its type,
            // so callers must supply them in that order. With ("Orders", "Table") the English text
            // becomes "The metadata Orders whose type is Table was not found in CalreVik
            // repository". The French description keeps only {0}, placed where the type goes.
            CreateTranslation(scheduleExecutionResultMessageError,
                "La métadonnée {0} dont le type est {1} n'a pas été trouvée dans le référentiel de CalreVik",
                "The metadata {0} whose type is {1} was not found in CalreVik repository",
                "La métadonnée dont le type est {0} n'a pas été trouvée dans le référentiel de CalreVik",
                "The metadata {0} whose type is {1} was not found in CalreVik repository");

            // Fetches the record named ErrorDuringImportMetadata. The variable that holds it is
            // only the handle passed to the next call.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageMetadataNotFound =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "ErrorDuringImportMetadata", "ErrorDuringImportMetadata");

            // None of the four texts has a placeholder, so the wording is fixed. Any format value
            // a caller supplies has no slot to appear in.
            CreateTranslation(scheduleExecutionResultMessageMetadataNotFound,
                "Une erreur critique s'est produite lors de l'import. L'erreur a été enregistrée, veuillez contacter l'administrateur si nécessaire.",
                "A critical error has happened during import. The error has been registered, please contact administrator in case of need.",
                "Une erreur critique s'est produite lors de l'import. L'erreur a été enregistrée, veuillez contacter l'administrateur si nécessaire.",
                "A critical error has happened during import. The error has been registered, please contact administrator in case of need.");

            // Uses the same opening sentence as the previous entry, but its message texts end with
            // a slot for extra detail.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageImportError =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "ErrorDuringImportMetadataWithComplement", "ErrorDuringImportMetadataWithComplement");

            // The trailing "{0}." adds the caller's detail after the fixed sentence. With "File is
            // empty", the English message becomes "A critical error has happened during import.
            // File is empty.". Both descriptions leave out the slot and stop after the first
            // sentence.
            CreateTranslation(scheduleExecutionResultMessageImportError,
                "Une erreur critique s'est produite lors de l'import. {0}.",
                "A critical error has happened during import. {0}.",
                "Une erreur critique s'est produite lors de l'import.",
                "A critical error has happened during import.");

            // Once more the record name is repeated as the second string; the variable is read
            // only by the next call.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageErrorDuringSchedule =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "ErrorDuringParsingImportMetadata", "ErrorDuringParsingImportMetadata");

            // Both messages are just "{0}", so the whole text shown comes from the caller. For
            // example, "Unexpected end of file" becomes the entire message. Only the two
            // descriptions contain fixed wording about the failed analysis or decoding.
            CreateTranslation(scheduleExecutionResultMessageErrorDuringSchedule,
                "{0}",
                "{0}",
                "La planification a échoué en raison d’une erreur détectée lors de l’analyse ou du décodage du fichier.",
                "The schedule has failed due to an error detected during the analysis or decoding of the file.");

            // Both strings are the same name. The record returned here feeds only the
            // CreateTranslation call below.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageQueryAnalysisError =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "QueryAnalysisError", "QueryAnalysisError");

            // The <br> tag is stored as literal characters inside all four texts. Whatever
            // displays them receives the markup, with the caller's {0} content placed right after
            // it.
            CreateTranslation(scheduleExecutionResultMessageQueryAnalysisError,
                "Une erreur est survenue durant l'analyse de la requête SQL : <br>{0}",
                "An error has occured during SQL query analysis:<br>{0}",
                "Une erreur est survenue durant l'analyse de la requête SQL :<br>{0}",
                "An error has occured during SQL query analysis:<br>{0}");

            // One record per missing kind of repository object starts here: database, schema,
            // table or view or synonym, stored procedure and column, each with its own name.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageMissingDatabase =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MissingDatabase", "MissingDatabase");

            // {0} takes the database name. With "SALESDB", the English text reads "The Database
            // SALESDB is not present in the CalreVik repository. …". The descriptions are short
            // titles without placeholders.
            CreateTranslation(scheduleExecutionResultMessageMissingDatabase,
                "La base de donnée {0} n'est présente dans le référentiel de CalreVik, Il faut importer cette base de données et exécuter de nouveau la planification.",
                "The Database {0} is not present in the CalreVik repository. You have to import this database and run the schedule again",
                "Base de données manquante",
                "Missing database");

            // Same pattern as the database entry, but keyed by the schema name.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageMissingSchema =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MissingSchema", "MissingSchema");

            // {0} takes the schema name. The rest of the sentence asks the user to check that the
            // schema was imported.
            CreateTranslation(scheduleExecutionResultMessageMissingSchema,
                "Le schéma {0} n'est présente dans le référentiel de CalreVik, Assurez-vous que vous avez importé ce schéma dans la base de données.",
                "Schema {0} is not present in the CalreVik repository. Make sure that you had imported this schema into the database.",
                "schéma de base de données manquant",
                "Missing schema of database");

            // Covers three object kinds under one record, so callers use the same message for a
            // table, a view or a synonym.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageMissingTableViewSynonym =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MissingTableViewSynonym", "MissingTableViewSynonym");

            // One slot, {0}, for the object name. The descriptions have no placeholder.
            CreateTranslation(scheduleExecutionResultMessageMissingTableViewSynonym,
                "La table, la vue ou le synonyme {0} n’est pas présent(e) dans le référentiel de CalreVik, Assurez-vous qu'il/ou elle est toujours présent(e) dans la base de données",
                "The table, view or synonym {0} is not present in the CalreVik repository, Make sure that he / or she is still present in the database",
                "Table, vue ou synonym manquant(e)",
                "Missing database");

            // Stored-procedure counterpart of the entries above.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageMissingStoredProcedure =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MissingStoredProcedure", "MissingStoredProcedure");

            // {0} takes the procedure name. With "dbo.LoadFacts", the English text starts "The
            // stored procedure dbo.LoadFacts is not present …".
            CreateTranslation(scheduleExecutionResultMessageMissingStoredProcedure,
                "La procédure stockée {0} n’est pas présent(e) dans le référentiel de CalreVik, Assurez-vous qu'elle est toujours présente dans la base de données",
                "The stored procedure {0} is not present in the CalreVik repository, Make sure that she is still present in the database",
                "Procédure stockée manquante",
                "Missing stored procedure");

            // Here the second string is not a copy of the first but a full sentence. Later entries
            // pass a repeated name, a sentence or an empty string in this position.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageMissingColumn =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MissingColumn", "Warning raised if we don't find the column in the repository");

            // The two descriptions share one line but are still separate arguments, in the same
            // order as the parameters: French first, then English.
            CreateTranslation(scheduleExecutionResultMessageMissingColumn,
                "La colonne {0} n’est pas présente dans le référentiel de CalreVik",
                "The column {0} is not present in the CalreVik repository.",
                "Colonne manquante)", "Missing column");

            // Used when a name matches more than one metadata entry, as the message text below
            // states.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageMissingMultipleMetadataFound =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MultipleMetadataFound", "MultipleMetadataFound");

            // {0} is the name that was matched several times, e.g. "Customer" gives "There are
            // multiple metadata with the name Customer in the CalreVik repository.".
            CreateTranslation(scheduleExecutionResultMessageMissingMultipleMetadataFound,
                "Il existe plusieurs métadonnées au nom de {0} dans le référentiel de CalreVik.",
                "There are multiple metadata with the name {0} in the CalreVik repository.",
                "Plusieurs métadonnées avec le même nom",
                "Multiple database found having the sae name");

            // Record for an association that cannot be found.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageMissingAssociationInstance =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MissingAssociationInstance", "MissingAssociationInstance");

            // {0} takes the association identifier. The descriptions carry fixed titles.
            CreateTranslation(scheduleExecutionResultMessageMissingAssociationInstance,
                "Il n'existe aucune association {0} dans le référentiel de CalreVik.",
                "There is no association {0} in the CalreVik repository.",
                "Instance d'association non trouvée",
                "Association instance not found");

            // Unlike the entries before it, this message names both an object and the semantic
            // layer that contains it.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageMissingMetadataObject =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MissingMetadataObject", "MissingMetadataObject");

            // Two slots: {0} is the object and {1} is the semantic layer. With ("Revenue",
            // "Finance") the English text reads "The object Revenue  of semantic layer Finance is
            // not present …", keeping the double space exactly as stored.
            CreateTranslation(scheduleExecutionResultMessageMissingMetadataObject,
                "L’objet {0} de la couche sémantique {1} n’est pas présent dans le référentiel de CalreVik. Il faut importer ou mettre à jour cette couche sémantique et exécuter de nouveau la planification",
                "The object {0}  of semantic layer {1} is not present in the CalreVik repository. You have to import or update this semantic layer and run the schedule again",
                "Semantic layer object de la couche sémantique non trouvé",
                "Semantic layer object of specific semantic layer not found");

            // Layer-level counterpart of the previous entry, with one slot instead of two.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageMissingSemanticLayer =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MissingSemanticLayer", "MissingSemanticLayer");

            // Curly typographic quotes surround {0} in both messages, so the layer name shows up
            // quoted, e.g. ‘Finance’.
            CreateTranslation(scheduleExecutionResultMessageMissingSemanticLayer,
                "La couche sémantique ‘{0}’ n’est pas présente dans le référentiel de CalreVik. Il faut importer cette couche sémantique et exécuter de nouveau la planification",
                "The semantic layer ‘{0}’ is not present in the CalreVik repository. You have to import this semantic layer and run the schedule again",
                "Instance de semantic layer non trouvée",
                "Semantic layer instance not found");

            // This is the first of six entries whose names contain Connectivity. Each one passes a
            // short sentence as the second string instead of repeating the name.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageProcessingConnectivityError =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "ProcessingConnectivityError", "Error during processing the connectivity");

            // {0} follows a colon and carries the caller's error detail. With "HTTP 500", the
            // English text is "An error occurred while processing the connectivity result: HTTP
            // 500".
            CreateTranslation(scheduleExecutionResultMessageProcessingConnectivityError,
                "Une erreur est survenue durant le traitement du résultat de la connectivité : {0}",
                "An error occurred while processing the connectivity result: {0}",
                "Une erreur est survenue lors du traitement du résultat de la connectivité",
                "An error occurred while processing the connectivity result");

            // The informational record, separate from the error record above.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageProcessingConnectivityInfos =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "ProcessingConnectivityInfos", "Information during processing the connectivity");

            // Both messages are only "{0}", so the caller supplies all of the displayed text. The
            // descriptions say it is an informational message.
            CreateTranslation(scheduleExecutionResultMessageProcessingConnectivityInfos,
                "{0}",
                "{0}",
                "Message d'information sur l'exécution de la connectivité",
                "Connectivity execution information message");

            // The record for the OK status, separate from the informational one even though their
            // message texts are identical.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageProcessingConnectivityOk =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "ProcessingConnectivityOk", "Message during processing the connectivity");

            // As in the previous entry, only {0} appears in the messages. These two records differ
            // only in their name strings and their descriptions.
            CreateTranslation(scheduleExecutionResultMessageProcessingConnectivityOk,
                "{0}",
                "{0}",
                "Message d'information sur l'exécution de la connectivité lorsque le statut est OK",
                "Information message about the execution of the connectivity when the status is OK");

            // The first string is used exactly as written, because it is the text passed to the
            // operation object.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageProcessingConnectivityWarn =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "ProcessingConnectivtyWarn", "Warning during processing the connectivity");

            // Puts a fixed label in front of the caller's text. "timeout after 30 s" becomes
            // "Warning: timeout after 30 s" in English and "Avertissement : timeout after 30 s" in
            // French.
            CreateTranslation(scheduleExecutionResultMessageProcessingConnectivityWarn,
                "Avertissement : {0}",
                "Warning: {0}",
                "Message d'avertissement sur l'exécution de la connectivité",
                "Connectivity execution warning message");

            // Used for a failure while connecting to the tool itself, according to its second
            // string.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageLoggingConnectivityError =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "LoggingConnectivityError", "Error when connecting to the tool");

            // {0} names the target of the connection. With "Snowflake", the English text reads
            // "Error when connecting to Snowflake, please check your credentials.".
            CreateTranslation(scheduleExecutionResultMessageLoggingConnectivityError,
                "Erreur lors de la connexion à {0}, veuillez vérifier vos identifiants.",
                "Error when connecting to {0}, please check your credentials.",
                "Message d'erreur lors de la connexion à l'outil",
                "Error message when connecting to the tool");

            // The last of the six connectivity entries, for failures while retrieving metadata.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageTraverseConnectivityError =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "TraverseConnectivityError", "Error during metadata recovery");

            // {0} follows " : " and carries the caller's detail. Both descriptions are fixed
            // titles.
            CreateTranslation(scheduleExecutionResultMessageTraverseConnectivityError,
                "Erreur lors de la récupération des métadonnées : {0}",
                "Error while retrieving metadata : {0}",
                "Message d'erreur lors de la récupération des métadonnées",
                "Error message when retrieving metadata");

            // Record for failures during document analysis.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageDocumentAnalysisError =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "DocumentAnalysisError", "Error during analyze of a document");

            // There is no space between the period and {0}, so the caller's text is attached
            // directly. With " Page 3 unreadable" (note the leading space) the English text is "An
            // error occurred during the analysis of the document. Page 3 unreadable".
            CreateTranslation(scheduleExecutionResultMessageDocumentAnalysisError,
                "Une erreur est survenue lors de l'analyse du document.{0}",
                "An error occurred during the analysis of the document.{0}",
                "Message d'erreur sur l'analyse d'un document.",
                "Error message on document analysis.");

            // Semantic-layer counterpart of the document entry, but without a slot.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageSemanticLayerAnalysisError =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "SemanticLayerAnalysisError", "Error during analyze of a semantic layer");

            // No placeholders in any of the four texts, so the message always reads the same.
            CreateTranslation(scheduleExecutionResultMessageSemanticLayerAnalysisError,
                "Une erreur est survenue lors de l'analyse de la couche sémantique.",
                "An error occurred during the analysis of the semantic layer.",
                "Message d'erreur sur l'analyse d'une couche sémantique.",
                "Error message on semantic layer analysis.");

            // This entry and the three after it (parameters, sheets, dashboards) follow one shape:
            // a sentence as the second string and placeholder-free texts.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageQueriesRecoveryError =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "QueriesRecoveryError", "Error while retrieving requests");

            // The text is fixed, so a caller cannot add the failing query's details to this
            // message.
            CreateTranslation(scheduleExecutionResultMessageQueriesRecoveryError,
                "Une erreur est survenue lors de la récupération des requêtes.",
                "An error occurred while retrieving the queries.",
                "Message d'erreur sur la récupération des requêtes.",
                "Error message about query recovery.");

            // Second of the four retrieval-error entries, for parameters.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageParametersRecoveryError =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "ParametersRecoveryError", "Error while retrieving parameters");

            // Fixed wording with no slot, like the queries entry above.
            CreateTranslation(scheduleExecutionResultMessageParametersRecoveryError,
                "Une erreur est survenue lors de la récupération des paramètres.",
                "An error occurred while retrieving the parameters.",
                "Message d'erreur lors de la récupération des paramètres.",
                "Error message about parameter recovery.");

            // Third retrieval-error entry, for sheets.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageSheetsRecoveryError =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "SheetsRecoveryError", "Error while retrieving sheets");

            // The English description ends with two periods. It is stored as written because the
            // text is passed through unchanged.
            CreateTranslation(scheduleExecutionResultMessageSheetsRecoveryError,
                "Une erreur est survenue lors de la récupération des feuilles.",
                "An error occurred while retrieving the sheets.",
                "Message d'erreur lors de la récupération des feuilles",
                "Error message about sheet recovery..");

            // Last of the four retrieval-error entries, for dashboards.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageDashboardsRecoveryError =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "DashboardsRecoveryError", "Error while retrieving dashboards");

            // Fixed wording in all four texts; no format value appears in the result.
            CreateTranslation(scheduleExecutionResultMessageDashboardsRecoveryError,
                "Une erreur est survenue lors de la récupération des tableaux de bord.",
                "An error occurred while retrieving the dashboards.",
                "Message d'erreur lors de la récupération des tableaux de bord.",
                "Error message about dashboard recovery..");

            // From here on the local is declared with var. It takes the same return type that the
            // explicitly typed entries above already assign to
            // ScheduleExecutionResultMessagesRecord, so the CreateTranslation call still accepts
            // it.
            var scheduleExecutionResultMessageColumnDerivedNotFound = _scheduleExecutionResultMessageSeedingOperation
                .GetOrCreateScheduleExecutionResultMessage(
                    "ColumnDerivedNotFounWarn", "Warning column derived notfound");

            // All four texts end in {0}, the derived table the message refers to. The French
            // message and French description are the same string, and so are the two English
            // strings.
            CreateTranslation(scheduleExecutionResultMessageColumnDerivedNotFound,
                "Aucune colonne physique n'a été trouvée dans le sql de la table dérivée {0}.",
                "No physical column was found in the derived table's sql {0}",
                "Aucune colonne physique n'a été trouvée dans le sql de la table dérivée {0}.",
                "No physical column was found in the derived table's sql {0}");

            // The second string is an empty string here. Several later entries that report a line
            // number do the same.
            var scheduleExecutionResultMessageAncestryNotFound = _scheduleExecutionResultMessageSeedingOperation
                .GetOrCreateScheduleExecutionResultMessage("AncestryNotFound", "");

            // {0} follows "line number:" with no space. With 12, the English text is "Ancestry not
            // found,line number:12". The descriptions drop the slot.
            CreateTranslation(scheduleExecutionResultMessageAncestryNotFound,
                "La metadadonnée parent n'existe pas,erreur à la ligne :{0}",
                "Ancestry not found,line number:{0}",
                "La metadadonnée parent n'existe pas",
                "Connectivity execution information message");

            // Companion of the previous entry, used when more than one parent is found instead of
            // none.
            var scheduleExecutionResultMessageMultiAncestryFound = _scheduleExecutionResultMessageSeedingOperation
                .GetOrCreateScheduleExecutionResultMessage("MultiAncestryFound", "");

            // Same layout as the ancestry-not-found entry: the line number goes into {0} right
            // after the colon, e.g. "Many ancestry found,line number:12".
            CreateTranslation(scheduleExecutionResultMessageMultiAncestryFound,
                "Plusieurs metadonnées parent ont été trouvé,erreur à la ligne :{0}",
                "Many ancestry found,line number:{0}",
                "Plusieurs metadonnées parent ont été trouvé",
                "Many ancestry found");

            // Record for a required field with no value, reported per line like the two entries
            // above.
            var scheduleExecutionResultMessageMissingMandatoryField = _scheduleExecutionResultMessageSeedingOperation
                .GetOrCreateScheduleExecutionResultMessage("MissingMandatatoryField", "");

            // {0} takes the line number. With 5, the English text reads "Missing mandatory field,
            // line number:5".
            CreateTranslation(scheduleExecutionResultMessageMissingMandatoryField,
                "un champs obligatoire est manquant, erreur à la ligne:{0}",
                "Missing mandatory field, line number:{0}",
                "un champs obligatoire est manquant",
                "Missing mandatory field");

            // Unlike the line-based entries, this one reports a mapping problem for the loaded
            // file, using the metadata type and field names.
            var scheduleExecutionResultMessageMissingMetadataMandatoryFieldInMapping =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MissingMetadataMandatoryFieldInMapping", "");

            // The \" escapes put literal double quotes around both slots. With ("Report", "Owner")
            // the English text reads "The metadata type "Report" contains a field "Owner" but
            // there is no such column …". Here {0} is the type and {1} is the field.
            CreateTranslation(scheduleExecutionResultMessageMissingMetadataMandatoryFieldInMapping,
                "Le type de métadonnée \"{0}\" comporte un champ \"{1}\" marqué comme obligatoire mais aucune colonne n'a été trouvée dans le fichier à charger pour alimenter ce champ.",
                "The metadata type \"{0}\" contains a field \"{1}\" but there is no such column in loaded file to feed the field",
                "Un champ obligatoire de métadonnée est manquant dans le mapping",
                "A mandatory metadata field is missing from the mapping");

            // Association counterpart of the previous mapping entry.
            var scheduleExecutionResultMessageMissingAssociationMandatoryFieldInMapping =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MissingAssociationMandatoryFieldInMapping", "");

            // The slot order is the reverse of the metadata entry above: {0} is the field and {1}
            // is the association. With ("Role", "Owns") the English text reads "The field "Role"
            // from association "Owns" is mandatory …".
            CreateTranslation(scheduleExecutionResultMessageMissingAssociationMandatoryFieldInMapping,
                "Le champ \"{0}\" de l'association \"{1}\" marqué comme obligatoire mais aucune colonne n'a été trouvée dans le fichier à charger pour alimenter ce champ.",
                "The field \"{0}\" from association \"{1}\" is mandatory but there is no such column in loaded file to feed the field",
                "Un champ obligatoire d'association est manquant dans le mapping",
                "A mandatory association field is missing from the mapping");

            // Record for a line rejected because of permissions on a metadata type.
            var scheduleExecutionResultMessageNotRightMetdataType = _scheduleExecutionResultMessageSeedingOperation
                .GetOrCreateScheduleExecutionResultMessage("NotRightMetdataType", "");

            // {0} takes the line number, after "line number:" with no space in between.
            CreateTranslation(scheduleExecutionResultMessageNotRightMetdataType,
                "Aucun droits sur le type de metadonnée, erreur à la ligne:{0}",
                "Not right of metadata type, line number:{0}",
                "Aucun droits sur le type de metadonnée",
                "Not right of metadata type");

            // Record for missing edit rights on specific fields.
            var scheduleExecutionResultMessageNoRightField = _scheduleExecutionResultMessageSeedingOperation
                .GetOrCreateScheduleExecutionResultMessage("NoRightField", "");

            CreateTranslation(scheduleExecutionResultMessageNoRightField,
                "L'utilisateur n'a pas les droits d'édition sur le(s) champ(s): {0} pour le type {1} ligne {2}",
                "User Doesn't have edition right on field(s): {0} for type {1} line {2}",
                "L'utilisateur n'a pas les droits d'édition sur le(s) champ(s)",
                "User Doesn't have edition right on field(s)");

            // Record for a line whose values match several metadata instances.
            var scheduleExecutionResultMessageMultiMatchingMetadataFound =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MultiMatchingMetadataFound", "");

            // {0} is the line number. Both descriptions leave out the slot.
            CreateTranslation(scheduleExecutionResultMessageMultiMatchingMetadataFound,
                "Plusieurs instance de metadonnées ont été trouvé, erreur à la ligne:{0}",
                "Many metadata instance found, line number:{0}",
                "Plusieurs instance de metadonnées ont été trouvé",
                "Many metadata instance found");

            // Record for failures while creating field values for a line.
            var scheduleExecutionResultMessageErrorLoadingFieldValue = _scheduleExecutionResultMessageSeedingOperation
                .GetOrCreateScheduleExecutionResultMessage("ErrorLoadingFieldValue", "");

            // {0} takes the line number; with 3 the English text ends "line number:3".
            CreateTranslation(scheduleExecutionResultMessageErrorLoadingFieldValue,
                "Erreur lors de la creation des valeurs de champs, erreur à la ligne:{0}",
                "Error in create field value, line number:{0}",
                "Erreur lors de la creation des valeurs de champs",
                "Error in create field value");

            // The second string is a sentence, and it matches the English description below word
            // for word.
            var scheduleExecutionResultMessageNotEditableField = _scheduleExecutionResultMessageSeedingOperation
                .GetOrCreateScheduleExecutionResultMessage("NotEditableField",
                    "Information message when a user try to edit a field that is not editable");

            // Two slots: {0} is the field, shown inside literal quotes, and {1} is the row. With
            // ("Status", 4), the English text reads "Unable to update field "Status" for row 4:
            // The field is not editable.".
            CreateTranslation(scheduleExecutionResultMessageNotEditableField,
                "Impossible de modifier le champ \"{0}\" pour la ligne {1} : Le champ n'est pas éditable",
                "Unable to update field \"{0}\" for row {1}: The field is not editable.",
                "Message d'information lorsqu'un utilisateur tente de modifier un champ qui n'est pas modifiable",
                "Information message when a user try to edit a field that is not editable");

            // Record for an attempt to associate a metadata entry with itself.
            var scheduleExecutionResultMessageNotPossibleToAssociatedMetadataOnInSelf =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "NotPossibleToAssociatedMetadataOnInSelf", "");

            // {0} is the line number, after "line number:" with no space.
            CreateTranslation(scheduleExecutionResultMessageNotPossibleToAssociatedMetadataOnInSelf,
                "Impossible d'associer une metadonnée sur elle même, erreur à la ligne :{0}",
                "Not possible associated metadata instance on in self, line number:{0}",
                "Impossible d'associer une metadonnée sur elle même",
                "Not possible associated metadata instance on in self");

            // The second string is a full sentence spread over its own line; it is still one
            // argument.
            var scheduleExecutionResultMessageParentAlreadyExistForMetadataType =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "ParentAlreadyExistForMetadataType",
                    "Schedule execution message when the user tries to associate a parent metadata when another one is already defined");

            CreateTranslation(scheduleExecutionResultMessageParentAlreadyExistForMetadataType,
                "La métadonnée \"{0}\" avec l'ID {1} a déjà un parent pour le type de métadonnée {2}. Ligne {3}.",
                "The metadata \"{0}\" with ID {1} already has a parent for the metadata type {2}. Line {3}",
                "Impossible d'avoir 2 métadonnées parentes du même type",
                "Impossible to have 2 parent metadata of the same type");

            // Association-related counterpart of the first entry in the list, with its own record
            // name.
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessageMissingMetadataForAssociation =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MetadataNotFoundForAssociation", "MetadataNotFoundForAssociation");

            // Two slots: {0} is the type and {1} is the line. With ("Table", 8) the English text
            // ends "…CalreVik repository,error line number : 8". The descriptions keep only {0}.
            CreateTranslation(scheduleExecutionResultMessageMissingMetadataForAssociation,
                "La métadonnée dont le type est {0} n'a pas été trouvée dans le référentiel de CalreVik,erreur à la ligne {1}",
                "The metadata whose type is {0} was not found in CalreVik repository,error line number : {1}",
                "La métadonnée dont le type est {0} n'a pas été trouvée dans le référentiel de CalreVik",
                "The metadata whose type is {0} was not found in CalreVik repository");

            // Unlike the entries around it, this one is worded as a warning: the texts say the
            // line was already processed in the same import.
            var scheduleExecutionResultMessageFileDuplicateLine =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "DuplicateLineWarn", "Warning raised when several identical lines are present in the imported file");

            CreateTranslation(scheduleExecutionResultMessageFileDuplicateLine,
                "La ligne {0} a déjà été traitée dans le même import",
                "Line {0} has already been processed in the same import",
                "Avertissement levé lorsque plusieurs lignes identiques sont présentes dans le fichier importé",
                "Warning raised when several identical lines are present in the imported file");

            // Record for a line that matches several associations.
            var scheduleExecutionResultMessageMultiAssociationFound =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MultiAssociationFound", "");

            // {0} takes the line number. The descriptions call this an error message.
            CreateTranslation(scheduleExecutionResultMessageMultiAssociationFound,
                "Plusieurs associations ont été trouvées, erreur à la ligne:{0}",
                "Many associations found, line number:{0}",
                "Message d'erreur lorsque plusieurs associations ont été trouvées",
                "Error message when several associations have been found");

            // Record tied to the rule that source and target column counts must be equal.
            var scheduleExecutionResultMessageSourceTargetColumnDifferentForStarColumn =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "SourceTargetColumnDifferentForStarColumn", "SourceTargetColumnDifferentForStarColumn");

            // No slots. The "*" in both descriptions is a literal asterisk, not a format token, so
            // it is shown as written.
            CreateTranslation(scheduleExecutionResultMessageSourceTargetColumnDifferentForStarColumn,
                "Le nombre de colonne source n'est pas identique au nombre de colonne cible",
                "The number of source columns is not the same as the number of target columns",
                "Pour une transformation *, il faut que le nombre de colonne source soit le même que le nombre de colonne cible",
                "For a transformation *, the number of source columns must be the same as the number of target columns");

            // This entry and the four after it mention Power BI, the Power Query M language or DAX
            // in their texts.
            var scheduleExecutionResultMessageCouldNotFindOrDownloadReportFile =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "CouldNotFindOrDownloadReportFile", "CouldNotFindOrDownloadReportFile");

            // {0} carries the reason the download failed. Only the descriptions mention Power BI
            // and the report's size.
            CreateTranslation(scheduleExecutionResultMessageCouldNotFindOrDownloadReportFile,
                "Le rapport n'a pas pu être téléchargé : {0}",
                "The report couldn't be downloaded : {0}",
                "Rapport Power BI introuvable ou impossible à télécharger pour son volume",
                "The Power BI Report not found or couldn't be downloaded due to its volume");

            // Record for failures of the metadata scan itself.
            var scheduleExecutionResultMessageErrorDuringThePowerBiMetadataScanning =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "ErrorDuringThePowerBiMetadataScanning", "ErrorDuringThePowerBiMetadataScanning");

            // {0} holds the error text, which follows "the following error" with a single space.
            CreateTranslation(scheduleExecutionResultMessageErrorDuringThePowerBiMetadataScanning,
                "Erreur lors de l'éxecution du scan des métadonnées pour la raison suivante {0}",
                "The Power BI metadata scanning encountered the following error {0}",
                "Erreur lors du lancement du scan des métadonnées par l'API Power BI",
                "Error when launching metadata scan by Power BI API");

            // Record for scans refused because of permissions; its two strings are identical and
            // split over two lines.
            var scheduleExecutionResultMessageMissingRightsDuringThePowerBiMetadataScanning =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MissingRightsDuringThePowerBiMetadataScanning",
                    "MissingRightsDuringThePowerBiMetadataScanning");

            // {0} follows "Status:" and carries the status the caller received. With
            // "Unauthorized", the English text ends "Status: Unauthorized".
            CreateTranslation(scheduleExecutionResultMessageMissingRightsDuringThePowerBiMetadataScanning,
                "Les droits du compte utilisé sont insuffisants. Veuillez vous rapprocher de l'administrateur Power BI pour appliquer les droits d'administrateur pour analyser cet élément. Status : {0}",
                "Insufficient permissions for the account used. Please contact the Power BI administrator to apply the administator rights to analyze this item. Status: {0}",
                "Droits insuffisants pour le scan des métadonnées l'API Power BI",
                "Insufficient permissions for metadata scan by Power BI API");

            // Record for cases where column ancestry cannot be computed.
            var scheduleExecutionResultMessageColumnAscendanceNotFound =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "ColumnAscendanceNotFound", "ColumnAscendanceNotFound");

            // The messages have no slots. The French description mentions Power Query M, while the
            // English one mentions DAX.
            CreateTranslation(scheduleExecutionResultMessageColumnAscendanceNotFound,
                "L'ascendance de la colonne n'a pas pu être calculée",
                "Column ancestry could not be calculated",
                "Analyse du Power Query M : L'ascendance de la colonne n'a pas pu être calculée",
                "DAX analyze : Column ancestry could not be calculated");

            // Record for a scan that returns no tables for a dataset.
            var scheduleExecutionResultMessageDatasetTablesNotFound =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "DatasetTablesNotFound", "DatasetTablesNotFound");

            // No placeholders. The French message and French description are the same string, and
            // so are the two English strings.
            CreateTranslation(scheduleExecutionResultMessageDatasetTablesNotFound,
                "L'API de scan des métadonnées n'a retourné aucune table pour ce dataSet (couche sémantique)",
                "Metadata scan API did not return any table for this dataSet (semantic layer)",
                "L'API de scan des métadonnées n'a retourné aucune table pour ce dataSet (couche sémantique)",
                "Metadata scan API did not return any table for this dataSet (semantic layer)");

            // Record for errors raised by the SQL parser.
            var scheduleExecutionResultMessageSqlParserServiceParsing =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "SqlParserServiceParsing", "SqlParserServiceParsing");

            // The placeholders are used in reverse order: {1} is the model and {0} is the error.
            // With ("unexpected token", "ModelA") the English text reads "An error throw during
            // SQL parsing with the model ModelA, unexpected token ", including the trailing space.
            CreateTranslation(scheduleExecutionResultMessageSqlParserServiceParsing,
                "Une erreur lors du SQL parsing a été rencontré avec le modèle {1}, {0}",
                "An error throw during SQL parsing with the model {1}, {0} ",
                "Pendant l'analyse de l'actionCode une erreur de parsing a été rencontré",
                "During Actioncode analyze, an error throw");

            // The first of three file-reading entries: .proc, .sql and map files.
            var scheduleExecutionResultMessageProcFileNotFound =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "ProcFileNotFound", "ProcFileNotFound");

            // {0} names the .proc file. The descriptions are passed as two arguments on one line.
            CreateTranslation(scheduleExecutionResultMessageProcFileNotFound,
                "Problème de lecture pour le fichier .proc  {0}",
                "Error during analyze of proc file {0}",
                "L'analyse du fichier .proc  a rencontré un problème", "Error during analyze of proc file");

            // Counterpart of the .proc entry for .sql files.
            var scheduleExecutionResultMessageSqlFileNotFound =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "SqlFileNotFound", "SqlFileNotFound");

            // {0} takes the .sql file name. With "load.sql", the English text is "Problem reading
            // .sql file load.sql".
            CreateTranslation(scheduleExecutionResultMessageSqlFileNotFound,
                "Problème de lecture pour le fichier .sql {0}",
                "Problem reading .sql file {0}",
                "L'analyse du fichier .sql a rencontré un problème",
                "A problem parsing the .sql file has occurred");

            // Counterpart of the two entries above for map files.
            var scheduleExecutionResultMessageMapFileNotFound =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "MapFileNotFound", "MapFileNotFound");

            // {0} is the map file. The French description ends with a trailing space, which is
            // stored as written.
            CreateTranslation(scheduleExecutionResultMessageMapFileNotFound,
                "Erreur lors de l'analyse du fichier {0}",
                "Error during the map file {0} analyze",
                "Pandant l'analyse du fichier map, une erruer a été rencontré ",
                "During file map analyze , an error throw");

            // Record for a context that is missing for a schema.
            var scheduleExecutionResultMessageConfigurationServerNotFound =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "ConfigurationServerNotFound", "ConfigurationServerNotFound");

            // Two slots: {0} is the context and {1} is the schema. With ("PROD", "sales") the
            // English text reads "The context PROD was not found for the schema sales".
            CreateTranslation(scheduleExecutionResultMessageConfigurationServerNotFound,
                "Le contexte {0} n'a pas été trouvé pour le schéma {1}",
                "The context {0} was not found for the schema {1}",
                "Le contexte passé en paramètre lors de la planification n'existe pas",
                "The context put in the schedule parametter doesn't exist to this schema");

            // Extends the previous entry with the server. Its second string is a sentence instead
            // of a repeated name.
            var scheduleExecutionResultMessageConfigurationSchemaNotFound =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "ConfigurationSchemaNotFound", "Information message in Stambia when the configuration doesn't found for the schema");

            // Three slots: context, schema, server. With ("PROD", "sales", "srv1") the English
            // text reads "The context PROD was not found for the schema sales in the server srv1".
            // The descriptions repeat the previous entry's idea without slots.
            CreateTranslation(scheduleExecutionResultMessageConfigurationSchemaNotFound,
                "Le contexte {0} n'a pas été trouvé pour le schéma {1} dans le serveur {2}",
                "The context {0} was not found for the schema {1} in the server {2}",
                "Le contexte passé en paramètre lors de la planification n'existe pas",
                "The context provided in the schedule parameter does not exist for this schema");
            
            // Record for failures while retrieving the children of a job element.
            var scheduleExecutionResultMessageErrorJobElementChild = _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                "ErrorJobElementChild", "ErrorJobElementChild");

            // {0} names the job element and follows the colon in the English message. The
            // descriptions have no slot.
            CreateTranslation(scheduleExecutionResultMessageErrorJobElementChild,
                "Une erreur s'est produit lors de la récuperation des enfants du job élément {0}",
                "Error during child element recovery, job element : {0}",
                "Une erreur s'est produit lors de la récuperation des enfants du job élément",
                "Error during child element recuperation");
            
            // The last entry in the list. Its second string is a sentence about missing database
            // rights in a connectivity.
            var scheduleExecutionResultMessageNoRightOnDatabase =
                _scheduleExecutionResultMessageSeedingOperation.GetOrCreateScheduleExecutionResultMessage(
                    "NoRightOnDatabase", "Message display in the connectivity when we don't have database rights");

            // No placeholders. The message lists everything that cannot be read, and the
            // descriptions name Snowflake as the connectivity.
            CreateTranslation(scheduleExecutionResultMessageNoRightOnDatabase,
                "Vous ne disposez pas des droits sur la base de données, les informations sur les tasks, les streams, les clés primaires et les vues matérialisées ne sont pas accessibles",
                "You don't have database rights, information about tasks, streams, primary keys and materialized views are not accessible",
                "Message dans les connectivités (Snowflake) lorsqu'on ne dispose pas des droits sur la base de données",
                "Message in connectivity (Snowflake) when we don't have database rights");
            #endregion
        }

        /// <summary>
        /// A constant reported through the base-class override. Nothing in this class reads it.
        /// </summary>
        public override int Priority => 30000;

        /// <summary>
        /// Reports SeedingClassCategories.Entities through the base-class override. Like Priority,
        /// it is not read inside this class.
        /// </summary>
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;

        /// <summary>
        /// Applies the same pattern to every message: the record and all four texts go to the
        /// translation operation in a fixed order. Callers must pass the French message, English
        /// message, French description and English description in that order; swapping two
        /// arguments would store each text under the wrong language or role.
        /// </summary>
        private void CreateTranslation(
            ScheduleExecutionResultMessagesRecord scheduleExecutionResultMessage,
            string french,
            string english,
            string frenchDescription,
            string englishDescription)
        {
            // The key passed with the texts is the record's InternalName, read from the record
            // returned by the previous GetOrCreate call, so the texts follow whatever name that
            // record carries.
            _translationSeedingOperations.CreateTranslationForEntity(
                scheduleExecutionResultMessage,
                scheduleExecutionResultMessage.InternalName,
                french,
                english,
                frenchDescription,
                englishDescription);
        }
    }
}
