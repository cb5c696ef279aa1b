/*
 * Converts association link types between the business entity and its transfer object, copying id,
 * name, description and display order. Map and ReverseMap each create a new target and delegate to
 * the matching instance-copy method.
 */
namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

using BLL.Core.Entities.Associations;
using BLL.Core.Entities.Meta;

using Contracts.DTO.Associations;
using Framework.Mapping;

public class AssociationLinkTypeBLLToDTOMapper : BaseMapper<AssociationLinkType, AssociationLinkTypeDTO> {
	public override AssociationLinkTypeDTO Map(AssociationLinkType source) {
		var target = new AssociationLinkTypeDTO();
		MapToInstance(source, target);
		return target;
	}

	public override AssociationLinkType ReverseMap(AssociationLinkTypeDTO source) {
		var target = new AssociationLinkType();
		ReverseMapToInstance(source, target);
		return target;
	}

	public override void MapToInstance(AssociationLinkType source, AssociationLinkTypeDTO target) {
		target.Id = source.Id;
		target.InternalName = source.InternalName;
		target.InternalDescription = source.InternalDescription;
		target.DisplayOrder = source.DisplayOrder;
	}

	public override void ReverseMapToInstance(AssociationLinkTypeDTO source, AssociationLinkType target) {
		target.Id = source.Id;
		// Name and description are set together through one SetInternalFields call instead of
		// being assigned one by one as in MapToInstance.
		target.SetInternalFields(source.InternalName, source.InternalDescription);
		target.DisplayOrder = source.DisplayOrder;
	}
}
