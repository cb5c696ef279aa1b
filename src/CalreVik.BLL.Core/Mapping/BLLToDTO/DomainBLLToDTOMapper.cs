using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;


namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

/// <summary>
/// Service class that provides mapping between BLL and DTO Domain instances.
/// </summary>
public class DomainBLLToDTOMapper : BaseMapper<Domain, DomainDTO>
{
	/// <summary>
	/// Kept only so Domain entities built in ReverseMap receive it.
	/// </summary>
	private readonly IEntityTranslationProvider _entityTranslationProvider;

	public DomainBLLToDTOMapper(IEntityTranslationProvider entityTranslationProvider){
		_entityTranslationProvider = entityTranslationProvider;
	}

	/// <summary>
	/// Copy properties from source Domain instance to the target DTO instance.
	/// </summary>
	/// <param name="source">given BLL Domain instance.</param>
	/// <param name="target"> the DTO DomainDTO instance.</param>
	public override void MapToInstance(Domain source, DomainDTO target)
	{
		target.Id = source.Id;
		target.InternalName = source.InternalName;
		target.InternalDescription = source.InternalDescription;
		// IsCommon and UserDeletable travel both ways, so a client can send back changed flags and
		// they reach the entity.
		target.IsCommon = source.IsCommon;
		target.UserDeletable = source.UserDeletable;
		target.DisplayOrder = source.DisplayOrder;
		target.CreationTime = source.CreationTime;
		target.CreationUserId = source.CreationUserId;
		// Deletion fields are copied, but no update time or user is mapped, since Domain has none
		// here.
		target.DeleteTime = source.DeleteTime;
		target.DeleteUserId = source.DeleteUserId;
	}

	/// <summary>
	/// Copy properties from the DTO DomainDTO instance to the target BLL Domain instance.
	/// </summary>
	/// <param name="source">the DTO DomainDTO instance.</param>
	/// <param name="target">given BLL Domain instance.</param>
	public override void ReverseMapToInstance(DomainDTO source, Domain target)
	{
		target.Id = source.Id;
		target.SetInternalFields(source.InternalName, source.InternalDescription);
		target.IsCommon = source.IsCommon;
		target.UserDeletable = source.UserDeletable;
		target.DisplayOrder = source.DisplayOrder;
		target.CreationTime = source.CreationTime;
		target.CreationUserId = source.CreationUserId;
		target.DeleteTime = source.DeleteTime;
		target.DeleteUserId = source.DeleteUserId;
	}

	/// <summary>
	/// Map given BLL Domain instance to new instance of DTO DomainDTO.
	/// </summary>
	/// <param name="source">given BLL Domain instance.</param>
	public override DomainDTO Map(Domain source){
		var target = new DomainDTO();
		MapToInstance(source, target);
		return target;
	}

	/// <summary>
	/// Map given DTO DomainDTO instance to new instance of BLL Domain.
	/// </summary>
	/// <param name="source">given DTO DomainDTO instance.</param>
	public override Domain ReverseMap(DomainDTO source){

		// Domain is built with the translation provider so its translated text can be resolved.
		var target = new Domain(_entityTranslationProvider);
		ReverseMapToInstance(source, target);
		return target;
	}
}
