/*
 * Converts association element rows, which link one metadata item into one association, to
 * AssociationInstanceElement entities and back. Each entity carries the injected element
 * definition service and metadata instance service. AssociationsRecordDALToBLLMapper uses this
 * mapper to build the elements of an association instance.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.DAL.Model;
using System;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    public class AssociationElementsRecordDALToBLLMapper : BaseMapper<AssociationElementsRecord, AssociationInstanceElement>
    {
        private readonly IAssociationElementDefinitionService _elementDefinitionService;
        private readonly IMetadataInstanceService _metadataInstanceService;

        public AssociationElementsRecordDALToBLLMapper(IAssociationElementDefinitionService elementDefinitionService, IMetadataInstanceService metadataInstanceService)
        {
            _elementDefinitionService = elementDefinitionService ?? throw new ArgumentNullException(nameof(elementDefinitionService));
            _metadataInstanceService = metadataInstanceService ?? throw new ArgumentNullException(nameof(metadataInstanceService));
        }
        
        public override AssociationInstanceElement Map(AssociationElementsRecord source)
        {
            // The same two service instances are passed to every element this mapper creates.
            var result = new AssociationInstanceElement(_elementDefinitionService, _metadataInstanceService);
            MapToInstance(source, result);
            return result;
        }

        public override AssociationElementsRecord ReverseMap(AssociationInstanceElement source)
        {
            var result = new AssociationElementsRecord();
            ReverseMapToInstance(source, result);
            return result;
        }

        public override void MapToInstance(AssociationElementsRecord source, AssociationInstanceElement target)
        {
            target.Id = source.AssociationElementId;
            target.AssociationId = source.AssociationId;
            target.MetadataId = source.MetadataId;
            target.AssociationElementDefinitionId = source.AssociationElementDefinitionId;
        }

        public override void ReverseMapToInstance(AssociationInstanceElement source, AssociationElementsRecord target)
        {
            // The Id, AssociationId and MetadataId columns are each written only when the entity
            // has a value. Otherwise the record keeps what it already held, for example the
            // defaults of a newly constructed record when called from ReverseMap.
            if (source.Id != null)
            {
                target.AssociationElementId = source.Id.Value;
            }
            if (source.AssociationId != null)
            {
                target.AssociationId = source.AssociationId.Value;
            }
            if (source.MetadataId != null)
            {
                target.MetadataId = source.MetadataId.Value;
            }
            // Unlike the three optional ids above, the element definition id has no null guard and
            // must be set.
            target.AssociationElementDefinitionId = source.AssociationElementDefinitionId.Value;
        }
    }
}
