using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.Contracts.DTO.Associations;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

/// <summary>
/// Service class that provides mapping between BLL and DTO AssociationLinkTermination instances.
/// </summary>
public class AssociationLinkTerminationBLLToDTOMapper : BaseMapper<AssociationLinkTermination, AssociationLinkTerminationDTO>
{
	/// <summary>
	/// Copy properties from source AssociationLinkTermination instance to the target DTO instance.
	/// </summary>
	/// <param name="source">given BLL AssociationLinkTermination instance.</param>
	/// <param name="target"> the DTO AssociationLinkTerminationDTO instance.</param>
	public override void MapToInstance(AssociationLinkTermination source, AssociationLinkTerminationDTO target)
	{
		// InternalName and InternalDescription are read as plain properties here. In the reverse
		// direction they are written together through SetInternalFields.
		target.Id = source.Id;
		target.AssociationLinkTypeId = source.AssociationLinkTypeId;
		target.InternalName = source.InternalName;
		target.InternalDescription = source.InternalDescription;
		target.DisplayOrder = source.DisplayOrder;
		target.PictureKey = source.PictureKey;
		target.StyleKey = source.StyleKey;
	}

	/// <summary>
	/// Copy properties from the DTO AssociationLinkTerminationDTO instance to the target BLL AssociationLinkTermination instance.
	/// </summary>
	/// <param name="source">the DTO AssociationLinkTerminationDTO instance.</param>
	/// <param name="target">given BLL AssociationLinkTermination instance.</param>
	public override void ReverseMapToInstance(AssociationLinkTerminationDTO source, AssociationLinkTermination target)
	{
		target.Id = source.Id;
		target.AssociationLinkTypeId = source.AssociationLinkTypeId;
		// Name and description go through SetInternalFields as a pair rather than by separate
		// assignment, so whatever that method applies to them also applies to mapped input.
		target.SetInternalFields(source.InternalName, source.InternalDescription);
		target.DisplayOrder = source.DisplayOrder;
		target.PictureKey = source.PictureKey;
		target.StyleKey = source.StyleKey;
	}

	/// <summary>
	/// Map given BLL AssociationLinkTermination instance to new instance of DTO AssociationLinkTerminationDTO.
	/// </summary>
	/// <param name="source">given BLL AssociationLinkTermination instance.</param>
	public override AssociationLinkTerminationDTO Map(AssociationLinkTermination source){
		var target = new AssociationLinkTerminationDTO();
		MapToInstance(source, target);
		return target;
	}

	/// <summary>
	/// Map given DTO AssociationLinkTerminationDTO instance to new instance of BLL AssociationLinkTermination.
	/// </summary>
	/// <param name="source">given DTO AssociationLinkTerminationDTO instance.</param>
	public override AssociationLinkTermination ReverseMap(AssociationLinkTerminationDTO source){

		// A termination needs no services, so a parameterless entity is enough.
		var target = new AssociationLinkTermination();
		ReverseMapToInstance(source, target);
		return target;
	}
}
