/*
 * Converts association element definitions between the business entity and its transfer object.
 * Both directions copy the same four identifier properties. Map and ReverseMap each create a new
 * target and pass it to the matching instance-copy method, so both paths share one field list. The
 * new entity in ReverseMap needs the three services held by the mapper, while the transfer object
 * needs none.
 */
namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

using BLL.Core.Entities.Associations;

using Contracts.DTO.Associations;
using Framework.Mapping;
using Services.Abstractions.Associations;
using Services.Abstractions;
using Services.Globalization.Abstractions;

public class AssociationElementDefinitionBLLToDTOMapper : BaseMapper<AssociationElementDefinition, AssociationElementDefinitionDTO> {
	private readonly IAssociationLinkTerminationService _linkTerminationService;
	private readonly IMetadataTypeService _metadataTypeService;
	private readonly IEntityTranslationProvider _entityTranslationProvider;

	/// <summary>
	/// The three services are stored only so each entity built in ReverseMap receives them; the
	/// instance-copy methods never read them.
	/// </summary>
	public AssociationElementDefinitionBLLToDTOMapper(IAssociationLinkTerminationService linkTerminationService, IMetadataTypeService metadataTypeService, IEntityTranslationProvider entityTranslationProvider) {
		_linkTerminationService = linkTerminationService;
		_metadataTypeService = metadataTypeService;
		_entityTranslationProvider = entityTranslationProvider;
	}
	
	public override AssociationElementDefinitionDTO Map(AssociationElementDefinition source) {
		var target = new AssociationElementDefinitionDTO();
		MapToInstance(source, target);
		return target;
	}

	public override AssociationElementDefinition ReverseMap(AssociationElementDefinitionDTO source) {
		var target = new AssociationElementDefinition(_linkTerminationService, _metadataTypeService, _entityTranslationProvider);
		ReverseMapToInstance(source, target);
		return target;
	}

	public override void MapToInstance(AssociationElementDefinition source, AssociationElementDefinitionDTO target) {
		target.Id = source.Id;
		target.AssociationDefinitionId = source.AssociationDefinitionId;
		target.MetadataTypeId = source.MetadataTypeId;
		target.AssociationLinkTerminationId = source.AssociationLinkTerminationId;
	}

	/// <summary>
	/// Only the four identifiers are overwritten on the existing entity, so whatever services it
	/// was built with stay in place.
	/// </summary>
	public override void ReverseMapToInstance(AssociationElementDefinitionDTO source, AssociationElementDefinition target) {
		target.Id = source.Id;
		target.AssociationDefinitionId = source.AssociationDefinitionId;
		target.MetadataTypeId = source.MetadataTypeId;
		target.AssociationLinkTerminationId = source.AssociationLinkTerminationId;
	}
}
