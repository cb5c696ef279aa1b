/*
 * When test data is enabled, makes sure a mandatory field named Responsible exists for both the
 * Informations and Subjects metadata types, in the General field category and using the type
 * returned by StringFieldType. New fields also get French and English translations. InnerExecute
 * resolves the category, the data types and each metadata type, then builds a field instance and
 * passes it to GetOrCreateField. It hands that result to CreateTranslationFields, whose reported
 * operation decides whether translations are written.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Seeding.Shared.Enum;
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.TestData
{
    /// <summary>
    /// This seeding class provides a list of fields examples for Metadatas
    /// </summary>
    public class FieldsExampleSeeding : DataSeedingBase
    {
        /// <summary>
        /// The class's own fields are these injected seeding helpers and a static logger.
        /// </summary>
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        private readonly IFieldCategorizationSeedingOperations _fieldCategorizationOperation;
        private readonly IFieldSeedingOperations _fieldSeedingOperations;
        private readonly IDataTypeSeedingOperations _dataTypeOperations;
        private readonly IMetadataCategorizationSeedingOperations _metadataCategorizationOperations;

        public FieldsExampleSeeding(CalreVikContextProvider contextProvider,
            IFieldCategorizationSeedingOperations fieldCategorizationOperation,
            IFieldSeedingOperations fieldSeedingOperations,
            IDataTypeSeedingOperations dataTypeOperations,
            IMetadataCategorizationSeedingOperations metadataCategorizationOperations,
            ITranslationSeedingOperations translationSeedingOperations)
            : base(contextProvider)
        {
            _fieldCategorizationOperation = fieldCategorizationOperation;
            _fieldSeedingOperations = fieldSeedingOperations;
            _dataTypeOperations = dataTypeOperations;
            _metadataCategorizationOperations = metadataCategorizationOperations;
            _translationSeedingOperations = translationSeedingOperations;
        }

        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void InnerExecute()
        {
           
            // CreateTestData comes from DataSeedingBase; when it is false nothing is looked up or
            // written, so these fields and translations exist only in test-data runs.
            if (!CreateTestData)
            {
                Logger.Debug("Aborting execution of FieldsExampleSeeding because CreateTestData is disabled");
                return;
            }

            var generalCategory = _fieldCategorizationOperation.GetFieldCategory("General");

            // Only the string type's return value is kept; the other six data type calls are made
            // but their results are not used in this method.
            _dataTypeOperations.BooleanFieldType();
            _dataTypeOperations.DateTimeFieldType();
            var stringFieldType = _dataTypeOperations.StringFieldType();
            _dataTypeOperations.TimeFieldType();
            _dataTypeOperations.IntegerFieldType();
            _dataTypeOperations.DateFieldType();
            _dataTypeOperations.DecimalFieldType();
            var informations = _metadataCategorizationOperations.GetMetadataType("Informations");
            var responsibleField = _fieldSeedingOperations.MakeFieldInstance(informations, generalCategory, "Responsible", "Responsible", stringFieldType, false, true, true, true, true);
            // The flag is set on the instance before GetOrCreateField, so it is already part of
            // the record handed over for creation.
            responsibleField.IsMandatory = true;
            var testField = _fieldSeedingOperations.GetOrCreateField(responsibleField);
            CreateTranslationFields(testField, "Responsable", "Responsible", "Responsable", "Responsible", informations.InternalName);

            var subjects = _metadataCategorizationOperations.GetMetadataType("Subjects");
            // Same definition as above but bound to the Subjects type, so each metadata type gets
            // its own Responsible field and its own translation entry.
            var responsibleField_Subject = _fieldSeedingOperations.MakeFieldInstance(subjects, generalCategory, "Responsible", "Responsible", stringFieldType, false, true, true, true, true);
            responsibleField_Subject.IsMandatory = true;
            var testField_Subject = _fieldSeedingOperations.GetOrCreateField(responsibleField_Subject);
            CreateTranslationFields(testField_Subject, "Responsable", "Responsible", "Responsable", "Responsible", subjects.InternalName);

        }

        /// <summary>
        /// Writes translations only when the result does not report an Update; Create or any other
        /// operation goes on to CreateTranslationForEntity. The key quotes both names: a field with
        /// internal name Responsible on Informations gets "Responsible" for "Informations", double
        /// quotes included.
        /// </summary>
        private void CreateTranslationFields(FieldSeedingResult fieldResult, string french, string english, string frenchDescription, string englishDescription, string nameMetadata)
        {
            if (fieldResult.Operation == EntitiesOperationEnum.Update)
            {
                //Assume translations are already here
                return;
            }

            var field = fieldResult.Field;
            // Create translation for field
            _translationSeedingOperations.CreateTranslationForEntity(field, $"\"{field.InternalName}\" for \"{nameMetadata}\"", french, english, frenchDescription, englishDescription);
        }

        /// <summary>
        /// This runs at 34000, far before MetadataInstanceExampleSeeding at -10000 (the highest priority runs first); the Responsible
        /// value those instances set depends on this field existing.
        /// </summary>
        public override int Priority => 34000;

        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
