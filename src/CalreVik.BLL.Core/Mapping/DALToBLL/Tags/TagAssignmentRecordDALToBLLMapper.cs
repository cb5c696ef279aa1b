using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Tags
{
    /// <summary>
    /// Maps label links. These carry creation and delete audit fields, but no update fields.
    /// </summary>
    public class TagAssignmentRecordDALToBLLMapper : BaseMapper<TagAssignmentsRecord, TagAssignment>
    {
        #region Fields - Services

        private readonly System.Lazy<IActingUserManager> _actingUserManager;

        private readonly ITagService _tagService;

        #endregion

        #region Constructors

        /// <summary>
        /// Create new instance of <see cref="TagAssignmentRecordDALToBLLMapper" />.
        /// </summary>
        /// <param name="tagService">Instance of <see cref="ITagService" />.</param>
        public TagAssignmentRecordDALToBLLMapper(ITagService tagService)
        {
            _tagService = tagService;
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
        public override TagAssignment Map(TagAssignmentsRecord source)
        {
            // The business object is built with the tag service so it can resolve its label.
            TagAssignment target = new(_tagService);

            MapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Map BLL type to DAL type.
        /// </summary>
        /// <param name="source">BLL instance</param>
        /// <returns>DAL instance</returns>
        public override TagAssignmentsRecord ReverseMap(TagAssignment source)
        {
            TagAssignmentsRecord target = new();

            ReverseMapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Map DAL type to BLL type to existing instance.
        /// </summary>
        /// <param name="source">DAL instance</param>
        /// <param name="target">Target BLL instance</param>
        public override void MapToInstance(TagAssignmentsRecord source, TagAssignment target)
        {
            target.Id = source.TagAssignmentId;
            target.TagId = source.TagId;
            target.MetadataId = source.MetadataId;
            target.AssociationId = source.AssociationId;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            target.DeletionId = source.DeletionId;
        }

        /// <summary>
        /// Map BLL type to DAL type to existing instance.
        /// </summary>
        /// <param name="source">BLL instance</param>
        /// <param name="target">Target DAL instance</param>
        public override void ReverseMapToInstance(TagAssignment source, TagAssignmentsRecord target)
        {
            if (source.Id.HasValue)
                target.TagAssignmentId = source.Id.Value;

            // TagId is required; reading .Value throws when it is null.
            target.TagId = source.TagId.Value;

            target.MetadataId = source.MetadataId;
            target.AssociationId = source.AssociationId;

            // Creation time is filled only when missing and is mirrored back to the source.
            source.CreationTime = target.CreationTime = source.CreationTime ?? System.DateTime.UtcNow;
            // The creation user is required. When it is unset and no acting user resolves,
            // GetValueOrThrow raises "Unable to resolve acting user" and the record is left partly
            // filled.
            target.CreationUserId = (source.CreationUserId = source.CreationUserId ?? (long?)_actingUserManager.Value.GetCurrentlyActingUserId()).GetValueOrThrow("Unable to resolve acting user");

            // Delete fields are copied as they are; this mapper never sets them itself.
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            target.DeletionId = source.DeletionId;
        }

        #endregion

        #endregion
    }
}
