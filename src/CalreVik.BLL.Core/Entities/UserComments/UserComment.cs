/*
 * Holds a user comment tied to a metadata instance, with nested responses, a history flag and an
 * answer count. Its metadata type is resolved on demand through the two injected services.
 * Validation reports no errors, so IsValid is true for any instance.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.ModelValidation;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.UserComments
{
    [DebuggerDisplay("UserComments Id={Id}")]
    public class UserComment : TrackableElement<UserComment>, IIdentifiable, ILogicalDelete
    {
        /// <summary>
        /// A public mutable field that starts as an empty list and holds child comments as further
        /// UserComment objects.
        /// </summary>
        public List<UserComment> Responses = new();
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        public UserComment(IMetadataTypeService metadataTypeService, IMetadataInstanceService metadataInstanceService)
        {
            _metadataTypeService = metadataTypeService;
            _metadataInstanceService = metadataInstanceService;
        }

        public bool HistoryIsActive { get; set; }
        public long? MetadataCommentParentId { get; set; }
        public long? MetadataId { get; set; }
        public long? AssociationId { get; set; }
        public string Content { get; set; }
        public MetadataType? MetadataType
        {
            get
            {
                // With no MetadataId, this returns null without any service call. Otherwise each
                // read makes two lookups: it fetches the instance by MetadataId, takes its type
                // id, then loads that type with forceReload false.
                if (!MetadataId.HasValue)
                { return null; }
                var metadataTypeId = _metadataInstanceService.GetByIdFromDataBase(MetadataId!.Value).MetadataType.Id;
                if (metadataTypeId != null)
                    return _metadataTypeService.GetById((long)metadataTypeId, forceReload: false);
                return null;
            }
        }
        public int? AnswersCount { get; set; }
        /// <summary>
        /// Yields no errors. The null check on the factory only fires once the sequence is
        /// enumerated, because the method is an iterator.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
                throw new NullReferenceException("modelAnomalyFactory");

            yield break;
        }

        public bool IsValid()
        {
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !(Validate(factory).Any());
        }

    }
}
