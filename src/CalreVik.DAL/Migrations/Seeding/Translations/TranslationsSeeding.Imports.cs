/*
 * Seeds French and English texts for several screens and notifications: the scheduler flow table,
 * the generic CSV import screen and its result mail, and the translation and metadata import
 * features with their error messages. Every method follows the same three steps. It obtains a
 * group by key, obtains that group's items by key, then attaches one label per language to each
 * item. The group must therefore exist before its items, and each item before its labels. Item
 * keys come either from nameof on members of the *Keys types or from string literals, and the
 * reading side must use exactly the same spelling.
 */
using CalreVik.DAL.Enumerations;
using CalreVik.Framework.DAL;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
  public partial class TranslationsSeeding : TranslationSeedingBase
  {
    /// <summary>
    /// Scheduler's flow table section
    /// </summary>
    private void ImportFlowTable()
    {
      // scheduler's flow table 
      var group = GetOrCreateGroup("SchedulerFlowTable",
        "Scheduler Flow Table",
        _keyedElementsType,
        true);

      // The key and the second argument are both the result of nameof, which yields only the
      // simple member name, here "Database". Renaming that member in
      // SchedulerFlowTableTranslationsKeys therefore changes the key this call writes.
      var itemDatabase = GetOrCreateItem(group, nameof(SchedulerFlowTableTranslationsKeys.Database), nameof(SchedulerFlowTableTranslationsKeys.Database), true);
      // Same pattern as the item above. The key and the second argument are both "StorageSource",
      // taken from the member name.
      var itemStorageSource = GetOrCreateItem(group, nameof(SchedulerFlowTableTranslationsKeys.StorageSource), nameof(SchedulerFlowTableTranslationsKeys.StorageSource), true);
      
      // The key is "DatabaseDropDown", but the second argument reuses nameof(Database). The
      // drop-down item and the plain Database item therefore share that argument, and only their
      // keys tell them apart.
      var itemDatabaseDropDown = GetOrCreateItem(group, nameof(SchedulerFlowTableTranslationsKeys.DatabaseDropDown), nameof(SchedulerFlowTableTranslationsKeys.Database), true);
      // Mirrors the database drop-down item. The key is "StorageSourceDropDown", while the second
      // argument repeats "StorageSource" from the plain item.
      var itemStorageSourceDropDown = GetOrCreateItem(group, nameof(SchedulerFlowTableTranslationsKeys.StorageSourceDropDown), nameof(SchedulerFlowTableTranslationsKeys.StorageSource), true);


      // Each label call receives the item object returned above rather than a key. The four item
      // variables must be assigned before this block, and each text lands on the item passed,
      // whatever the call order.
      GetOrCreateLabel(itemDatabase, _french, "Base de données");
      GetOrCreateLabel(itemDatabaseDropDown, _french, "Sélectionnez la base de donnée");
      GetOrCreateLabel(itemStorageSource, _french, "Source de stockage");
      GetOrCreateLabel(itemStorageSourceDropDown, _french, "Sélectionnez la table ou la vue");

      // The English calls run in a different item order than the French ones. This has no effect,
      // because every call names its target item and language explicitly.
      GetOrCreateLabel(itemDatabase, _english, "Database");
      GetOrCreateLabel(itemStorageSource, _english, "Storage source");
      GetOrCreateLabel(itemDatabaseDropDown, _english, "Select database");
      GetOrCreateLabel(itemStorageSourceDropDown, _english, "Select storage source");

      // Section labels
      AddLabel(group, nameof(SchedulerFlowTableTranslationsKeys.Prefix), "Préfixe du traitement", "Prefix of the treatment");
      // Each AddLabel call creates or fetches an item keyed by the member name and sets both
      // languages in one step. For example, Source gets "Source" in both French and English.
      AddLabel(group, nameof(SchedulerFlowTableTranslationsKeys.Source), "Source", "Source");
      AddLabel(group, nameof(SchedulerFlowTableTranslationsKeys.Target), "Cible", "Target");
      AddLabel(group, nameof(SchedulerFlowTableTranslationsKeys.Technology), "Technologie", "Technology");
      // This passes the key "Database", the same key used for itemDatabase above, with the
      // description "Label for Database" and the same French and English texts as before. The
      // result depends on how the inherited helpers treat a key that already exists in the group.
      AddLabel(group, nameof(SchedulerFlowTableTranslationsKeys.Database), "Base de données", "Database");
      AddLabel(group, nameof(SchedulerFlowTableTranslationsKeys.Schema), "Schéma", "Schema");
      AddLabel(group, nameof(SchedulerFlowTableTranslationsKeys.Table), "Table", "Table");
      AddLabel(group, nameof(SchedulerFlowTableTranslationsKeys.Query), "Requête", "Query");
      // Both texts end with a space, and that space is part of the stored value.
      AddLabel(group, nameof(SchedulerFlowTableTranslationsKeys.Select), "Sélectionnez ", "Select ");
    }

    /// <summary>
    /// Helper for items that only need one French and one English text. It builds the item's
    /// description from the key and attaches the two labels to the item it just obtained, so
    /// callers never hold the item themselves.
    /// </summary>
    private void AddLabel(Model.TranslationGroupsRecord group, string itemKey, string french, string english)
    {
      // The description is the fixed prefix plus the key. For example, the key "Schema" gives
      // "Label for Schema". The key passed in is used unchanged as the item key.
      var item = GetOrCreateItem(group, itemKey, "Label for " + itemKey, true);
      // French is written before English, the same order as the explicit blocks elsewhere in this
      // file.
      GetOrCreateLabel(item, _french, french);
      GetOrCreateLabel(item, _english, english);
    }

    /// <summary>
    /// Fills the "Generic.Import" group with the texts of the generic CSV import screen. These
    /// cover the separator choices, header and mapping captions, the two buttons, the scheduling
    /// validation errors, and the three-line message shown after an import starts.
    /// </summary>
    private void ImportCsv()
    {
      // Custom generic Import
      var group = GetOrCreateGroup("Generic.Import",
                "generic import label",
                _keyedElementsType,
                true);
      // Unlike the nameof-based methods, these keys are plain camelCase literals tied to no type.
      // Any lookup must repeat them exactly, including casing such as
      // "uIMessageAfterImportFirstLine".
      var itemSeparatorComma = GetOrCreateItem(group, "separatorComma", "separator comma", true);
      var itemSeparatorTab = GetOrCreateItem(group, "separatorTab", "separator tabulation", true);
      var itemSeparatorSpace = GetOrCreateItem(group, "separatorSpace", "separator space", true);
      var itemSeparatorSemicolon = GetOrCreateItem(group, "separatorSemicolon", "separator semicolon", true);
      var itemSeparatorOther = GetOrCreateItem(group, "separatorOther", "separator other", true);
      var itemColumnHeaderFile = GetOrCreateItem(group, "columnHeaderFile", "columnn header file", true);
      var itemAutoMapping = GetOrCreateItem(group, "autoMapping", "autoMapping", true);
      var itemSeparatorLabel = GetOrCreateItem(group, "separatorLabel", "separator label", true);
      var itemHeaderMappingLabel = GetOrCreateItem(group, "headerMappingLabel", "header mapping label", true);
      var itemMappingAccessLabelButton = GetOrCreateItem(group, "mappingAccessLabelButton", "mapping access label button", true);
      var itemImportLabelButton = GetOrCreateItem(group, "importLabelButton", "import label button", true);
      var itemFieldMissing = GetOrCreateItem(group, "fieldMissing", "field Missing", true);
      var itemAssociationDefinitionLabel = GetOrCreateItem(group, "associationDefinitionLabel", "association definition label", true);
      var itemMetadataAncestryLabel = GetOrCreateItem(group, "metadataAncestry", "metadata ancestry label", true);
      var itemParentCreationLabel = GetOrCreateItem(group, "parentCreationLabel", "parent creationLabel", true);
      var itemTranslationLabel = GetOrCreateItem(group, "translation", "Translation label", true);
      var itemIdentificationLabel = GetOrCreateItem(group, "identification", "Identification label", true);
      // These two scheduling error items are stored under the "Generic.Import" group key, not
      // under "SchedulerFlowTable". A lookup for them must use this group.
      var itemDayCheckboxesError = GetOrCreateItem(group, "dayCheckboxesError", "dayCheckboxesError", true);
      var itemSelectTimeScheduleError = GetOrCreateItem(group, "selectTimeScheduleError", "selectTimeScheduleError", true);
      // The post-import message is split across three items, keyed with the suffixes FirstLine,
      // SecondLine and ThreeLine. Each holds one sentence, so the full message needs all three.
      var itemUIMessageAfterImportFirstLine = GetOrCreateItem(group, "uIMessageAfterImportFirstLine", "ui message after import first line", true);
      var itemUIMessageAfterImportSecondLine = GetOrCreateItem(group, "uIMessageAfterImportSecondLine", "ui message after import second line", true);
      var itemUIMessageAfterImportThreeLine = GetOrCreateItem(group, "uIMessageAfterImportThreeLine", "ui message after import three line", true);


      // From here on, each item gets its French text, then its English text in the next block. The
      // item variables above are the only link between an item and its labels.
      GetOrCreateLabel(itemSeparatorComma, _french, "Virgule");
      GetOrCreateLabel(itemSeparatorTab, _french, "Tabulation");
      GetOrCreateLabel(itemSeparatorSpace, _french, "Espace");
      GetOrCreateLabel(itemSeparatorSemicolon, _french, "Point virgule");
      GetOrCreateLabel(itemSeparatorOther, _french, "Autre");
      GetOrCreateLabel(itemColumnHeaderFile, _french, "Entête de colonne");
      // The text "Auto mapping" is identical in both languages, but it is still stored once per
      // language.
      GetOrCreateLabel(itemAutoMapping, _french, "Auto mapping");
      GetOrCreateLabel(itemSeparatorLabel, _french, "Séparateur");
      GetOrCreateLabel(itemHeaderMappingLabel, _french, "Définition de correspondance de champs/colonnes");
      GetOrCreateLabel(itemMappingAccessLabelButton, _french, "Accéder au mapping");
      GetOrCreateLabel(itemImportLabelButton, _french, "Importer le fichier");
      // The {0} placeholder is left in the stored text for the caller to fill. Here the wording
      // expects the list of fields missing from the mapping.
      GetOrCreateLabel(itemFieldMissing, _french, "Les champs suivants sont absents de la concordance : {0}");
      GetOrCreateLabel(itemAssociationDefinitionLabel, _french, "Définition d'association");
      GetOrCreateLabel(itemMetadataAncestryLabel, _french, "Ascendance de la métadonnée");
      GetOrCreateLabel(itemParentCreationLabel, _french, "Créer les parents");
      GetOrCreateLabel(itemTranslationLabel, _french, "Traduction");
      GetOrCreateLabel(itemIdentificationLabel, _french, "Identification");
      GetOrCreateLabel(itemDayCheckboxesError, _french, "Vous devez sélectionner au moins un jour");
      GetOrCreateLabel(itemSelectTimeScheduleError, _french, "Format d'heure invalide");
      // These three sentences go to the three separate message items in order: first the import in
      // progress, then the email notice, then the invitation to keep browsing.
      GetOrCreateLabel(itemUIMessageAfterImportFirstLine, _french, "Votre import est en cours de réalisation.");
      GetOrCreateLabel(itemUIMessageAfterImportSecondLine, _french, "Un email vous sera envoyé une fois l'import terminé.");
      GetOrCreateLabel(itemUIMessageAfterImportThreeLine, _french, "Vous pouvez poursuivre votre navigation dans l'application.");


      GetOrCreateLabel(itemSeparatorComma, _english, "Comma");
      GetOrCreateLabel(itemSeparatorTab, _english, "Tabulation");
      GetOrCreateLabel(itemSeparatorSpace, _english, "Space");
      GetOrCreateLabel(itemSeparatorSemicolon, _english, "Semicolon");
      GetOrCreateLabel(itemSeparatorOther, _english, "Other");
      GetOrCreateLabel(itemColumnHeaderFile, _english, "Column Header");
      GetOrCreateLabel(itemAutoMapping, _english, "Auto mapping");
      GetOrCreateLabel(itemSeparatorLabel, _english, "Separator");
      GetOrCreateLabel(itemHeaderMappingLabel, _english, "Definition of Field / Column Matching");
      GetOrCreateLabel(itemMappingAccessLabelButton, _english, "Go to mapping");
      GetOrCreateLabel(itemImportLabelButton, _english, "Import file");
      // The English text keeps the same {0} placeholder as the French one, so one set of arguments
      // serves both languages.
      GetOrCreateLabel(itemFieldMissing, _english, "The following fields are missing from the match: {0}");
      GetOrCreateLabel(itemAssociationDefinitionLabel, _english, "Association definition");
      GetOrCreateLabel(itemMetadataAncestryLabel, _english, "Metadata ancestry");
      GetOrCreateLabel(itemParentCreationLabel, _english, "Creating parents");
      GetOrCreateLabel(itemTranslationLabel, _english, "Translation");
      GetOrCreateLabel(itemIdentificationLabel, _english, "Identification");
      GetOrCreateLabel(itemDayCheckboxesError, _english, "You should select at least one day");
      GetOrCreateLabel(itemSelectTimeScheduleError, _english, "Invalid time format");
      GetOrCreateLabel(itemUIMessageAfterImportFirstLine, _english, "Your import is in progress.");
      GetOrCreateLabel(itemUIMessageAfterImportSecondLine, _english, "An email will be sent once the import is complete.");
      GetOrCreateLabel(itemUIMessageAfterImportThreeLine, _english, "You can continue browsing the application.");
    }
    /// <summary>
    /// Fills the "Generic.ImportMail" group with the texts of the import result mail. These cover
    /// the greeting, start and end dates, duration, counts of treated, imported and updated lines,
    /// warning and error captions, and the failure paragraph with its encoding tip. The group also
    /// holds the introduction line used by the subscribers' mail.
    /// </summary>
    private void ImportCSVMail()
    {
      // Custom CSV Mail Notification
      var group = GetOrCreateGroup("Generic.ImportMail",
                "generic import mail label",
                _keyedElementsType,
                true);

      // These keys come from nameof on GenericTranslationsKeys members, so each stored key equals
      // the member name, for example "GreetingLabel".
      var itemGreetingLabel = GetOrCreateItem(group, nameof(GenericTranslationsKeys.GreetingLabel), "Greeting label", true);
      var itemFavoriteNewsLabel = GetOrCreateItem(group, nameof(GenericTranslationsKeys.FavoriteNewsLabel), "Label to introduce favorites news in favorite mail", true);
      var itemResultImportLabel = GetOrCreateItem(group, nameof(GenericTranslationsKeys.ResultImportLabel), "Result of CSV importing label", true);
      var itemImportStartDateLabel = GetOrCreateItem(group, nameof(GenericTranslationsKeys.ImportStartDateLabel), "Import start date label", true);
      var itemImportEndDateLabel = GetOrCreateItem(group, nameof(GenericTranslationsKeys.ImportEndDateLabel), "Import end date label", true);
      var itemDurationLabel = GetOrCreateItem(group, nameof(GenericTranslationsKeys.DurationLabel), "Import duration label", true);
      var itemTreatedLineLabel = GetOrCreateItem(group, nameof(GenericTranslationsKeys.TreatedLineLabel), "Treated line label", true);
      var itemInsertLabel = GetOrCreateItem(group, nameof(GenericTranslationsKeys.InsertLabel), "Import insert label", true);
      var itemUpdateLabel = GetOrCreateItem(group, nameof(GenericTranslationsKeys.UpdateLabel), "Import update label", true);
      var itemWarningLabel = GetOrCreateItem(group, nameof(GenericTranslationsKeys.WarningLabel), "Import warning label", true);
      var itemErrorLabel = GetOrCreateItem(group, nameof(GenericTranslationsKeys.ErrorLabel), "Import error label", true);
      var itemImportCsvErrorLabel = GetOrCreateItem(group, nameof(GenericTranslationsKeys.ImportCsvErrorLabel), "Import CSV error label", true);
      var itemCheckSettingsLabel = GetOrCreateItem(group, nameof(GenericTranslationsKeys.CheckSettingsLabel), "Check settings for CSV import label", true);
      var itemCsvFileFormatTip = GetOrCreateItem(group, nameof(GenericTranslationsKeys.CsvFileFormatTip), "Tip for CSV file format", true);
      var itemContactAdminLabel = GetOrCreateItem(group, nameof(GenericTranslationsKeys.ContactAdminLabel), "Tip for CSV file format", true);
      // The subscribers' mail (MetadataSubscribersMailService) introduces its report with this label.
      var itemReportTo = GetOrCreateItem(group, "ReportTo", "Introduction of the report of changes in the subscribers mail", true);



      GetOrCreateLabel(itemGreetingLabel, _french, "Bonjour");
      // The French text ends with a space, which is kept in the stored value. The English text on
      // the matching line does the same.
      GetOrCreateLabel(itemFavoriteNewsLabel, _french, "Actualité des favoris au ");
      GetOrCreateLabel(itemResultImportLabel, _french, "Résultat d'import du fichier csv :");
      GetOrCreateLabel(itemImportStartDateLabel, _french, "Date de début import");
      GetOrCreateLabel(itemImportEndDateLabel, _french, "Date de fin import");
      GetOrCreateLabel(itemDurationLabel, _french, "Durée");
      GetOrCreateLabel(itemTreatedLineLabel, _french, "Lignes traitées");
      GetOrCreateLabel(itemInsertLabel, _french, "Importées");
      GetOrCreateLabel(itemUpdateLabel, _french, "Mise à jour");
      GetOrCreateLabel(itemWarningLabel, _french, "Attention");
      GetOrCreateLabel(itemErrorLabel, _french, "Erreur");
      // The {0} placeholder receives the file name. Both language versions contain exactly one
      // placeholder.
      GetOrCreateLabel(itemImportCsvErrorLabel, _french, "L'import CSV pour le fichier {0} n'a pas pu s'exécuter.");
      GetOrCreateLabel(itemCheckSettingsLabel, _french, "Veuillez vérifier l'encodage de votre fichier ainsi que le paramétrage de votre import.");
      // The \" escapes put literal double quotes around the Excel save option name in the stored
      // text. The English text uses the same escapes.
      GetOrCreateLabel(itemCsvFileFormatTip, _french, "Pour rappel, le format du fichier doit être en UTF8-BOM. Utilisez la sauvegarde \"CSV UTF - 8(Comma delimited)(*.csv)\" d'Excel.");
      GetOrCreateLabel(itemContactAdminLabel, _french, "Pour tout autre problème, merci de contacter un administrateur.");
      // This text belongs to the item keyed by the literal "ReportTo", not to a
      // GenericTranslationsKeys member, so it must be looked up by that exact string.
      GetOrCreateLabel(itemReportTo, _french, "Voici les dernières modifications des éléments auxquels vous êtes abonné :");


      GetOrCreateLabel(itemGreetingLabel, _english, "Hello");
      GetOrCreateLabel(itemFavoriteNewsLabel, _english, "Latest news on favorites at ");
      GetOrCreateLabel(itemResultImportLabel, _english, "Result of importing for csv file:");
      GetOrCreateLabel(itemImportStartDateLabel, _english, "Import start date");
      GetOrCreateLabel(itemImportEndDateLabel, _english, "Import end date");
      GetOrCreateLabel(itemDurationLabel, _english, "Duration");
      GetOrCreateLabel(itemTreatedLineLabel, _english, "Treated lines");
      GetOrCreateLabel(itemInsertLabel, _english, "Imported");
      GetOrCreateLabel(itemUpdateLabel, _english, "Updated");
      GetOrCreateLabel(itemWarningLabel, _english, "Warning");
      GetOrCreateLabel(itemErrorLabel, _english, "Error");
      GetOrCreateLabel(itemImportCsvErrorLabel, _english, "The CSV import for the {0} file could not be executed.");
      GetOrCreateLabel(itemCheckSettingsLabel, _english, "Please check the encoding of your file as well as the settings of your import.");
      GetOrCreateLabel(itemCsvFileFormatTip, _english, "As a reminder, the file format must be UTF8-BOM. Use the \"CSV UTF - 8(Comma delimited)(*.csv)\" save option of Excel.");
      GetOrCreateLabel(itemContactAdminLabel, _english, "For any other problem, please contact an administrator.");
      GetOrCreateLabel(itemReportTo, _english, "Here are the latest changes to the items you subscribed to:");
    }
    /// <summary>
    /// Fills the "Translations.Import" group with the texts of the translation import screen. These
    /// cover the field captions, the simulation notice, the statistics and line count summaries,
    /// the result panel captions, and the form and export failure messages.
    /// </summary>
    private void TranslationImport()
    {
      // Stuff related to importing translation
      var translationImportGroup = GetOrCreateGroup("Translations.Import",
        "Translation import feature messages",
        _keyedElementsType,
        true
        );
      // The first nine keys come from TranslationsImportKeys through nameof, and all of them pass
      // "Non specified" as the description. The remaining items below use string literals instead.
      var itemFieldFile = GetOrCreateItem(translationImportGroup, nameof(TranslationsImportKeys.FieldFile), "Non specified", true);
      var itemFieldLanguage = GetOrCreateItem(translationImportGroup, nameof(TranslationsImportKeys.FieldLanguage), "Non specified", true);
      var itemFieldSimulate = GetOrCreateItem(translationImportGroup, nameof(TranslationsImportKeys.FieldSimulate), "Non specified", true);
      var itemImportStatistics = GetOrCreateItem(translationImportGroup, nameof(TranslationsImportKeys.ImportStatistics), "Non specified", true);
      var itemMessagesEmitted = GetOrCreateItem(translationImportGroup, nameof(TranslationsImportKeys.MessagesEmitted), "Non specified", true);
      var itemRunningSimulation = GetOrCreateItem(translationImportGroup, nameof(TranslationsImportKeys.RunningSimulation), "Non specified", true);
      var itemSameValueAsExisting = GetOrCreateItem(translationImportGroup, nameof(TranslationsImportKeys.SameValueAsExisting), "Non specified", true);
      var itemUpdateDone = GetOrCreateItem(translationImportGroup, nameof(TranslationsImportKeys.UpdateDone), "Non specified", true);
      var itemUsableLineCount = GetOrCreateItem(translationImportGroup, nameof(TranslationsImportKeys.UsableLineCount), "Non specified", true);
      // The key "resultImportLabel" starts with a lowercase letter and lives in
      // "Translations.Import". It does not share a group with the "ResultImportLabel" item of
      // "Generic.ImportMail".
      var itemResultImportLabel = GetOrCreateItem(translationImportGroup, "resultImportLabel", "Non specified", true);
      var itemLabelFileName = GetOrCreateItem(translationImportGroup, "labelFileName", "label file name", true);
      // The variables and keys here are spelled as shown, for example "lableSimulate" and
      // "labelStatutImport". Lookups must use these exact strings.
      var lableSimulate = GetOrCreateItem(translationImportGroup, "lableSimulate", "label simulate", true);
      var labelLanguageImportTarget = GetOrCreateItem(translationImportGroup, "labelLanguageImportTarget", "label language import target", true);
      var labelStatutImport = GetOrCreateItem(translationImportGroup, "labelStatutImport", "lablel statut import", true);
      var lableErrorImport = GetOrCreateItem(translationImportGroup, "lableErrorImport", "label error import", true);
      var internalErrorInPost = GetOrCreateItem(translationImportGroup, "internalErrorInPost", "internal error in post", true);
      var fileIsEmpty = GetOrCreateItem(translationImportGroup, "fileIsEmpty", "file is empty", true);
      var internalErrorInExport = GetOrCreateItem(translationImportGroup, "internalErrorInExport", "internal error in export", true);

      GetOrCreateLabel(itemFieldFile, _french, "Fichier de traduction à charger");
      GetOrCreateLabel(itemFieldLanguage, _french, "Chargement de traductions pour la langue");
      GetOrCreateLabel(itemFieldSimulate, _french, "Activer la simulation");
      // {0} receives the count of elements to create and {1} the count of translations to create
      // or update. The English text uses the same order.
      GetOrCreateLabel(itemImportStatistics, _french, "Le fichier contenait {0} éléments à créer, et {1} traduction(s) à créer ou à mettre à jour");
      GetOrCreateLabel(itemMessagesEmitted, _french, "Messages émis au cours de l'import :");
      GetOrCreateLabel(itemRunningSimulation, _french, "L'import est en mode simulation : aucune modification ne sera appliquée à la base de données.");
      GetOrCreateLabel(itemSameValueAsExisting, _french, "La valeur existante est identique à la nouvelle valeur");
      GetOrCreateLabel(itemUpdateDone, _french, "Mise à jour terminée");
      // {0} is the count of non-empty lines left after blank lines are excluded.
      GetOrCreateLabel(itemUsableLineCount, _french, "Après exclusion des lignes vides il y avait {0} lignes non vides dans le fichier.");
      GetOrCreateLabel(itemResultImportLabel, _french, "Résultat d'import");
      GetOrCreateLabel(itemLabelFileName, _french, "Nom du fichier");
      GetOrCreateLabel(lableSimulate, _french, "Simulation");
      GetOrCreateLabel(labelLanguageImportTarget, _french, "Langue d'importation");
      GetOrCreateLabel(labelStatutImport, _french, "Statut d'import");
      GetOrCreateLabel(lableErrorImport, _french, "Unable to display messages related to execution");
      GetOrCreateLabel(internalErrorInPost, _french, "Une erreur s'est produite lors de l'envoie du formulaire");
      GetOrCreateLabel(fileIsEmpty, _french, "Le fichier est vide");
      // The two string literals joined with + are concatenated at compile time into a single
      // constant. It is stored as one label.
      GetOrCreateLabel(internalErrorInExport, _french, "Une erreur est survenue pendant la creation du fichier." +
        "Merci Contacter un administrateur");


      GetOrCreateLabel(itemFieldFile, _english, "Translation file to load");
      GetOrCreateLabel(itemFieldLanguage, _english, "Loading translations for language");
      GetOrCreateLabel(itemFieldSimulate, _english, "Enable simulation");
      GetOrCreateLabel(itemImportStatistics, _english, "The file contained {0} elements to create, and {1} translation (s) to create or update");
      GetOrCreateLabel(itemMessagesEmitted, _english, "Messages issued during the import: ");
      GetOrCreateLabel(itemRunningSimulation, _english, "The import is in simulation mode: no changes will be applied to the database.");
      GetOrCreateLabel(itemSameValueAsExisting, _english, "The existing value is identical to the new value");
      GetOrCreateLabel(itemUpdateDone, _english, "Update completed");
      GetOrCreateLabel(itemUsableLineCount, _english, "After excluding blank lines there were {0} nonempty lines in the file.");
      GetOrCreateLabel(itemResultImportLabel, _english, "Result import");
      GetOrCreateLabel(itemLabelFileName, _english, "filename");
      GetOrCreateLabel(lableSimulate, _english, "Simulate");
      GetOrCreateLabel(labelLanguageImportTarget, _english, "Language target");
      GetOrCreateLabel(labelStatutImport, _english, "Import status");
      GetOrCreateLabel(lableErrorImport, _english, "Unable to display messages related to execution");
      GetOrCreateLabel(internalErrorInPost, _english, "An error occurred while sending the form");
      GetOrCreateLabel(fileIsEmpty, _english, "file is empty");
      GetOrCreateLabel(internalErrorInExport, _english, "Error while generating file. Please contact administrator");

    }
    /// <summary>
    /// Fills the "Translations.Import.Errors" group with the error messages of the translation
    /// import. These cover a general failure, encoding, file extension, header, CSV parsing and the
    /// two mandatory inputs, each in French and English.
    /// </summary>
    private void TranslationImportErrors()
    {
      // Stuff related to importing translation
      var translationImportGroup = GetOrCreateGroup("Translations.Import.Errors",
        "Translation import feature errors",
        _keyedElementsType,
        true
        );
      // The keys come from nameof on TranslationExceptionMessagesKeys members, so renaming a
      // member changes the stored key.
      var itemCriticalGeneralError = GetOrCreateItem(translationImportGroup, nameof(TranslationExceptionMessagesKeys.CriticalGeneralError), "Non specified", true);
      var itemInvalidEncoding = GetOrCreateItem(translationImportGroup, nameof(TranslationExceptionMessagesKeys.InvalidEncoding), "Non specified", true);
      var itemInvalidFileExtension = GetOrCreateItem(translationImportGroup, nameof(TranslationExceptionMessagesKeys.InvalidFileExtension), "Non specified", true);
      var itemInvalidHeader = GetOrCreateItem(translationImportGroup, nameof(TranslationExceptionMessagesKeys.InvalidHeader), "Non specified", true);
      var itemUnableToReadAsCSV = GetOrCreateItem(translationImportGroup, nameof(TranslationExceptionMessagesKeys.UnableToReadAsCSV), "Non specified", true);
      var itemLanguageMandatory = GetOrCreateItem(translationImportGroup, nameof(TranslationExceptionMessagesKeys.LanguageMandatory), "Non specified", true);
      var itemFileMandatory = GetOrCreateItem(translationImportGroup, nameof(TranslationExceptionMessagesKeys.FileMandatory), "Non specified", true);

      GetOrCreateLabel(itemCriticalGeneralError, _french, "Une erreur critique est survenue au cours de l'import. Contacter l'administrateur en cas de besoin.");
      // The long message is stored as one text. It asks for UTF-8 files with a BOM and says the
      // import stops.
      GetOrCreateLabel(itemInvalidEncoding, _french, "Impossible de déterminer l'encodage du fichier. Aucun BOM trouvé, ou BOM non supporté. Veuillez envoyer uniquement des fichiers encodés en UTF-8 avec un BOM pour permettre la prise en charge des caractères étrangers. Interruption de l'import");
      GetOrCreateLabel(itemInvalidFileExtension, _french, "L'extension du fichier doit être CSV");
      // {0} receives the expected first line of the file, and the escaped quotes surround it in
      // the displayed text.
      GetOrCreateLabel(itemInvalidHeader, _french, "Impossible de reconnaître le fichier comme un fichier de traductions valide : la première ligne n'a pas le contenu attendu. Attendu : \"{0}\". Interruption de l'import !");
      GetOrCreateLabel(itemUnableToReadAsCSV, _french, "Impossible de lire le fichier comme un CSV valide. Vérifiez que les délimiteurs utilisés sont ceux attendus, et que le nombre de colonnes correspond au format.");
      GetOrCreateLabel(itemLanguageMandatory, _french, "Vous devez spécifier la langue des éléments importés");
      GetOrCreateLabel(itemFileMandatory, _french, "Un fichier à importer doit être fourni");

      GetOrCreateLabel(itemCriticalGeneralError, _english, "A critical error occurred during import. Contact the administrator if necessary");
      GetOrCreateLabel(itemInvalidEncoding, _english, "Unable to determine the encoding of the file. No BOM found, or BOM not supported. Please send only files encoded in UTF-8 with a BOM to allow foreign characters to be supported. Interruption of the import.");
      GetOrCreateLabel(itemInvalidFileExtension, _english, "The file extension must be CSV");
      GetOrCreateLabel(itemInvalidHeader, _english, "Unable to recognize the file as a valid translation file: the first line does not have the expected content. Expected: \"{0}\". Interruption of the import!");
      GetOrCreateLabel(itemUnableToReadAsCSV, _english, "Unable to read the file as a valid CSV. Check that the delimiters used are the ones expected, and that the number of columns corresponds to the format.");
      GetOrCreateLabel(itemLanguageMandatory, _english, "You must specify the language of the imported elements.");
      GetOrCreateLabel(itemFileMandatory, _english, "A file to be imported must be provided");
    }
    /// <summary>
    /// Fills the "Metadata.Import" group for the metadata import screen. Several keys repeat those
    /// of TranslationImport, such as FieldFile and ImportStatistics, but as literals under a
    /// different group key. The group key is what keeps the two sets apart.
    /// </summary>
    private void MetadataImport()
    {
      var metadataImportGroup = GetOrCreateGroup("Metadata.Import",
        "Metadata import feature messages",
        _keyedElementsType,
        true
        );

      // These are plain literals rather than nameof results, so the spelling here is the only
      // definition of each key.
      var itemFieldFile = GetOrCreateItem(metadataImportGroup, "FieldFile", "Non specified", true);
      var itemFieldLanguage = GetOrCreateItem(metadataImportGroup, "FieldLanguage", "Non specified", true);
      // "FieldMetadataType" and "labelButtonUpload" have no counterpart in the translation import
      // group.
      var itemFieldMetadataType = GetOrCreateItem(metadataImportGroup, "FieldMetadataType", "Non specified", true);
      var itemFieldSimulate = GetOrCreateItem(metadataImportGroup, "FieldSimulate", "Non specified", true);
      var itemImportStatistics = GetOrCreateItem(metadataImportGroup, "ImportStatistics", "Non specified", true);
      var itemMessagesEmitted = GetOrCreateItem(metadataImportGroup, "MessagesEmitted", "Non specified", true);
      var itemRunningSimulation = GetOrCreateItem(metadataImportGroup, "RunningSimulation", "Non specified", true); 
      var itemSameValueAsExisting = GetOrCreateItem(metadataImportGroup, "SameValueAsExisting", "Non specified", true);
      var itemUpdateDone = GetOrCreateItem(metadataImportGroup, "UpdateDone", "Non specified", true);
      var itemUsableLineCount = GetOrCreateItem(metadataImportGroup, "UsableLineCount", "Non specified", true);
      var itemLabelButtonUpload = GetOrCreateItem(metadataImportGroup, "labelButtonUpload", "labelButtonUpload", true);


      GetOrCreateLabel(itemFieldFile, _french, "Fichier de métadonnées à charger");
      GetOrCreateLabel(itemFieldLanguage, _french, "Chargement de métadonnées pour la langue");
      GetOrCreateLabel(itemFieldMetadataType, _french, "Chargement de métadonnées du type");
      GetOrCreateLabel(itemFieldSimulate, _french, "Activer la simulation");
      // {0} receives the number of metadata rows and {1} the number of fields.
      GetOrCreateLabel(itemImportStatistics, _french, "Le fichier contenait {0} lignes de métadonnées à créer ou mettre à jour avec {1} champs");
      GetOrCreateLabel(itemMessagesEmitted, _french, "Messages émis au cours de l'import : ");
      GetOrCreateLabel(itemRunningSimulation, _french, "L'import est en mode simulation : aucune modification ne sera appliquée à la base de données.");
      GetOrCreateLabel(itemSameValueAsExisting, _french, "La valeur existante est identique à la nouvelle valeur");
      GetOrCreateLabel(itemUpdateDone, _french, "Mise à jour terminée");
      GetOrCreateLabel(itemUsableLineCount, _french, "Après exclusion des lignes vides il y avait {0} lignes non vides dans le fichier.");
      GetOrCreateLabel(itemLabelButtonUpload, _french, "Choisir un fichier");

      GetOrCreateLabel(itemFieldFile, _english, "Metadata file to load");
      GetOrCreateLabel(itemFieldLanguage, _english, "Loading metadata for the language");
      GetOrCreateLabel(itemFieldMetadataType, _english, "Loading metadata of the type");
      GetOrCreateLabel(itemFieldSimulate, _english, "Enable simulation");
      GetOrCreateLabel(itemImportStatistics, _english, "The file contained {0}metadata rows to create or update with {1} fields");
      GetOrCreateLabel(itemMessagesEmitted, _english, "Messages issued during the import: ");
      GetOrCreateLabel(itemRunningSimulation, _english, "The import is in simulation mode: no changes will be applied to the database.");
      GetOrCreateLabel(itemSameValueAsExisting, _english, "The existing value is identical to the new value");
      GetOrCreateLabel(itemUpdateDone, _english, "Update completed");
      GetOrCreateLabel(itemUsableLineCount, _english, "After excluding blank lines there were {0} nonempty lines in the file.");
      GetOrCreateLabel(itemLabelButtonUpload, _english, "Choose a file");

    }
    /// <summary>
    /// Fills the "Metadata.Import.Errors" group with the metadata import error messages. It covers
    /// the translation import errors except the header check. It adds a file parameter caption, a
    /// missing metadata type error, unknown, empty mandatory and forbidden field errors, and a line
    /// decoding error.
    /// </summary>
    private void MetadataImportErrors()
    {
      // Stuff related to importing metadata
      var translationImportGroup = GetOrCreateGroup("Metadata.Import.Errors",
        "Metadata import feature errors",
        _keyedElementsType,
        true
        );

      // Despite its name, the translationImportGroup variable holds the "Metadata.Import.Errors"
      // group, and every item below is created in it.
      var itemCriticalGeneralError = GetOrCreateItem(translationImportGroup, "CriticalGeneralError", "Non specified", true);
      var itemInvalidEncoding = GetOrCreateItem(translationImportGroup, "InvalidEncoding", "Non specified", true);
      // The key "filename" is all lowercase, and its labels are the caption "Fichier CSV" / "CSV
      // File" rather than an error text.
      var itemFileName = GetOrCreateItem(translationImportGroup, "filename", "File parameter name", true);
      var itemInvalidFileExtension = GetOrCreateItem(translationImportGroup, "InvalidFileExtension", "Non specified", true);
      var itemUnableToReadAsCSV = GetOrCreateItem(translationImportGroup, "UnableToReadAsCSV", "Non specified", true);
      var itemLanguageMandatory = GetOrCreateItem(translationImportGroup, "LanguageMandatory", "Non specified", true);
      var itemFileMandatory = GetOrCreateItem(translationImportGroup, "FileMandatory", "Non specified", true);
      var itemMetadataTypeMandatory = GetOrCreateItem(translationImportGroup, "MetadataTypeMandatory", "Non specified", true);
      // The variables ending in Key hold item objects returned by GetOrCreateItem. The stored keys
      // are "FieldNotFound" and "CriticalErrorDecodingFile".
      var itemFieldNotFoundKey = GetOrCreateItem(translationImportGroup, "FieldNotFound", "Field not found error", true);
      var itemEmptyValueForMandatoryField = GetOrCreateItem(translationImportGroup, "emptyValueForMandatoryField", "Empty value for column X at row Y", true);
      var itemFieldForbidden = GetOrCreateItem(translationImportGroup, "FieldForbidden", "No right to update field X", true);
      var itemCriticalErrorDecodingFileKey = GetOrCreateItem(translationImportGroup, "CriticalErrorDecodingFile", "Error during coding file", true);
      // The labels follow immediately, in an order that differs from the item creation order. Each
      // call targets its item explicitly, so the order does not matter.
      GetOrCreateLabel(itemCriticalGeneralError, _french, "Une erreur critique est survenue au cours de l'import. Contacter l'administrateur en cas de besoin.");
      GetOrCreateLabel(itemFileName, _french, "Fichier CSV");
      GetOrCreateLabel(itemInvalidEncoding, _french, "Impossible de déterminer l'encodage du fichier. Aucun BOM trouvé, ou BOM non supporté. Veuillez envoyer uniquement des fichiers encodés en UTF-8 avec un BOM pour permettre la prise en charge des caractères étrangers. Interruption de l'import");
      GetOrCreateLabel(itemInvalidFileExtension, _french, "L'extension du fichier doit être au format CSV");
      GetOrCreateLabel(itemUnableToReadAsCSV, _french, "Impossible de lire le fichier comme un CSV valide. Vérifiez que les délimiteurs utilisés sont ceux attendus, et que le nombre de colonnes correspond au format.");
      GetOrCreateLabel(itemLanguageMandatory, _french, "Vous devez spécifier la langue des éléments importés");
      GetOrCreateLabel(itemFileMandatory, _french, "Un fichier à importer doit être fourni");
      GetOrCreateLabel(itemMetadataTypeMandatory, _french, "Vous devez spécifier le type de métadonnée des éléments importés");
      // {0} receives the field name and {1} the column position. The English text uses the same
      // two placeholders, without the quotes around {0}.
      GetOrCreateLabel(itemFieldNotFoundKey, _french, "Impossible de trouver un champ nommé \"{0}\" pouvant correspondre à la colonne à la position {1}");
      // The French text references only {0}, the column. The English text on the matching line
      // references {0} and {1}.
      GetOrCreateLabel(itemEmptyValueForMandatoryField, _french, "Valeur vide trouvée pour la colonne \"{0}\", alors que le champ est marqué comme obligatoire.");
      // {0} is the field and {1} the column it is mapped from.
      GetOrCreateLabel(itemFieldForbidden, _french, "Vous n'avez pas les droits requis pour mettre à jour le champ {0} associé à la colonne {1}");
      // {0} is the line that failed and {1} is appended after it as further detail.
      GetOrCreateLabel(itemCriticalErrorDecodingFileKey, _french, "La ligne {0} ne peut pas être interprétée correctement. {1}");

      GetOrCreateLabel(itemCriticalGeneralError, _english, "A critical error occurred during import. Contact the administrator if necessary");
      GetOrCreateLabel(itemFileName, _english, "CSV File");
      GetOrCreateLabel(itemInvalidEncoding, _english, "Unable to determine the encoding of the file. No BOM found, or BOM not supported. Please send only files encoded in UTF-8 with a BOM to allow foreign characters to be supported. Interruption of the import.");
      GetOrCreateLabel(itemInvalidFileExtension, _english, "The file extension must be CSV");
      GetOrCreateLabel(itemUnableToReadAsCSV, _english, "Unable to read the file as a valid CSV. Check that the delimiters used are the ones expected, and that the number of columns corresponds to the format.");
      GetOrCreateLabel(itemLanguageMandatory, _english, "You must specify the language of the imported elements.");
      GetOrCreateLabel(itemFileMandatory, _english, "A file to be imported must be provided");
      GetOrCreateLabel(itemMetadataTypeMandatory, _english, "You must specify the metadata type of the imported elements.");
      GetOrCreateLabel(itemFieldNotFoundKey, _english, "Unable to find a field with name {0} to match with column at position {1}");
      // This text uses {0} for the column and {1} for the row, so it expects two arguments in that
      // order.
      GetOrCreateLabel(itemEmptyValueForMandatoryField, _english, "Empty value for column {0} at row {1}, despite the field is mandatory.");
      GetOrCreateLabel(itemFieldForbidden, _english, "You don't have required rights to update field {0} related to column {1}");
      // Same two placeholders as the French text: the line number first, then the appended detail.
      GetOrCreateLabel(itemCriticalErrorDecodingFileKey, _english, "Line {0} could not be parsed correctly. {1}");
    }
  }
}
