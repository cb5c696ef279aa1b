/*
 * Converts between the EventTrigger entity and EventTriggerDTO. The two services taken in the
 * constructor play no part in copying; they are held only so ReverseMap can pass them to the
 * EventTrigger constructor when it builds a new entity. MapToInstance assigns the name and
 * description directly. The reverse direction sets both through one SetInternalFields call, so the
 * two directions do not write those properties the same way.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows
{
    public class EventTriggerBLLToDTOMapper : BaseMapper<EventTrigger, EventTriggerDTO>
    {
        /// <summary>
        /// Stored for handing to new EventTrigger instances in ReverseMap; neither field is read
        /// anywhere else here.
        /// </summary>
        private readonly IMetadataCreationOriginService _metadataCreationOriginService;
        private readonly IMetadataOperationService _metadataOperationService;

        public EventTriggerBLLToDTOMapper(IMetadataCreationOriginService metadataCreationOriginService,
            IMetadataOperationService metadataOperationService)
        {
            _metadataCreationOriginService = metadataCreationOriginService;
            _metadataOperationService = metadataOperationService;
        }

        public override EventTriggerDTO Map(EventTrigger source)
        {
            var target = new EventTriggerDTO();

            this.MapToInstance(source, target);

            return target;
        }

        public override EventTrigger ReverseMap(EventTriggerDTO source)
        {
            var target = new EventTrigger(_metadataCreationOriginService, _metadataOperationService);

            this.ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(EventTrigger source, EventTriggerDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            target.MetadataCreationOriginId = source.MetadataCreationOriginId;
            target.MetadataOperationId = source.MetadataOperationId;
        }

        public override void ReverseMapToInstance(EventTriggerDTO source, EventTrigger target)
        {
            target.Id = source.Id;
            // Name and description go through a single SetInternalFields call instead of separate
            // assignments, so both values arrive together.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
            target.MetadataCreationOriginId = source.MetadataCreationOriginId;
            target.MetadataOperationId = source.MetadataOperationId;
        }
    }
}
