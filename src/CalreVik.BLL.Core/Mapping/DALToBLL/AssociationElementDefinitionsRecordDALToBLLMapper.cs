/*
 * Converts association element definition rows to AssociationElementDefinition entities and back.
 * Each mapped entity is built around the three injected services: the link termination service,
 * the metadata type service and the translation provider. The read direction copies the four ids
 * as they are. The reverse direction requires every id except the key.
 * AssociationDefinitionsRecordDALToBLLMapper uses this mapper for its child element definitions.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using System;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    public class AssociationElementDefinitionsRecordDALToBLLMapper : BaseMapper<AssociationElementDefinitionsRecord, AssociationElementDefinition>
    {
        private readonly IAssociationLinkTerminationService _linkTerminationService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public AssociationElementDefinitionsRecordDALToBLLMapper(IAssociationLinkTerminationService linkTerminationService, IMetadataTypeService metadataTypeService, IEntityTranslationProvider entityTranslationProvider)
        {
            // Each dependency is checked once at construction, so Map never builds entities around
            // a null service.
            _linkTerminationService = linkTerminationService ?? throw new ArgumentNullException(nameof(_linkTerminationService));
            _metadataTypeService = metadataTypeService ?? throw new ArgumentNullException(nameof(_metadataTypeService));
            _entityTranslationProvider = entityTranslationProvider ?? throw new ArgumentNullException(nameof(_entityTranslationProvider));
        }

        public override AssociationElementDefinition Map(AssociationElementDefinitionsRecord source)
        {
            // All entities produced by this mapper share the same service instances.
            var result = new AssociationElementDefinition(_linkTerminationService,_metadataTypeService, _entityTranslationProvider);
            MapToInstance(source, result);
            return result;
        }

        public override AssociationElementDefinitionsRecord ReverseMap(AssociationElementDefinition source)
        {
            var result = new AssociationElementDefinitionsRecord();
            ReverseMapToInstance(source,result);
            return result;
        }

        public override void MapToInstance(AssociationElementDefinitionsRecord source, AssociationElementDefinition target)
        {
            target.Id = source.AssociationElementDefinitionId;
            target.AssociationDefinitionId = source.AssociationDefinitionId;
            target.MetadataTypeId = source.MetadataTypeId;
            target.AssociationLinkTerminationId = source.AssociationLinkTerminationId;
        }

        public override void ReverseMapToInstance(AssociationElementDefinition source, AssociationElementDefinitionsRecord target)
        {
            // The key is copied only when the entity has one; a new entity leaves the record's
            // default key in place.
            if (source.Id != null)
            {
                target.AssociationElementDefinitionId = source.Id.Value;
            }
            
            // AssociationDefinitionId, MetadataTypeId and AssociationLinkTerminationId are all
            // read through Value without checks, so each must be set before reverse mapping.
            target.AssociationDefinitionId = source.AssociationDefinitionId.Value;
            target.MetadataTypeId = source.MetadataTypeId.Value;
            target.AssociationLinkTerminationId = source.AssociationLinkTerminationId.Value;
        }
    }
}
