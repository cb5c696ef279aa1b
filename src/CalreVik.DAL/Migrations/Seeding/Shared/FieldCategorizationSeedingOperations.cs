/*
 * Reads and seeds field category records through the field categories repository.
 * GetOrCreateFieldCategory finds a category by internal name or saves a new one. It reports which
 * path it took in a FieldCategorySeedingResult, so callers can tell a fresh insert from an
 * existing row. GetAllCategoriesDeliveredWithApplication returns the categories whose names appear
 * in a fixed list.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Seeding.Shared.Enum;
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    /// <summary>
    /// Represents a public class FieldCategorizationSeedingOperations.
    /// </summary>
    /// <seealso cref="IFieldCategorizationSeedingOperations" />
    public class FieldCategorizationSeedingOperations : IFieldCategorizationSeedingOperations
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The field categories record repository
        /// </summary>
        private readonly IFieldCategoriesRecordRepository _fieldCategoriesRecordRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldCategorizationSeedingOperations" /> class.
        /// </summary>
        /// <param name="fieldCategoriesRecordRepository">The field categories record repository.</param>
        /// <param name="fieldsRecordRepository">The fields record repository.</param>
        public FieldCategorizationSeedingOperations(IFieldCategoriesRecordRepository fieldCategoriesRecordRepository, IFieldsRecordRepository fieldsRecordRepository)
        {
            _fieldCategoriesRecordRepository = fieldCategoriesRecordRepository;
        }

        public FieldCategoriesRecord GetFieldCategory(string internalName)
        {
            // Returns the first record whose InternalName matches exactly.
            // GetOrCreateFieldCategory tests the result for null to decide whether to create.
            return _fieldCategoriesRecordRepository.GetFirst(f => f.InternalName == internalName);
        }

        /// <summary>
        /// Gets or creates a field category.
        /// </summary>
        /// <param name="internalName">The field category name.</param>
        /// <param name="internalDescription">Description of the field category.</param>
        /// <param name="userDeletable"></param>
        /// <returns></returns>
        public FieldCategorySeedingResult GetOrCreateFieldCategory(string internalName, string internalDescription, bool userDeletable, int? displayOrder = null, bool isVisible = true)
        {
            var result = new FieldCategorySeedingResult();

            // Only the name is matched. When a category exists, the description, visibility,
            // display order and deletable flag passed in are not applied to it.
            var fieldCategory = GetFieldCategory(internalName);
            if (fieldCategory == null)
            {
                fieldCategory = new FieldCategoriesRecord
                {
                    InternalName = internalName,
                    InternalDescription = internalDescription,
                    IsVisible = isVisible,
                    DisplayOrder = displayOrder,
                    UserDeletable = userDeletable
                };
                _fieldCategoriesRecordRepository.Save(fieldCategory);

                // Creation is reported only after the new record has been handed to Save.
                result.Operation = EntitiesOperationEnum.Creation;
                Logger.Info($"Created FieldCategoriesRecord with id {fieldCategory.EntityId}");
            }
            else
            {
                // Update here only labels the existing-row path for the caller; nothing is saved
                // on it.
                result.Operation = EntitiesOperationEnum.Update;
            }

            result.FieldCategory = fieldCategory;

            return result;
        }

        public IEnumerable<FieldCategoriesRecord> GetAllCategoriesDeliveredWithApplication()
        {
            // The list holds only General, so the query returns at most the categories with that
            // name. Adding a name to the array widens the result.
            var categories = new[]{"General"};
            return _fieldCategoriesRecordRepository.GetList(c => categories.Contains(c.InternalName), null);
        }
    }
}
