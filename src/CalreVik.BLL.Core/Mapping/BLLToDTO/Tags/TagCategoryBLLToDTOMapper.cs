/*
 * Maps tag categories between entity and DTO: Id, internal name and description, display order and
 * visibility. Map and ReverseMap create a target and call the matching in-place copy method. The
 * translation provider is kept only for the TagCategory constructor that ReverseMap calls.
 */
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.Tags;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Tags
{
    public class TagCategoryBLLToDTOMapper : BaseMapper<TagCategory, TagCategoryDTO>
    {
        /// <summary>
        /// Used only when ReverseMap constructs a new TagCategory; mapping toward the DTO never
        /// reads it.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public TagCategoryBLLToDTOMapper(
            IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        public override TagCategoryDTO Map(TagCategory source)
        {
            var target = new TagCategoryDTO();
            MapToInstance(source, target);
            return target;
        }

        public override TagCategory ReverseMap(TagCategoryDTO source)
        {
            var target = new TagCategory(_entityTranslationProvider);
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(TagCategory source, TagCategoryDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            target.IsVisible = source.IsVisible;
        }

        public override void ReverseMapToInstance(TagCategoryDTO source, TagCategory target)
        {
            target.Id = source.Id;
            // As in the other tag and settings mappers, name and description are written as a pair
            // through SetInternalFields, while MapToInstance reads the two properties separately.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
            target.IsVisible = source.IsVisible;
        }
    }
}
