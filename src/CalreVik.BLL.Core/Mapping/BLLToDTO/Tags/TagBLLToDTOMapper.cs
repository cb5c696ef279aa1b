/*
 * Converts tags between the business entity and the DTO. The fields include the category link,
 * picture key, color, priority, visibility, and the full audit trail of creation, update and
 * delete times with their user ids. Map and ReverseMap each create a target and delegate to the
 * in-place methods. Both injected services exist only to construct the Tag entity in ReverseMap.
 */
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.Tags;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Tags
{
    public class TagBLLToDTOMapper : BaseMapper<Tag, TagDTO>
    {
        /// <summary>
        /// Passed to the Tag constructor in the order translation provider, then tag category
        /// service. Neither copy method reads them.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly ITagCategoryService _tagCategoryService;

        public TagBLLToDTOMapper(
            IEntityTranslationProvider entityTranslationProvider,
            ITagCategoryService tagCategoryService)
        {
            _entityTranslationProvider = entityTranslationProvider;
            _tagCategoryService = tagCategoryService;
        }

        public override TagDTO Map(Tag source)
        {
            var target = new TagDTO();
            MapToInstance(source, target);
            return target;
        }

        public override Tag ReverseMap(TagDTO source)
        {
            var target = new Tag(_entityTranslationProvider, _tagCategoryService);
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(Tag source, TagDTO target)
        {
            target.Id = source.Id;
            target.TagCategoryId = source.TagCategoryId;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.PictureKey = source.PictureKey;
            target.Color = source.Color;
            target.Priority = source.Priority;
            target.IsVisible = source.IsVisible;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            // Delete time and delete user are copied like the other audit fields, so a tag marked
            // as deleted stays that way in both directions.
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        public override void ReverseMapToInstance(TagDTO source, Tag target)
        {
            target.Id = source.Id;
            target.TagCategoryId = source.TagCategoryId;
            // Name and description go through SetInternalFields together. Every other field,
            // including the audit fields, is assigned directly from the DTO and is not refreshed
            // to the current time or user.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.PictureKey = source.PictureKey;
            target.Color = source.Color;
            target.Priority = source.Priority;
            target.IsVisible = source.IsVisible;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }
    }
}
