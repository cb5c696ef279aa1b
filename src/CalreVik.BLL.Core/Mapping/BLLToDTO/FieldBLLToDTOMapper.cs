namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

using BLL.Core.Entities.Meta;

using Contracts.DTO;

using Framework.Mapping;

using Services.Abstractions;
using Services.Globalization.Abstractions;

/// <summary>
/// Service class that provides mapping between BLL and DTO Field instances.
/// </summary>
public class FieldBLLToDTOMapper : BaseMapper<Field, FieldDTO> {
	/// <summary>
	/// These services are held only to be passed into each Field that ReverseMap builds.
	/// </summary>
	private readonly IDataTypeService _dataTypeService;
	private readonly IWeightService _weightService;
	private readonly IFieldCategoryService _fieldCategoryService;
	private readonly IEntityTranslationProvider _entityTranslationProvider;

	public FieldBLLToDTOMapper(IDataTypeService dataTypeService, IWeightService weightService, IFieldCategoryService fieldCategoryService, IEntityTranslationProvider entityTranslationProvider) {
		_entityTranslationProvider = entityTranslationProvider;
		_dataTypeService = dataTypeService;
		_weightService = weightService;
		_fieldCategoryService = fieldCategoryService;
	}
	
	/// <summary>
	/// Copy properties from source Field instance to the target DTO instance.
	/// </summary>
	/// <param name="source">given BLL Field instance.</param>
	/// <param name="target"> the DTO FieldDTO instance.</param>
	public override void MapToInstance(Field source, FieldDTO target) {
		// MapToInstance and ReverseMapToInstance copy the same set of properties; a property added
		// to one must be added to the other, or a round trip will silently drop it.
		target.Id = source.Id;
		target.MetadataTypeId = source.MetadataTypeId;
		target.AssociationDefinitionId = source.AssociationDefinitionId;
		target.WeightingId = source.WeightingId;
		target.InternalName = source.InternalName;
		target.InternalDescription = source.InternalDescription;
		target.DataTypeId = source.DataTypeId;
		target.FieldCategoryId = source.FieldCategoryId;
		// The flags are copied as given; any consistency between them, such as IsMandatory with
		// IsEditable or InsertOnly, is not checked here.
		target.EnableInitialValueUsage = source.EnableInitialValueUsage;
		target.IsTranslated = source.IsTranslated;
		target.InsertOnly = source.InsertOnly;
		target.IsEditable = source.IsEditable;
		target.IsMandatory = source.IsMandatory;
		target.InitialValue = source.InitialValue;
		target.IsPartOfCompositeKey = source.IsPartOfCompositeKey;
		target.RequireExtendedEdition = source.RequireExtendedEdition;
		target.DisplayOrder = source.DisplayOrder;
		target.IsVisible = source.IsVisible;
		target.DisplayInList = source.DisplayInList;
		target.IsMainLabel = source.IsMainLabel;
		target.RefreshInitialValueOnUpdate = source.RefreshInitialValueOnUpdate;
		target.UserDeletable = source.UserDeletable;
		target.DisplayInAssociation = source.DisplayInAssociation;
		target.ApplyAutoComplete = source.ApplyAutoComplete;
		target.CreationTime = source.CreationTime;
		target.CreationUserId = source.CreationUserId;
		target.UpdateTime = source.UpdateTime;
		target.UpdateUserId = source.UpdateUserId;
		target.DeleteTime = source.DeleteTime;
		target.DeleteUserId = source.DeleteUserId;
		// ReferenceField is copied by assignment, so if it holds a reference type both objects
		// share it afterwards.
		target.ReferenceField = source.ReferenceField;
	}

	/// <summary>
	/// Copy properties from the DTO FieldDTO instance to the target BLL Field instance.
	/// </summary>
	/// <param name="source">the DTO FieldDTO instance.</param>
	/// <param name="target">given BLL Field instance.</param>
	public override void ReverseMapToInstance(FieldDTO source, Field target) {
		target.Id = source.Id;
		target.MetadataTypeId = source.MetadataTypeId;
		target.AssociationDefinitionId = source.AssociationDefinitionId;
		target.WeightingId = source.WeightingId;
		// Name and description are set through SetInternalFields instead of by direct assignment,
		// unlike the other properties.
		target.SetInternalFields(source.InternalName, source.InternalDescription);
		target.DataTypeId = source.DataTypeId;
		target.FieldCategoryId = source.FieldCategoryId;
		target.EnableInitialValueUsage = source.EnableInitialValueUsage;
		target.IsTranslated = source.IsTranslated;
		target.InsertOnly = source.InsertOnly;
		target.IsEditable = source.IsEditable;
		target.IsMandatory = source.IsMandatory;
		target.InitialValue = source.InitialValue;
		target.IsPartOfCompositeKey = source.IsPartOfCompositeKey;
		target.RequireExtendedEdition = source.RequireExtendedEdition;
		target.DisplayOrder = source.DisplayOrder;
		target.IsVisible = source.IsVisible;
		target.DisplayInList = source.DisplayInList;
		target.IsMainLabel = source.IsMainLabel;
		target.RefreshInitialValueOnUpdate = source.RefreshInitialValueOnUpdate;
		target.UserDeletable = source.UserDeletable;
		target.DisplayInAssociation = source.DisplayInAssociation;
		target.ApplyAutoComplete = source.ApplyAutoComplete;
		target.CreationTime = source.CreationTime;
		target.CreationUserId = source.CreationUserId;
		target.UpdateTime = source.UpdateTime;
		target.UpdateUserId = source.UpdateUserId;
		target.DeleteTime = source.DeleteTime;
		target.DeleteUserId = source.DeleteUserId;
		target.ReferenceField = source.ReferenceField;
	}

	/// <summary>
	/// Map given BLL Field instance to new instance of DTO FieldDTO.
	/// </summary>
	/// <param name="source">given BLL Field instance.</param>
	public override FieldDTO Map(Field source) {
		var target = new FieldDTO();
		MapToInstance(source, target);
		return target;
	}

	/// <summary>
	/// Map given DTO FieldDTO instance to new instance of BLL Field.
	/// </summary>
	/// <param name="source">given DTO FieldDTO instance.</param>
	public override Field ReverseMap(FieldDTO source) {
		// Field is built with data type, weight, category and translation services so it can
		// resolve those references after mapping.
		var target = new Field(_dataTypeService, _weightService, _fieldCategoryService, _entityTranslationProvider);
		ReverseMapToInstance(source, target);
		return target;
	}
}
