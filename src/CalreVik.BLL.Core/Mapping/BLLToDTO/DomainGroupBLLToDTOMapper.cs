using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;


namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

/// <summary>
/// Service class that provides mapping between BLL and DTO DomainGroup instances.
/// </summary>
public class DomainGroupBLLToDTOMapper : BaseMapper<DomainGroup, DomainGroupDTO>
{
	/// <summary>
	/// Copy properties from source DomainGroup instance to the target DTO instance.
	/// </summary>
	/// <param name="source">given BLL DomainGroup instance.</param>
	/// <param name="target"> the DTO DomainGroupDTO instance.</param>
	public override void MapToInstance(DomainGroup source, DomainGroupDTO target)
	{
		// Only id, name, description and order are mapped. A group's member domains are not
		// carried here.
		target.Id = source.Id;
		target.InternalName = source.InternalName;
		target.InternalDescription = source.InternalDescription;
		target.DisplayOrder = source.DisplayOrder;
	}

	/// <summary>
	/// Copy properties from the DTO DomainGroupDTO instance to the target BLL DomainGroup instance.
	/// </summary>
	/// <param name="source">the DTO DomainGroupDTO instance.</param>
	/// <param name="target">given BLL DomainGroup instance.</param>
	public override void ReverseMapToInstance(DomainGroupDTO source, DomainGroup target)
	{
		target.Id = source.Id;
		// Name and description are set together through SetInternalFields.
		target.SetInternalFields(source.InternalName, source.InternalDescription);
		target.DisplayOrder = source.DisplayOrder;
	}

	/// <summary>
	/// Map given BLL DomainGroup instance to new instance of DTO DomainGroupDTO.
	/// </summary>
	/// <param name="source">given BLL DomainGroup instance.</param>
	public override DomainGroupDTO Map(DomainGroup source){
		var target = new DomainGroupDTO();
		MapToInstance(source, target);
		return target;
	}

	/// <summary>
	/// Map given DTO DomainGroupDTO instance to new instance of BLL DomainGroup.
	/// </summary>
	/// <param name="source">given DTO DomainGroupDTO instance.</param>
	public override DomainGroup ReverseMap(DomainGroupDTO source){

		// A domain group needs no services, so a parameterless entity is enough.
		var target = new DomainGroup();
		ReverseMapToInstance(source, target);
		return target;
	}
}
