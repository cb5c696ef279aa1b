/*
 * Creates one setting category for each of eight CSV import technologies, four manual and four
 * automatic. Each category holds seven shared keys followed by the keys its technology adds.
 * InnerExecute passes each technology with its French and English wording and its extra keys.
 * CreateCategory creates the category and its translation, then walks the keys in order.
 * Definition supplies each key's data type and wordings and throws for any key it does not know.
 * The definitions hang off the same usage as the connector settings.
 */
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Scheduler
{
    /// <summary>
    /// Seeds the settings that the CSV imports store on their schedule (ImportController's
    /// GenerateScheduleSettingsForImportCsvManual) and that the CSV mapping engine reads back: one
    /// setting category per CSV import technology, named after it, holding the definitions of the
    /// keys that technology stores.
    /// </summary>
    public class CsvImportSettingsSeeding : DataSeedingBase
    {
        private readonly ISettingsSeedingOperations _settingsSeedingOperations;
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        private readonly IDataTypeSeedingOperations _dataTypeOperations;

        /// <summary>
        /// Only the context provider is handed to DataSeedingBase; the three operation objects are
        /// kept for CreateCategory and Definition.
        /// </summary>
        public CsvImportSettingsSeeding(CalreVikContextProvider contextProvider,
            ISettingsSeedingOperations settingsSeedingOperations,
            ITranslationSeedingOperations translationSeedingOperations,
            IDataTypeSeedingOperations dataTypeOperations) : base(contextProvider)
        {
            _settingsSeedingOperations = settingsSeedingOperations;
            _translationSeedingOperations = translationSeedingOperations;
            _dataTypeOperations = dataTypeOperations;
        }

        protected override void InnerExecute()
        {
            var usage = _settingsSeedingOperations.GetOrCreateSettingUsage("ConnectivitySettings", "Settings used by the schedules of the connectors and imports.");

            // Extra keys must be names that Definition knows. A misspelled one throws
            // ArgumentException partway through, after the categories handled earlier have already
            // been passed to the operations.
            CreateCategory(ScheduleTechnologyKeys.Csv_Metadata, usage, "Import CSV de métadonnées", "Metadata CSV import",
                "MetadataTypeAncestry", "CreateParentOption");
            CreateCategory(ScheduleTechnologyKeys.Csv_MetadataTranslations, usage, "Import CSV de traductions de métadonnées", "Metadata translations CSV import",
                "MetadataTypeAncestry");
            CreateCategory(ScheduleTechnologyKeys.Csv_DataQuality, usage, "Import CSV de qualité de données", "Data quality CSV import",
                "MetadataTypeAncestry", "AssociationDefinition");
            // The association imports take AssociationDefinitionAncestries where the others take
            // MetadataTypeAncestry, so they are the only categories without a metadata type
            // ancestry key.
            CreateCategory(ScheduleTechnologyKeys.Csv_Association, usage, "Import CSV d'associations", "Associations CSV import",
                "AssociationDefinitionAncestries", "AssociationDefinition");

            // The automatic imports store the same keys and the file the agent reads (Path, the
            // schedule's discover target).
            CreateCategory(ScheduleTechnologyKeys.Csv_Metadata_Automatic, usage, "Import CSV automatique de métadonnées", "Automatic metadata CSV import",
                "MetadataTypeAncestry", "CreateParentOption", "Path");
            CreateCategory(ScheduleTechnologyKeys.Csv_MetadataTranslations_Automatic, usage, "Import CSV automatique de traductions de métadonnées", "Automatic metadata translations CSV import",
                "MetadataTypeAncestry", "Path");
            CreateCategory(ScheduleTechnologyKeys.Csv_DataQuality_Automatic, usage, "Import CSV automatique de qualité de données", "Automatic data quality CSV import",
                "MetadataTypeAncestry", "AssociationDefinition", "Path");
            CreateCategory(ScheduleTechnologyKeys.Csv_Association_Automatic, usage, "Import CSV automatique d'associations", "Automatic associations CSV import",
                "AssociationDefinitionAncestries", "AssociationDefinition", "Path");
        }

        /// <summary>
        /// The keys every CSV import stores, then the ones its technology adds.
        /// </summary>
        private void CreateCategory(string technology, SettingUsagesRecord usage, string french, string english, params string[] extraKeys)
        {
            // The category description is built from the English wording, for example "Metadata
            // CSV import settings".
            var category = _settingsSeedingOperations.GetOrCreateSettingCategory(technology, english + " settings");
            // The category translation name is built from the InternalName of the record the
            // operation returns, while the definition translations below use the technology
            // argument.
            _translationSeedingOperations.CreateTranslationForEntity(category, category.InternalName + " setting category translation", french, english);

            // The seven shared keys always take 10 to 70 and the extras continue from 80. The
            // automatic metadata import, for example, gets MetadataTypeAncestry at 80,
            // CreateParentOption at 90 and Path at 100.
            var order = 0;
            // Concat keeps the shared keys first, so each shared key has the same display order in
            // every category.
            foreach (var key in new[] { "AutoMappingColumn", "HeaderColumn", "SeparatorColumn", "Delimiter", "MetadataType", "Language", "MappingColumn" }.Concat(extraKeys))
            {
                var (dataType, fr, en) = Definition(key);
                // allowNull is true for every CSV key and isMandatory is not passed. Path is the
                // only key limited to the technical administrator, and only the automatic
                // categories list it.
                var definition = _settingsSeedingOperations.GetOrCreateSettingDefinition(key, null, dataType, category, usage, en, allowNull: true,
                    onlyForTechnicalAdmin: key == "Path", displayOrder: order += 10);
                // Including the technology in the translation name gives each category's copy of a
                // shared key, such as Delimiter, its own translation name.
                _translationSeedingOperations.CreateTranslationForEntity(definition, technology + " " + key + " setting translation", fr, en);
            }
        }

        /// <summary>
        /// MetadataType, Language and AssociationDefinition are integers, while MappingColumn and
        /// AssociationDefinitionAncestries are multi-line text. The default arm throws, so a key
        /// listed for a category without a matching arm here stops the seeding instead of being
        /// created.
        /// </summary>
        private (DataTypesRecord DataType, string French, string English) Definition(string key) => key switch
        {
            "AutoMappingColumn" => (_dataTypeOperations.BooleanFieldType(), "Correspondance automatique des colonnes", "Automatic column mapping"),
            "HeaderColumn" => (_dataTypeOperations.BooleanFieldType(), "Première ligne d'en-têtes", "First line is header"),
            "SeparatorColumn" => (_dataTypeOperations.StringFieldType(), "Séparateur", "Separator"),
            "Delimiter" => (_dataTypeOperations.StringFieldType(), "Délimiteur de texte", "Text delimiter"),
            "MetadataType" => (_dataTypeOperations.IntegerFieldType(), "Type de métadonnée", "Metadata type"),
            "Language" => (_dataTypeOperations.IntegerFieldType(), "Langue", "Language"),
            "MappingColumn" => (_dataTypeOperations.MultiLineFieldType(), "Correspondance des colonnes", "Column mapping"),
            "MetadataTypeAncestry" => (_dataTypeOperations.StringFieldType(), "Ascendance du type de métadonnée", "Metadata type ancestry"),
            "CreateParentOption" => (_dataTypeOperations.BooleanFieldType(), "Créer les parents", "Create the parents"),
            "AssociationDefinition" => (_dataTypeOperations.IntegerFieldType(), "Association", "Association"),
            "AssociationDefinitionAncestries" => (_dataTypeOperations.MultiLineFieldType(), "Ascendances des éléments de l'association", "Association elements ancestries"),
            "Path" => (_dataTypeOperations.StringFieldType(), "Fichier", "File"),
            _ => throw new System.ArgumentException("No definition for CSV import setting " + key),
        };

        /// <summary>
        /// After the data types (60000) and the schedule technologies (32000).
        /// </summary>
        public override int Priority => 31000;

        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
