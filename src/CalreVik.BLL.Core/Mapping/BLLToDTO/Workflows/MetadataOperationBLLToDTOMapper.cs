/*
 * Converts between the MetadataOperation entity and MetadataOperationDTO by copying Id, the
 * internal name and description, and DisplayOrder. Map and ReverseMap build an empty target and
 * delegate to the matching ...ToInstance method, which holds the actual field list.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows
{
    public class MetadataOperationBLLToDTOMapper : BaseMapper<MetadataOperation, MetadataOperationDTO>
    {
        public override MetadataOperationDTO Map(MetadataOperation source)
        {
            var target = new MetadataOperationDTO();

            this.MapToInstance(source, target);

            return target;
        }

        public override MetadataOperation ReverseMap(MetadataOperationDTO source)
        {
            var target = new MetadataOperation();

            this.ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(MetadataOperation source, MetadataOperationDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(MetadataOperationDTO source, MetadataOperation target)
        {
            target.Id = source.Id;
            // The reverse direction writes the name and description together through
            // SetInternalFields, rather than through two assignments as MapToInstance does.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
