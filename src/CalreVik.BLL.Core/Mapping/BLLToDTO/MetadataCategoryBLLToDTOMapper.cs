/*
 * Converts metadata categories between the MetadataCategory entity and MetadataCategoryDTO,
 * copying the family id, internal name and description, display order and color. ReverseMap
 * constructs each entity with the metadata family service given to the constructor. The reverse
 * copy sets name and description through SetInternalFields rather than plain setters, while the
 * forward direction reads all six properties directly.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class MetadataCategoryBLLToDTOMapper : BaseMapper<Entities.Meta.MetadataCategory, MetadataCategoryDTO>
    {
        private readonly IMetadataFamilyService _metadataFamilyService;

        public MetadataCategoryBLLToDTOMapper(IMetadataFamilyService metadataFamilyService)
        {
            // Not null-checked, and used only as a constructor argument for the categories that
            // ReverseMap creates.
            _metadataFamilyService = metadataFamilyService;
        }

        public override MetadataCategoryDTO Map(Entities.Meta.MetadataCategory source)
        {
            var ret = new MetadataCategoryDTO();
            this.MapToInstance(source, ret);
            return ret;
        }

        public override Entities.Meta.MetadataCategory ReverseMap(MetadataCategoryDTO source)
        {
            var ret = new Entities.Meta.MetadataCategory(_metadataFamilyService);
            this.ReverseMapToInstance(source, ret);
            return ret;
        }

        public override void MapToInstance(Entities.Meta.MetadataCategory source, MetadataCategoryDTO target)
        {
            target.Id = source.Id;
            target.MetadataFamilyId = source.MetadataFamilyId;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            target.Color = source.Color;
        }

        public override void ReverseMapToInstance(MetadataCategoryDTO source, Entities.Meta.MetadataCategory target)
        {
            target.Id = source.Id;
            // MetadataFamilyId is assigned before SetInternalFields, so the family link is already
            // on the entity when the name and description are set.
            target.MetadataFamilyId = source.MetadataFamilyId;
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
            target.Color = source.Color;
        }
    }
}
