/*
 * Seeds field tag definitions and links each one to the data types it applies to.
 * GetOrCreateFieldTagsDefinitions finds a definition by internal name or saves a new one. It then
 * makes sure a link row exists for every data type passed, using the private GetFieldTagsDataTypes
 * lookup to skip pairs already stored.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class FieldTagsDefinitionsOperations : IFieldTagsDefinitionsOperations
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IFieldTagsDefinitionsRecordRepository _fieldTagsDefinitionsRecordRepository;
        private readonly IFieldTagsDefinitionDataTypesRecordRepository _fieldTagsDefinitionDataTypesRecordRepository;

        public FieldTagsDefinitionsOperations(IFieldTagsDefinitionsRecordRepository fieldTagsDefinitionsRecordRepository,
            IFieldTagsDefinitionDataTypesRecordRepository fieldTagsDefinitionDataTypesRecordRepository)
        {
            _fieldTagsDefinitionsRecordRepository = fieldTagsDefinitionsRecordRepository;
            _fieldTagsDefinitionDataTypesRecordRepository = fieldTagsDefinitionDataTypesRecordRepository;
        }

        public FieldTagsDefinitionsRecord GetFieldTagsDefinitions(string internalName)
        {
            // Exact match on InternalName. A null result triggers creation in
            // GetOrCreateFieldTagsDefinitions.
            return _fieldTagsDefinitionsRecordRepository.GetFirst(f => f.InternalName == internalName);
        }
        private FieldTagsDefinitionDataTypesRecord GetFieldTagsDataTypes(long idFieldTagsDefinition, long idDataType)
        {
            // A link is identified by the pair of data type id and definition id.
            return _fieldTagsDefinitionDataTypesRecordRepository.GetFirst(f => f.DataTypeId == idDataType && f.FieldTagsDefinitionId == idFieldTagsDefinition);
        }
        public FieldTagsDefinitionsRecord GetOrCreateFieldTagsDefinitions(string internalName, string internalDescription, int? displayOrder = null, bool enabled = true, IList<DataTypesRecord> dataTypes = null)
        {
            // Only the name is matched; an existing definition keeps its description, display
            // order and enabled flag.
            var fieldCategory = GetFieldTagsDefinitions(internalName);
            if (fieldCategory == null)
            {
                fieldCategory = new FieldTagsDefinitionsRecord
                {
                    InternalName = internalName,
                    InternalDescription = internalDescription,
                    DisplayOrder = displayOrder,
                    Enabled = enabled
                };
                _fieldTagsDefinitionsRecordRepository.Save(fieldCategory);
                Logger.Info($"Created FieldCategoriesRecord with id {fieldCategory.EntityId}");
            }

            // Links are checked even when the definition already existed, so calling again with
            // more data types adds the missing links. Links not in the list are left in place, and
            // a null list skips this step.
            if(dataTypes != null)
            {
                foreach(var dataType in dataTypes)
                {
                    // Links use FieldTagsDefinitionId as read from the definition, after its Save
                    // on the creation path.
                    var fieldTagsDefinitionDataTypes = GetFieldTagsDataTypes(fieldCategory.FieldTagsDefinitionId, dataType.DataTypeId);
                    if (fieldTagsDefinitionDataTypes == null)
                    {
                        fieldTagsDefinitionDataTypes = new FieldTagsDefinitionDataTypesRecord
                        {
                            DataTypeId = dataType.DataTypeId,
                            FieldTagsDefinitionId = fieldCategory.FieldTagsDefinitionId
                        };
                        _fieldTagsDefinitionDataTypesRecordRepository.Save(fieldTagsDefinitionDataTypes);
                        Logger.Info($"Created FieldTagsDefinitionDataTypesRecord with id {fieldTagsDefinitionDataTypes.EntityId}");
                    }
                }
            }

            return fieldCategory;
        }
    }
}
