/*
 * Converts tag assignments between the TagAssignment entity and TagAssignmentDTO in both
 * directions. Map and ReverseMap each create an empty target and pass it to the matching
 * ToInstance method. That keeps the property copying in one place per direction, and callers that
 * already hold a target can use it too. The tag service is used only when building an entity,
 * because the TagAssignment constructor requires it.
 */
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.Contracts.DTO.Tags;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Tags
{
    public class TagAssignmentBLLToDTOMapper : BaseMapper<TagAssignment, TagAssignmentDTO>
    {
        /// <summary>
        /// Held only so ReverseMap can pass it into each new TagAssignment; the forward direction
        /// never reads it.
        /// </summary>
        private readonly ITagService _tagService;

        public TagAssignmentBLLToDTOMapper(ITagService tagService)
        {
            _tagService = tagService;
        }

        public override TagAssignmentDTO Map(TagAssignment source)
        {
            var target = new TagAssignmentDTO();

            MapToInstance(source, target);

            return target;
        }

        public override TagAssignment ReverseMap(TagAssignmentDTO source)
        {
            var target = new TagAssignment(_tagService);

            ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(TagAssignment source, TagAssignmentDTO target)
        {
            // This is a plain property-by-property copy. ReverseMapToInstance copies the same nine
            // properties back, so a round trip leaves them unchanged.
            target.Id = source.Id;
            target.TagId = source.TagId;
            target.MetadataId = source.MetadataId;
            target.AssociationId = source.AssociationId;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            target.DeletionId = source.DeletionId;
        }

        public override void ReverseMapToInstance(TagAssignmentDTO source, TagAssignment target)
        {
            target.Id = source.Id;
            target.TagId = source.TagId;
            target.MetadataId = source.MetadataId;
            target.AssociationId = source.AssociationId;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            target.DeletionId = source.DeletionId;
        }
    }
}
