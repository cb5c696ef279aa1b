/*
 * Converts between the MetadataVisibilityOption entity and MetadataVisibilityOptionDTO by copying
 * Id, DisplayOrder and the internal name and description. Map and ReverseMap each start from a
 * new, parameterless target and delegate the copying to the matching ...ToInstance method.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows
{
    public class MetadataVisibilityOptionBLLToDTOMapper : BaseMapper<MetadataVisibilityOption, MetadataVisibilityOptionDTO>
    {
        public override MetadataVisibilityOptionDTO Map(MetadataVisibilityOption source)
        {
            var target = new MetadataVisibilityOptionDTO();

            this.MapToInstance(source, target);

            return target;
        }

        public override MetadataVisibilityOption ReverseMap(MetadataVisibilityOptionDTO source)
        {
            var target = new MetadataVisibilityOption();

            this.ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(MetadataVisibilityOption source, MetadataVisibilityOptionDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }

        /// <summary>
        /// MapToInstance assigns the name and description one by one, but this method sets them
        /// through one SetInternalFields call. Any handling inside that setter therefore applies
        /// only in this direction.
        /// </summary>
        public override void ReverseMapToInstance(MetadataVisibilityOptionDTO source, MetadataVisibilityOption target)
        {
            target.Id = source.Id;
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
