/*
 * Builds preset Field definitions for a metadata type or an association definition. Each Create
 * method looks up a field category and a data type by name through the injected services. It then
 * constructs a Field that receives the same four services, names it with SetInternalFields and
 * assigns a fixed set of flags. The element's ElementType decides whether its ElementId goes to
 * MetadataTypeId or AssociationDefinitionId, and the methods differ in how they handle element
 * types they do not expect. The factory holds no state beyond its services, so the methods can be
 * called in any order, and each call returns a new Field.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

namespace CalreVik.BLL.Services.Meta.Fields
{
    public class DefaultFieldFactory
    {
        /// <summary>
        /// Used for the category lookups in every method and also passed to each Field constructor;
        /// the other three services are passed on the same way.
        /// </summary>
        private readonly IFieldCategoryService _fieldCategoryService;

        /// <summary>
        /// Finds the data type whose Id becomes DataTypeId, by names such as "LongInteger",
        /// "Boolean" or "Url".
        /// </summary>
        private readonly IDataTypeService _dataTypeService;

        /// <summary>
        /// The factory never calls this service itself; it only hands it to each new Field.
        /// </summary>
        private readonly IWeightService _weightService;

        /// <summary>
        /// Like the weight service, this is only passed into each new Field.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        /// <summary>
        /// Stores the four services as given, with no null checks.
        /// </summary>
        public DefaultFieldFactory(IFieldCategoryService fieldCategoryService,
            IDataTypeService dataTypeService,
            IWeightService weightService,
            IEntityTranslationProvider entityTranslationProvider)
        {
            this._fieldCategoryService = fieldCategoryService;
            this._dataTypeService = dataTypeService;
            this._weightService = weightService;
            this._entityTranslationProvider = entityTranslationProvider;
        }

        /// <summary>
        /// Builds the hidden, mandatory "DomainId" field of type LongInteger in the Internal
        /// category. Among these presets it is the only one with UserDeletable set to false, while
        /// DisplayInAssociation stays true.
        /// </summary>
        public Field CreateDomainField(FieldAssociableElement fieldAssociable)
        {
            // Both names must resolve: if GetByName returns null for either one, reading its Id
            // below throws a NullReferenceException.
            var internalCategory = _fieldCategoryService.GetByName("Internal");
            var longIntegerDataType = _dataTypeService.GetByName("LongInteger");

            // The Field is built with the factory's own services, the same four that every preset
            // passes.
            var field = new Field(_dataTypeService, _weightService, _fieldCategoryService, _entityTranslationProvider);
            field.SetInternalFields("DomainId", "Domain of the metadata");
            field.FieldCategoryId = internalCategory.Id;
            // An association definition's id goes to AssociationDefinitionId; any other element id
            // lands in MetadataTypeId.
            if (fieldAssociable.ElementType == FieldAssociableElementTypes.AssociationDefinition)
            {
                field.AssociationDefinitionId = fieldAssociable.ElementId;
            }
            else
            {
                field.MetadataTypeId = fieldAssociable.ElementId;
            }
            // IsMandatory is true even though IsVisible is false, so the field requires a value
            // without being shown.
            field.IsMandatory = true;
            field.InsertOnly = false;
            field.DataTypeId = longIntegerDataType.Id;
            field.IsTranslated = false;
            field.EnableInitialValueUsage = false;
            field.RequireExtendedEdition = false;
            field.IsVisible = false;
            field.UserDeletable = false;
            field.DisplayInAssociation = true;
            return field;
        }

        /// <summary>
        /// Builds the optional Boolean "IsReferenceData" field. Unlike the Domain field, it is
        /// visible, editable, shown in lists and deletable by users.
        /// </summary>
        public Field CreateReferenceDataField(FieldAssociableElement fieldAssociable)
        {
            var internalCategory = _fieldCategoryService.GetByName("Internal");
            var booleanDataType = _dataTypeService.GetByName("Boolean");

            // Only one of the two ids takes ElementId, chosen by ElementType; the other gets the
            // conditional's default. An element that is neither an AssociationDefinition nor a
            // MetadataType gets the default in both.
            long? associationDefinitionId = fieldAssociable.ElementType == FieldAssociableElementTypes.AssociationDefinition
                ? fieldAssociable.ElementId
                : default;

            long? metadataTypeId = fieldAssociable.ElementType == FieldAssociableElementTypes.MetadataType
                ? fieldAssociable.ElementId
                : default;

            var field = new Field(_dataTypeService, _weightService, _fieldCategoryService, _entityTranslationProvider);
            field.SetInternalFields("IsReferenceData", "Check the metadata as reference data");
            field.FieldCategoryId = internalCategory.Id;
            // Unlike CreateDomainField, which writes only one of the ids, this preset assigns both
            // of them.
            field.MetadataTypeId = metadataTypeId;
            field.AssociationDefinitionId = associationDefinitionId;
            field.IsMandatory = false;
            field.InsertOnly = false;
            field.DataTypeId = booleanDataType.Id;
            field.IsTranslated = false;
            field.EnableInitialValueUsage = false;
            field.RequireExtendedEdition = false;
            field.IsVisible = true;
            field.UserDeletable = true;
            field.DisplayInAssociation = true;
            field.ApplyAutoComplete = false;
            field.DisplayInList = true;
            field.IsEditable = true;
            field.IsPartOfCompositeKey = false;
            field.RefreshInitialValueOnUpdate = false;
            field.IsMainLabel = false;
            return field;
        }

        /// <summary>
        /// Builds the optional "Ranking" field of type PredefinedList. It links only to metadata
        /// types: for an association definition, MetadataTypeId gets the default and
        /// AssociationDefinitionId is never assigned.
        /// </summary>
        public Field CreateRankingField(FieldAssociableElement fieldAssociable)
        {
            var internalCategory = _fieldCategoryService.GetByName("Internal");
            var predefinedListDataType = _dataTypeService.GetByName("PredefinedList");

            long? metadataTypeId = fieldAssociable.ElementType == FieldAssociableElementTypes.MetadataType
                ? fieldAssociable.ElementId
                : default;

            var field = new Field(_dataTypeService, _weightService, _fieldCategoryService, _entityTranslationProvider);
            field.SetInternalFields("Ranking", "Rank the metadata");
            field.FieldCategoryId = internalCategory.Id;
            field.MetadataTypeId = metadataTypeId;
            field.IsMandatory = false;
            field.InsertOnly = false;
            field.DataTypeId = predefinedListDataType.Id;
            field.IsTranslated = false;
            field.EnableInitialValueUsage = false;
            field.RequireExtendedEdition = false;
            field.IsVisible = true;
            field.UserDeletable = true;
            field.DisplayInAssociation = true;
            field.ApplyAutoComplete = false;
            field.DisplayInList = true;
            field.IsEditable = true;
            field.IsPartOfCompositeKey = false;
            field.RefreshInitialValueOnUpdate = false;
            field.IsMainLabel = false;
            return field;
        }

        /// <summary>
        /// Has the same settings as CreateRankingField apart from the name "ToolTechnology" and its
        /// description, and it also links only to metadata types.
        /// </summary>
        public Field CreateToolTechnologyField(FieldAssociableElement fieldAssociable)
        {
            var internalCategory = _fieldCategoryService.GetByName("Internal");
            var predefinedListDataType = _dataTypeService.GetByName("PredefinedList");

            long? metadataTypeId = fieldAssociable.ElementType == FieldAssociableElementTypes.MetadataType
                ? fieldAssociable.ElementId
                : default;

            var field = new Field(_dataTypeService, _weightService, _fieldCategoryService, _entityTranslationProvider);
            field.SetInternalFields("ToolTechnology", "Tag the technology of the metadata");
            field.FieldCategoryId = internalCategory.Id;
            field.MetadataTypeId = metadataTypeId;
            field.IsMandatory = false;
            field.InsertOnly = false;
            field.DataTypeId = predefinedListDataType.Id;
            field.IsTranslated = false;
            field.EnableInitialValueUsage = false;
            field.RequireExtendedEdition = false;
            field.IsVisible = true;
            field.UserDeletable = true;
            field.DisplayInAssociation = true;
            field.ApplyAutoComplete = false;
            field.DisplayInList = true;
            field.IsEditable = true;
            field.IsPartOfCompositeKey = false;
            field.RefreshInitialValueOnUpdate = false;
            field.IsMainLabel = false;
            return field;
        }

        /// <summary>
        /// Builds the optional "ToolUrl" field of data type Url, which links only to metadata
        /// types, like the ranking preset. The isVisible argument is the only flag the caller
        /// controls; every other value is fixed.
        /// </summary>
        public Field CreateToolUrlField(FieldAssociableElement fieldAssociable, bool isVisible)
        {
            var internalCategory = _fieldCategoryService.GetByName("Internal");
            var urlDataType = _dataTypeService.GetByName("Url");

            long? metadataTypeId = fieldAssociable.ElementType == FieldAssociableElementTypes.MetadataType
                ? fieldAssociable.ElementId
                : default;

            var field = new Field(_dataTypeService, _weightService, _fieldCategoryService, _entityTranslationProvider);
            field.SetInternalFields("ToolUrl", "Url of the tool");
            field.FieldCategoryId = internalCategory.Id;
            field.MetadataTypeId = metadataTypeId;
            field.IsMandatory = false;
            field.InsertOnly = false;
            field.DataTypeId = urlDataType.Id;
            field.IsTranslated = false;
            field.EnableInitialValueUsage = false;
            field.RequireExtendedEdition = false;
            field.IsVisible = isVisible;
            field.UserDeletable = true;
            field.DisplayInAssociation = true;
            field.ApplyAutoComplete = false;
            field.DisplayInList = true;
            field.IsEditable = true;
            field.IsPartOfCompositeKey = false;
            field.RefreshInitialValueOnUpdate = false;
            field.IsMainLabel = false;
            return field;
        }

        /// <summary>
        /// Builds the "Name" field in the General category: a mandatory, translated String that is
        /// the main label and part of the composite key, with DisplayOrder 0.
        /// </summary>
        public Field CreateNameField(FieldAssociableElement fieldAssociable)
        {
            var generalCategory = _fieldCategoryService.GetByName("General");
            var stringDataType = _dataTypeService.GetByName("String");

            var field = new Field(_dataTypeService, _weightService, _fieldCategoryService, _entityTranslationProvider);
            field.SetInternalFields("Name", "Short name of the metadata");
            field.FieldCategoryId = generalCategory.Id;
            // Only the two known element types are linked. Any other ElementType leaves both
            // MetadataTypeId and AssociationDefinitionId unassigned, unlike CreateDomainField,
            // which falls back to MetadataTypeId.
            if (fieldAssociable.ElementType == FieldAssociableElementTypes.MetadataType)
            {
                field.MetadataTypeId = fieldAssociable.ElementId;
            }
            else if (fieldAssociable.ElementType == FieldAssociableElementTypes.AssociationDefinition)
            {
                field.AssociationDefinitionId = fieldAssociable.ElementId;
            }
            field.IsEditable = true;
            field.IsMandatory = true;
            field.InsertOnly = false;
            field.DataTypeId = stringDataType.Id;
            field.IsTranslated = true;
            field.EnableInitialValueUsage = false;
            field.RefreshInitialValueOnUpdate = false;
            field.RequireExtendedEdition = false;
            field.IsVisible = true;
            field.DisplayInList = true;
            field.IsMainLabel = true;
            field.IsPartOfCompositeKey = true;
            field.DisplayOrder = 0;
            field.UserDeletable = true;
            field.DisplayInAssociation = true;
            return field;
        }

        /// <summary>
        /// Builds the optional, translated MultilineText "Description" field in the General
        /// category. It sets fewer flags than the other presets: DisplayInList, IsMainLabel,
        /// IsPartOfCompositeKey, ApplyAutoComplete and DisplayInAssociation are not assigned here.
        /// </summary>
        public Field CreateDescriptionField(FieldAssociableElement fieldAssociable)
        {
            var generalCategory = _fieldCategoryService.GetByName("General");
            var multilineTextDataType = _dataTypeService.GetByName("MultilineText");

            var field = new Field(_dataTypeService, _weightService, _fieldCategoryService, _entityTranslationProvider);
            field.SetInternalFields("Description", "Long description of the association");
            field.FieldCategoryId = generalCategory.Id;
            // DisplayOrder depends on the owner. On a metadata type it is 1, placing it after Name
            // at 0; on an association definition it is 0. For any other element type, neither the
            // id nor DisplayOrder is set.
            if (fieldAssociable.ElementType == FieldAssociableElementTypes.MetadataType)
            {
                field.MetadataTypeId = fieldAssociable.ElementId;
                field.DisplayOrder = 1;
            }
            else if (fieldAssociable.ElementType == FieldAssociableElementTypes.AssociationDefinition)
            {
                field.AssociationDefinitionId = fieldAssociable.ElementId;
                field.DisplayOrder = 0;
            }
            field.IsEditable = true;
            field.IsMandatory = false;
            field.InsertOnly = false;
            field.DataTypeId = multilineTextDataType.Id;
            field.IsTranslated = true;
            field.EnableInitialValueUsage = false;
            field.RefreshInitialValueOnUpdate = false;
            field.RequireExtendedEdition = false;
            field.IsVisible = true;
            field.UserDeletable = true;
            return field;
        }
    }
}
