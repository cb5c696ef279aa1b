/*
 * Builds and seeds field records for metadata types and association definitions, giving each a
 * data type and a weight. GetOrCreateField is the common endpoint: it looks a field up by internal
 * name within its metadata type or association definition, and saves the given record only when
 * none exists. The Create*Field helpers build the fixed fields DomainId, ToolUrl, Description and
 * Name and pass them to it. The MakeFieldInstance overloads only build unsaved records for callers
 * to pass in later. Weights come from GetWeightForField, which reads the metadata category, the
 * family and the data type name. Data types are fetched through IDataTypeSeedingOperations, so
 * they must already be seeded.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Seeding.Shared.Enum;
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Technical;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    /// <summary>
    /// Represents a public class FieldSeedingOperations.
    /// </summary>
    /// <seealso cref="IFieldSeedingOperations" />
    public class FieldSeedingOperations : IFieldSeedingOperations
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The fields record repository
        /// </summary>
        private readonly IFieldsRecordRepository _fieldsRecordRepository;
        /// <summary>
        /// Supplies data type records to the Create*Field helpers; its accessors throw if the type
        /// was not seeded first.
        /// </summary>
        private readonly IDataTypeSeedingOperations _dataTypeSeedingOperations;
        /// <summary>
        /// Turns the weight name chosen by GetWeightForField into a WeightsRecord.
        /// </summary>
        private readonly IWeightsSeedingOperations _weightsSeedingOperations;
        /// <summary>
        /// Gives the category and family of a metadata type, which decide the weight of
        /// string-based fields.
        /// </summary>
        private readonly IMetadataCategorizationSeedingOperations _metadataCategorizationSeedingOperations;
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldSeedingOperations" /> class.
        /// </summary>
        /// <param name="fieldsRecordRepository">The fields record repository.</param>
        /// <param name="dataTypeSeedingOperations">The data type seeding operations.</param>
        /// <param name="weightsSeedingOperations">The weights seeding operations.</param>
        /// <param name="metadataCategorizationSeedingOperations">The metadata categorization seeding operations.</param>
        public FieldSeedingOperations(IFieldsRecordRepository fieldsRecordRepository,
            IDataTypeSeedingOperations dataTypeSeedingOperations,
            IWeightsSeedingOperations weightsSeedingOperations,
            IMetadataCategorizationSeedingOperations metadataCategorizationSeedingOperations)
        {
            _fieldsRecordRepository = fieldsRecordRepository;
            _dataTypeSeedingOperations = dataTypeSeedingOperations;
            _weightsSeedingOperations = weightsSeedingOperations;
            _metadataCategorizationSeedingOperations = metadataCategorizationSeedingOperations;
        }

        /// <summary>
        /// Gets or creates a field.
        /// </summary>
        /// <param name="fieldRecord">The fields record.</param>
        /// <returns></returns>
        public FieldSeedingResult GetOrCreateField(FieldsRecord fieldRecord)
        {
            // The result carries the field plus whether it was created or already present.
            var result = new FieldSeedingResult();
            FieldsRecord field;
            // A record without an association definition is treated as a metadata type field. If
            // it has neither id, MetadataTypeId.Value throws InvalidOperationException. Both
            // lookups pass allowMissing, so a missing field returns null instead of throwing.
            if (!fieldRecord.AssociationDefinitionId.HasValue)
            {
                field = GetMetadataTypeField(fieldRecord.InternalName, fieldRecord.MetadataTypeId.Value, true);
            }
            else
            {
                field = GetAssociationDefinitionField(fieldRecord.InternalName, fieldRecord.AssociationDefinitionId.Value, true);
            }

            if (field == null)
            {
                //Calculate the weight for a field given without one (the callers compute it from the
                //records they hold; the record's navigation properties are not set)
                fieldRecord.WeightingId ??= GetWeightForField(fieldRecord.MetadataTypes, fieldRecord.InternalName, fieldRecord.IsMainLabel, fieldRecord.DataTypes).WeightingId;

                // The caller's own record instance is saved and placed in the result, so the
                // caller and the result hold the same object.
                _fieldsRecordRepository.Save(fieldRecord);
                field = fieldRecord;
                result.Operation = EntitiesOperationEnum.Creation;
                Logger.Info($"Created FieldsRecord with id {field.EntityId} and name {field.InternalName}");
            }
            else
            {
                // An existing field is returned as stored. None of the values on fieldRecord are
                // applied to it and nothing is saved, despite the Update label.
                result.Operation = EntitiesOperationEnum.Update;
            }

            result.Field = field;

            return result;
        }


        /// <summary>
        /// CreateUrlField creates ToolUrl hidden for any metadata type other than Documents,
        /// Dashboard and SemanticLayer; this method makes it visible and saves it. The lookup does
        /// not allow a missing field, so it throws SeedingException if ToolUrl was never created
        /// for that type.
        /// </summary>
        public void MakeUrlFieldActive(long metadataTypeId)
        {
            var field = GetMetadataTypeField("ToolUrl", metadataTypeId);
            field.IsVisible = true;
            _fieldsRecordRepository.Save(field);
        }

        /// <summary>
        /// Matches on internal name and metadata type id. With allowMissing false, the default, a
        /// missing field raises SeedingException naming both; otherwise null is returned.
        /// </summary>
        public FieldsRecord GetMetadataTypeField(string internalName, long metadataTypeId, bool allowMissing = false)
        {
            var record = _fieldsRecordRepository.GetFirst(f => f.InternalName == internalName && f.MetadataTypeId == metadataTypeId);
            if (!allowMissing && record == null)
            {
                throw new SeedingException($"Unable to find field {internalName} for metadata type {metadataTypeId}");
            }

            return record;
        }

        /// <summary>
        /// Same contract as GetMetadataTypeField, keyed on association definition id instead.
        /// </summary>
        public FieldsRecord GetAssociationDefinitionField(string internalName, long associationDefinitionId, bool allowMissing = false)
        {
            var record = _fieldsRecordRepository.GetFirst(f => f.InternalName == internalName && f.AssociationDefinitionId == associationDefinitionId);
            if (!allowMissing && record == null)
            {
                throw new SeedingException($"Unable to find field {internalName} for association definition {associationDefinitionId}");
            }

            return record;
        }

        public FieldSeedingResult CreateDomainField(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory)
        {
            // DomainId uses the LongInteger type, which is not string-based, so GetWeightForField
            // returns the Ignore weight for it.
            var dataType = _dataTypeSeedingOperations.IntegerFieldType();
            var weight = GetWeightForField(metadataType, "DomainId", false, dataType);

            // DomainId is mandatory but hidden, and shown in associations. CreationTime is taken
            // in UTC when this record is built; if the field already exists, the record is
            // discarded.
            var fieldRecord = new FieldsRecord()
            {
                InternalName = "DomainId",
                InternalDescription = "Domain of the metadata",
                FieldCategoryId = fieldCategory.EntityId.Value,
                MetadataTypeId = metadataType.EntityId.Value,
                WeightingId = weight.WeightingId,
                IsMandatory = true,
                InsertOnly = false,
                DataTypeId = dataType.EntityId.Value,
                IsTranslated = false,
                EnableInitialValueUsage = false,
                RequireExtendedEdition = false,
                IsVisible = false,
                CreationTime = DateTime.UtcNow,
                RefreshInitialValueOnUpdate = false,
                UserDeletable = false,
                DisplayInAssociation = true
            };
            return GetOrCreateField(fieldRecord);
        }

        public FieldSeedingResult CreateUrlField(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory)
        {
            var dataType = _dataTypeSeedingOperations.UrlType();
            var weight = GetWeightForField(metadataType, "ToolUrl", false, dataType);

            // Only these three metadata type names get a visible ToolUrl; any other name gives
            // IsVisible false until MakeUrlFieldActive is called.
            var visible = metadataType.InternalName == "Documents" || metadataType.InternalName == "Dashboard" || metadataType.InternalName == "SemanticLayer";

            var fieldRecord = new FieldsRecord()
            {
                InternalName = "ToolUrl",
                InternalDescription = "Url of the tool",
                FieldCategoryId = fieldCategory.EntityId.Value,
                MetadataTypeId = metadataType.EntityId.Value,
                WeightingId = weight.WeightingId,
                IsMandatory = false,
                InsertOnly = false,
                DataTypeId = dataType.EntityId.Value,
                IsTranslated = false,
                EnableInitialValueUsage = false,
                RequireExtendedEdition = false,
                IsVisible = visible,
                CreationTime = DateTime.UtcNow,
                RefreshInitialValueOnUpdate = false,
                UserDeletable = false,
                DisplayInAssociation = false,
                IsEditable = true
            };

            return GetOrCreateField(fieldRecord);
        }
        public FieldSeedingResult CreateDescriptionField(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory)
        {
            var dataType = _dataTypeSeedingOperations.MultiLineFieldType();
            // A Description on a Functional type gets the Normal weight; on any other family it
            // gets Low.
            var weight = GetWeightForField(metadataType, "Description", false, dataType);
            var fieldRecord = new FieldsRecord()
            {
                InternalName = "Description",
                InternalDescription = "Long description of the metadata",
                FieldCategoryId = fieldCategory.EntityId.Value,
                MetadataTypeId = metadataType.EntityId.Value,
                WeightingId = weight.WeightingId,
                IsMandatory = false,
                InsertOnly = false,
                DataTypeId = dataType.EntityId.Value,
                IsTranslated = true,
                EnableInitialValueUsage = false,
                RequireExtendedEdition = false,
                IsVisible = true,
                IsEditable = true,
                CreationTime = DateTime.UtcNow,
                RefreshInitialValueOnUpdate = false,
                DisplayOrder = 1,
                UserDeletable = true
            };
            return GetOrCreateField(fieldRecord);
        }

        /// <summary>
        /// This overload passes null as the metadata type, so its Description weight is always
        /// Ignore. The field carries AssociationDefinitionId, so GetOrCreateField looks it up by
        /// association definition.
        /// </summary>
        public FieldSeedingResult CreateDescriptionField(AssociationDefinitionsRecord associationDefinition, FieldCategoriesRecord fieldCategory)
        {
            var dataType = _dataTypeSeedingOperations.MultiLineFieldType();
            var weight = GetWeightForField(null, "Description", false, dataType);
            var fieldRecord = new FieldsRecord()
            {
                InternalName = "Description",
                InternalDescription = "Long description of the association",
                FieldCategoryId = fieldCategory.EntityId.Value,
                AssociationDefinitionId = associationDefinition.AssociationDefinitionId,
                WeightingId = weight.WeightingId,
                IsMandatory = false,
                InsertOnly = false,
                DataTypeId = dataType.EntityId.Value,
                IsTranslated = true,
                EnableInitialValueUsage = false,
                RequireExtendedEdition = false,
                IsVisible = true,
                IsEditable = true,
                CreationTime = DateTime.UtcNow,
                RefreshInitialValueOnUpdate = false,
                DisplayOrder = 1,
                UserDeletable = true,
                DisplayInList = false
            };
            return GetOrCreateField(fieldRecord);
        }
        public FieldSeedingResult CreateNameField(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory)
        {
            var dataType = _dataTypeSeedingOperations.StringFieldType();
            // Name is the main label, so its weight is Important for a Functional type, Normal for
            // a Technical one and Low for any other family.
            var weight = GetWeightForField(metadataType, "Name", true, dataType);
            // Name is also part of the composite key. It is ordered first with DisplayOrder 0,
            // ahead of Description's 1.
            var fieldRecord = new FieldsRecord()
            {
                InternalName = "Name",
                InternalDescription = "Short name of the metadata",
                FieldCategoryId = fieldCategory.EntityId.Value,
                MetadataTypeId = metadataType.EntityId.Value,
                WeightingId = weight.WeightingId,
                IsMandatory = true,
                InsertOnly = false,
                DataTypeId = dataType.EntityId.Value,
                IsTranslated = true,
                EnableInitialValueUsage = false,
                RequireExtendedEdition = false,
                IsVisible = true,
                DisplayInList = true,
                IsMainLabel = true,
                IsPartOfCompositeKey = true,
                IsEditable = true,
                CreationTime = DateTime.UtcNow,
                RefreshInitialValueOnUpdate = false,
                DisplayOrder = 0,
                UserDeletable = true,
                DisplayInAssociation = true,
                UsedToOrderInPortal = false
            };
            return GetOrCreateField(fieldRecord);
        }
        /// <summary>
        /// Builds an unsaved metadata type field that is neither looked up nor stored; callers pass
        /// the result to GetOrCreateField. IsMandatory and UsedToOrderInPortal are left false for
        /// fields built through this overload.
        /// </summary>
        public FieldsRecord MakeFieldInstance(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, string internalName,
            string description, DataTypesRecord dataType, bool isMainLabel = false, bool isEditable = true,
            bool isTranslatable = true, bool visible = true, bool displayInList = true,
            int? displayOrder = null, bool userDeletable = true)
        {
            return MakeFieldInstance(metadataType, null, fieldCategory, internalName, description, dataType, isEditable,
                isTranslatable, visible, displayInList, displayOrder, isMainLabel, userDeletable);
        }

        /// <summary>
        /// In the association counterpart, isMainLabel is fixed to false and isMandatory can be
        /// set. Because the metadata type is null, the weight is always Ignore.
        /// </summary>
        public FieldsRecord MakeFieldInstance(AssociationDefinitionsRecord associationDefinition, FieldCategoriesRecord fieldCategory, string internalName,
            string description, DataTypesRecord dataType,
            bool isEditable = true, bool isTranslatable = true, bool visible = true, bool displayInList = true,
            int? displayOrder = null, bool userDeletable = true, bool isMandatory = false)
        {
            return MakeFieldInstance(null, associationDefinition, fieldCategory, internalName, description, dataType, isEditable,
                isTranslatable, visible, displayInList, displayOrder, false, userDeletable, isMandatory);
        }

        private FieldsRecord MakeFieldInstance(MetadataTypesRecord metadataType, AssociationDefinitionsRecord associationDefinition, FieldCategoriesRecord fieldCategory, string internalName,
            string description, DataTypesRecord dataType,
            bool isEditable, bool isTranslatable, bool visible, bool displayInList,
            int? displayOrder, bool isMainLabel, bool userDeletable = true, bool isMandatory = false, bool usedToOrderInPortal = false)
        {
            // Exactly one owner must be given: both null or both set raise SeedingException, so a
            // built field never belongs to a metadata type and an association at once.
            if ((associationDefinition == null && metadataType == null) || (associationDefinition != null && metadataType != null))
            {
                throw new SeedingException("Either associationDefinition or metadataType must be specified");
            }

            // The metadataType passed here may be null; GetWeightForField then skips the category
            // lookup entirely.
            var weight = GetWeightForField(metadataType, internalName, isMainLabel, dataType);

            // InsertOnly, EnableInitialValueUsage, RequireExtendedEdition and
            // RefreshInitialValueOnUpdate are always false for records built here.
            var field = new FieldsRecord()
            {
                FieldCategoryId = fieldCategory.FieldCategoryId,
                MetadataTypeId = metadataType?.MetadataTypeId,
                AssociationDefinitionId = associationDefinition?.AssociationDefinitionId,
                WeightingId = weight.WeightingId,
                InternalName = internalName,
                InternalDescription = description,
                DataTypeId = dataType.DataTypeId,
                IsMandatory = isMandatory,
                IsEditable = isEditable,
                IsMainLabel = isMainLabel,
                InsertOnly = false,
                IsTranslated = isTranslatable,
                EnableInitialValueUsage = false,
                RequireExtendedEdition = false,
                IsVisible = visible,
                DisplayOrder = displayOrder,
                DisplayInList = displayInList,
                CreationTime = DateTime.UtcNow,
                RefreshInitialValueOnUpdate = false,
                UserDeletable = userDeletable,
                UsedToOrderInPortal = usedToOrderInPortal
            };

            return field;

        }

        private WeightsRecord GetWeightForField(MetadataTypesRecord metadataType, string internalName, bool isMainLabel, DataTypesRecord dataType)
        {
            //Check the metadata type category/family. If the given field is part of the set of mandatory documentation attributes, it will receive a certain weight
            //otherwise, it will receive a different weight
            //If the field is not part of a metadata type (functional, for instance), we will ignore it
            //The weight is only applied to string based fields (string, multilinestring...)
            var weightName = "Ignore";
            //Only compute the weight if the field is part of a Metadata Type
            if (metadataType != null)
            {
                // Only these four data type names count as string-based; Url, LongInteger, Date
                // and every other type keep Ignore. Category and family are looked up only inside
                // this branch.
                if(dataType.InternalName == "String" || dataType.InternalName == "MultilineText" || dataType.InternalName == "RichMultilineText" || dataType.InternalName == "PredefinedList")
                {
                    var metadataCategory = _metadataCategorizationSeedingOperations.GetCategoryOfMetadataType(metadataType);
                    var metadataFamily = _metadataCategorizationSeedingOperations.GetFamilyOfMetadataCategory(metadataCategory);

                    // Order matters: the Functional main-label test runs first, so a Functional
                    // main label named Description gets Important, not Normal. Traced cases:
                    // Functional Name gives Important, Functional Description gives Normal,
                    // Technical Name gives Normal, Technical Description gives Low, and any other
                    // family gives Low.
                    if(isMainLabel && metadataFamily.InternalName == "Functional")
                    {
                        weightName = "Important";
                    }
                    else if((internalName == "Description" && metadataFamily.InternalName == "Functional") || 
                        (isMainLabel && metadataFamily.InternalName == "Technical")) 
                    {
                        weightName = "Normal";
                    }
                    else 
                    {
                        weightName = "Low";
                    }
                }
            }

            // The chosen name is passed to GetWeight, whose WeightsRecord is returned as is.
            return _weightsSeedingOperations.GetWeight(weightName);
        }
    }
}
