/*
 * Maps association instance elements between the business entity and its DTO by copying four
 * identifiers each way: the element's Id, AssociationId, MetadataId and
 * AssociationElementDefinitionId. The element definition service and the metadata instance service
 * are never copied. They are injected into every entity that ReverseMap creates. Map and
 * ReverseMap allocate a target and pass it to the ToInstance method for that direction.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.Contracts.DTO.Associations;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

public class AssociationElementBLLToDTOMapper : BaseMapper<AssociationInstanceElement, AssociationInstanceElementDTO>
{
    private readonly IAssociationElementDefinitionService _elementDefinitionService;
    private readonly IMetadataInstanceService             _metadataInstanceService;

    public AssociationElementBLLToDTOMapper(
        IAssociationElementDefinitionService elementDefinitionService,
        IMetadataInstanceService             metadataInstanceService)
    {
        // Unlike the other mappers in this set, this one checks both services when it is
        // constructed. A missing dependency therefore fails when the mapper is built, rather than
        // later when ReverseMap passes null into a new entity.
        _elementDefinitionService = elementDefinitionService ?? throw new ArgumentNullException(nameof(elementDefinitionService));
        _metadataInstanceService  = metadataInstanceService  ?? throw new ArgumentNullException(nameof(metadataInstanceService));
    }

    public override AssociationInstanceElementDTO Map(AssociationInstanceElement source)
    {
        var target = new AssociationInstanceElementDTO();

        MapToInstance(source, target);

        return target;
    }

    public override AssociationInstanceElement ReverseMap(AssociationInstanceElementDTO source)
    {
        // The entity needs both services at construction, which is the only reason the mapper
        // holds them. Map builds the DTO with no dependencies.
        var target = new AssociationInstanceElement(_elementDefinitionService, _metadataInstanceService);

        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(AssociationInstanceElement source, AssociationInstanceElementDTO target)
    {
        target.Id                   = source.Id;
        target.AssociationId        = source.AssociationId;
        target.MetadataId           = source.MetadataId;
        target.AssociationElementDefinitionId = source.AssociationElementDefinitionId;
    }

    public override void ReverseMapToInstance(AssociationInstanceElementDTO source, AssociationInstanceElement target)
    {
        target.Id                       = source.Id;
        target.AssociationId            = source.AssociationId;
        target.MetadataId               = source.MetadataId;
        target.AssociationElementDefinitionId     = source.AssociationElementDefinitionId;
    }
}
