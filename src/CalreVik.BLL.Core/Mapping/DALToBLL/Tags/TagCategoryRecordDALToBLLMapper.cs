using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Tags
{
    /// <summary>
    /// Maps label groups. There are no audit fields, so no acting user is needed.
    /// </summary>
    public class TagCategoryRecordDALToBLLMapper : BaseMapper<TagCategoriesRecord, TagCategory>
    {
        #region Fields - Services

        private readonly IEntityTranslationProvider _entityTranslationProvider;

        #endregion

        #region Constructors

        /// <summary>
        /// Create new instance of <see cref="TagCategoryRecordDALToBLLMapper" />.
        /// </summary>
        /// <param name="entityTranslationProvider">Instance of <see cref="IEntityTranslationProvider" />.</param>
        public TagCategoryRecordDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        #endregion

        #region Methods

        #region Methods - Public

        /// <summary>
        /// Map DAL type to BLL type.
        /// </summary>
        /// <param name="source">DAL instance</param>
        /// <returns>BLL instance</returns>
        public override TagCategory Map(TagCategoriesRecord source)
        {
            // The business object takes the translation provider so it can localize its name.
            TagCategory target = new(_entityTranslationProvider);

            MapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Map BLL type to DAL type.
        /// </summary>
        /// <param name="source">BLL instance</param>
        /// <returns>DAL instance</returns>
        public override TagCategoriesRecord ReverseMap(TagCategory source)
        {
            TagCategoriesRecord target = new();

            ReverseMapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Map DAL type to BLL type to existing instance.
        /// </summary>
        /// <param name="source">DAL instance</param>
        /// <param name="target">Target BLL instance</param>
        public override void MapToInstance(TagCategoriesRecord source, TagCategory target)
        {
            target.Id = source.TagCategoryId;
            // Name and description go through SetInternalFields rather than direct properties.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
            // The property is named Visible on the record and IsVisible on the business object.
            target.IsVisible = source.Visible;
        }

        /// <summary>
        /// Map BLL type to DAL type to existing instance.
        /// </summary>
        /// <param name="source">BLL instance</param>
        /// <param name="target">Target DAL instance</param>
        public override void ReverseMapToInstance(TagCategory source, TagCategoriesRecord target)
        {
            // Without an Id the key is left unset, so the group is treated as new.
            if (source.Id.HasValue)
                target.TagCategoryId = source.Id.Value;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            target.Visible = source.IsVisible;
        }

        #endregion

        #endregion
    }
}
