using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;


namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

/// <summary>
/// Service class that provides mapping between BLL and DTO FieldCategory instances.
/// </summary>
public class FieldCategoryBLLToDTOMapper : BaseMapper<FieldCategory, FieldCategoryDTO>
{
	/// <summary>
	/// Kept only so FieldCategory entities built in ReverseMap receive it.
	/// </summary>
	private readonly IEntityTranslationProvider _entityTranslationProvider;
	public FieldCategoryBLLToDTOMapper(IEntityTranslationProvider entityTranslationProvider)
	{
		_entityTranslationProvider = entityTranslationProvider;
	}
	/// <summary>
	/// Copy properties from source FieldCategory instance to the target DTO instance.
	/// </summary>
	/// <param name="source">given BLL FieldCategory instance.</param>
	/// <param name="target"> the DTO FieldCategoryDTO instance.</param>
	public override void MapToInstance(FieldCategory source, FieldCategoryDTO target)
	{
		target.Id = source.Id;
		target.InternalName = source.InternalName;
		// Gather and the UserUpdatable and UserDeletable flags travel both ways, so values a
		// client sends reach the entity unchanged.
		target.UserUpdatable = source.UserUpdatable;
		target.InternalDescription = source.InternalDescription;
		target.IsVisible = source.IsVisible;
		target.DisplayOrder = source.DisplayOrder;
		target.PictureKey = source.PictureKey;
		target.UserDeletable = source.UserDeletable;
		target.Gather = source.Gather;
		target.CreationTime = source.CreationTime;
		target.CreationUserId = source.CreationUserId;
		target.DeleteTime = source.DeleteTime;
		target.DeleteUserId = source.DeleteUserId;
	}

	/// <summary>
	/// Copy properties from the DTO FieldCategoryDTO instance to the target BLL FieldCategory instance.
	/// </summary>
	/// <param name="source">the DTO FieldCategoryDTO instance.</param>
	/// <param name="target">given BLL FieldCategory instance.</param>
	public override void ReverseMapToInstance(FieldCategoryDTO source, FieldCategory target)
	{
		target.Id = source.Id;
		// Name and description are set together through SetInternalFields.
		target.SetInternalFields(source.InternalName, source.InternalDescription);
		target.UserUpdatable = source.UserUpdatable;
		target.IsVisible = source.IsVisible;
		target.DisplayOrder = source.DisplayOrder;
		target.PictureKey = source.PictureKey;
		target.UserDeletable = source.UserDeletable;
		target.Gather = source.Gather;
		target.CreationTime = source.CreationTime;
		target.CreationUserId = source.CreationUserId;
		target.DeleteTime = source.DeleteTime;
		target.DeleteUserId = source.DeleteUserId;
	}

	/// <summary>
	/// Map given BLL FieldCategory instance to new instance of DTO FieldCategoryDTO.
	/// </summary>
	/// <param name="source">given BLL FieldCategory instance.</param>
	public override FieldCategoryDTO Map(FieldCategory source){
		var target = new FieldCategoryDTO();
		MapToInstance(source, target);
		return target;
	}

	/// <summary>
	/// Map given DTO FieldCategoryDTO instance to new instance of BLL FieldCategory.
	/// </summary>
	/// <param name="source">given DTO FieldCategoryDTO instance.</param>
	public override FieldCategory ReverseMap(FieldCategoryDTO source){

		// FieldCategory is built with the translation provider so its translated text can be
		// resolved.
		var target = new FieldCategory(_entityTranslationProvider);
		ReverseMapToInstance(source, target);
		return target;
	}
}
