/*
 * Declares lookup and creation of fields owned either by a metadata type or by an association
 * definition. MakeFieldInstance returns a FieldsRecord from the given values, GetOrCreateField
 * takes such a record, and the Create*Field helpers return the same FieldSeedingResult for name,
 * description, domain and URL fields.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IFieldSeedingOperations {

        FieldSeedingResult GetOrCreateField(FieldsRecord fieldRecord);

        /// <summary>
        /// A field is found by internal name within one owner id; allowMissing defaults to false.
        /// </summary>
        FieldsRecord GetMetadataTypeField(string internalName, long metadataTypeId, bool allowMissing = false);

        FieldsRecord GetAssociationDefinitionField(string internalName, long associationDefinitionId, bool allowMissing = false);

        FieldSeedingResult CreateDescriptionField(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory);

        FieldSeedingResult CreateDescriptionField(AssociationDefinitionsRecord associationDefinition, FieldCategoriesRecord fieldCategory);

        FieldSeedingResult CreateNameField(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory);

        FieldSeedingResult CreateDomainField(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory);

        FieldSeedingResult CreateUrlField(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory);

        /// <summary>
        /// Takes only a metadata type id and returns void, so no updated record comes back to the
        /// caller.
        /// </summary>
        void MakeUrlFieldActive(long metadataTypeId);

        /// <summary>
        /// isMainLabel has no default; the other flags default to editable, translatable, visible,
        /// listed and user-deletable, with no display order.
        /// </summary>
        FieldsRecord MakeFieldInstance(
            MetadataTypesRecord metadataType,
            FieldCategoriesRecord fieldCategory,
            string internalName,
            string description,
            DataTypesRecord dataType,
            bool isMainLabel,
            bool isEditable = true,
            bool isTranslatable = true,
            bool visible = true,
            bool displayInList = true,
            int? displayOrder = null,
            bool userDeletable = true);

        /// <summary>
        /// This overload has no isMainLabel and adds isMandatory, which defaults to false.
        /// </summary>
        FieldsRecord MakeFieldInstance(
            AssociationDefinitionsRecord associationDefinition,
            FieldCategoriesRecord fieldCategory,
            string internalName,
            string description,
            DataTypesRecord dataType,
            bool isEditable = true,
            bool isTranslatable = true,
            bool visible = true,
            bool displayInList = true,
            int? displayOrder = null,
            bool userDeletable = true,
            bool isMandatory = false);
    }
}
