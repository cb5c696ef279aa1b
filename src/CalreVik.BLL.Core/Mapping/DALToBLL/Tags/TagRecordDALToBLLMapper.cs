/*
 * Converts stored tag rows to business Tag objects and back, filling in audit data on the way to
 * storage. Map creates a Tag that carries the translation provider and the tag category service,
 * then copies every column. ReverseMapToInstance copies the editable fields and stamps creation
 * and update data. It writes the generated values back onto the source Tag as well, so the
 * caller's object matches the record. The acting user manager is resolved lazily from the global
 * container, so the record-to-Tag direction never touches it.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Tags
{
    public class TagRecordDALToBLLMapper : BaseMapper<TagsRecord, Tag>
    {
        #region Fields - Services

        /// <summary>
        /// Built from DependencyLocator on first Value access rather than injected; the factory
        /// runs at most once per mapper instance.
        /// </summary>
        private readonly System.Lazy<IActingUserManager> _actingUserManager;

        private readonly IEntityTranslationProvider _entityTranslationProvider;

        private readonly ITagCategoryService _tagCategoryService;

        #endregion

        #region Constructors

        /// <summary>
        /// Create new instance of <see cref="TagRecordDALToBLLMapper" />.
        /// </summary>
        /// <param name="entityTranslationProvider">Instance of <see cref="IEntityTranslationProvider" />.</param>
        public TagRecordDALToBLLMapper(
            ITagCategoryService tagCategoryService,
            IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
            _tagCategoryService = tagCategoryService;
            _actingUserManager = new System.Lazy<IActingUserManager>(() => DependencyLocator.Container.Resolve<IActingUserManager>());
        }

        #endregion

        #region Methods

        #region Methods - Public

        /// <summary>
        /// Map DAL type to BLL type.
        /// </summary>
        /// <param name="source">DAL instance</param>
        /// <returns>BLL instance</returns>
        public override Tag Map(TagsRecord source)
        {
            Tag target = new(_entityTranslationProvider, _tagCategoryService);

            MapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Map BLL type to DAL type.
        /// </summary>
        /// <param name="source">BLL instance</param>
        /// <returns>DAL instance</returns>
        public override TagsRecord ReverseMap(Tag source)
        {
            TagsRecord target = new();

            ReverseMapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Map DAL type to BLL type to existing instance.
        /// </summary>
        /// <param name="source">DAL instance</param>
        /// <param name="target">Target BLL instance</param>
        public override void MapToInstance(TagsRecord source, Tag target)
        {
            target.Id = source.TagId;
            target.TagCategoryId = source.TagCategoryId;
            // Name and description go through SetInternalFields instead of separate setters.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.PictureKey = source.PictureKey;
            target.Color = source.Color;
            target.Priority = source.Priority;
            target.IsVisible = source.Visible;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        /// <summary>
        /// Map BLL type to DAL type to existing instance.
        /// </summary>
        /// <param name="source">BLL instance</param>
        /// <param name="target">Target DAL instance</param>
        public override void ReverseMapToInstance(Tag source, TagsRecord target)
        {
            if (source.Id.HasValue)
                target.TagId = source.Id.Value;
            target.TagCategoryId = source.TagCategoryId;
            // The reverse direction reads the internal name and description straight from the
            // Tag's properties.
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.PictureKey = source.PictureKey;
            target.Color = source.Color;
            target.Priority = source.Priority;
            target.Visible = source.IsVisible;

            // A missing creation time becomes the current UTC time on both objects; an existing
            // one is kept unchanged.
            source.CreationTime = target.CreationTime = source.CreationTime ?? System.DateTime.UtcNow;
            // A missing creation user is taken from the acting user and stored on the source too.
            // The result is passed to GetValueOrThrow along with a message for the case where no
            // user can be resolved.
            target.CreationUserId = (source.CreationUserId = source.CreationUserId ?? (long?)_actingUserManager.Value.GetCurrentlyActingUserId()).GetValueOrThrow("Unable to resolve acting user");

            // Update stamps are regenerated only for a tag that is neither deleted nor new. For
            // example, a saved tag with Id 5 and no DeleteUserId gets the current UTC time and the
            // acting user. If Id is null inside this branch, both update fields are set to null.
            if (source.DeleteUserId is null && source.IsNew is false)
            {
                // The update time and the update user are refreshed on every save.
                source.UpdateTime = target.UpdateTime = source.Id is null ? null : System.DateTime.UtcNow;
                // The acting user id is stored on the source as well, keeping the Tag in step with
                // the record.
                target.UpdateUserId = source.UpdateUserId = source.Id is null ? null : _actingUserManager.Value.GetCurrentlyActingUserId();
            }
            else
            {
                // Deleted or new tags keep whatever update time and update user they already had.
                target.UpdateTime = source.UpdateTime;
                target.UpdateUserId = source.UpdateUserId;
            }

            // The deletion fields are copied as given; this mapper never sets them itself.
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        #endregion

        #endregion
    }
}
