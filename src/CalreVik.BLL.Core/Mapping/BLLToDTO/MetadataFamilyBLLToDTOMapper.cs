/*
 * Copies metadata families between the MetadataFamily entity and MetadataFamilyDTO in both
 * directions: id, internal name and description, and display order. Map and ReverseMap create a
 * new object and hand off to the ...ToInstance methods, and the reverse copy uses
 * SetInternalFields for name and description. No state is kept between calls.
 */
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class MetadataFamilyBLLToDTOMapper : BaseMapper<Entities.Meta.MetadataFamily, MetadataFamilyDTO>
    {
        public override MetadataFamilyDTO Map(Entities.Meta.MetadataFamily source)
        {
            var ret = new MetadataFamilyDTO();
            this.MapToInstance(source, ret);
            return ret;
        }

        public override Entities.Meta.MetadataFamily ReverseMap(MetadataFamilyDTO source)
        {
            var ret = new Entities.Meta.MetadataFamily();
            this.ReverseMapToInstance(source, ret);
            return ret;
        }

        public override void MapToInstance(Entities.Meta.MetadataFamily source, MetadataFamilyDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(MetadataFamilyDTO source, Entities.Meta.MetadataFamily target)
        {
            target.Id = source.Id;
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            // DisplayOrder is set after name and description and copied unchanged in both
            // directions, so ordering values survive a round trip.
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
