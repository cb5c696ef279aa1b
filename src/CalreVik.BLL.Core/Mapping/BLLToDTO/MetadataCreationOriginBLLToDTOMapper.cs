/*
 * Copies metadata creation origins between the MetadataCreationOrigin entity and its DTO. The
 * forward direction reads id, internal name and internal description directly. The reverse
 * direction assigns the id and passes name and description to SetInternalFields as a pair. The
 * mapper holds no state.
 */
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class MetadataCreationOriginBLLToDTOMapper : BaseMapper<Entities.Meta.MetadataCreationOrigin, MetadataCreationOriginDTO>
    {
        public override MetadataCreationOriginDTO Map(Entities.Meta.MetadataCreationOrigin source)
        {
            var ret = new MetadataCreationOriginDTO();
            this.MapToInstance(source, ret);
            return ret;
        }

        public override Entities.Meta.MetadataCreationOrigin ReverseMap(MetadataCreationOriginDTO source)
        {
            var ret = new Entities.Meta.MetadataCreationOrigin();
            this.ReverseMapToInstance(source, ret);
            return ret;
        }

        public override void MapToInstance(Entities.Meta.MetadataCreationOrigin source, MetadataCreationOriginDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
        }

        public override void ReverseMapToInstance(MetadataCreationOriginDTO source, Entities.Meta.MetadataCreationOrigin target)
        {
            target.Id = source.Id;
            // Only the id and these two values are carried, so this method changes nothing else on
            // an existing target.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
        }
    }
}
