/*
 * Converts tracked user actions between the business entity and the DTO. It copies the session,
 * context and metadata references together with the search text, URL action and creation time. Map
 * builds a new DTO and ReverseMap a new entity, and each is then filled by its in-place method.
 * Neither copy method reads the three injected services; they are kept to pass to the
 * ActionTracking constructor.
 */
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.Contracts.DTO.Statistic;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Statistic
{
    public class ActionTrackingBLLToDTOMapper : BaseMapper<ActionTracking, ActionTrackingDTO>
    {
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly ISessionService _sessionService;
        private readonly IContextService _contextService;

        public ActionTrackingBLLToDTOMapper(
            IMetadataInstanceService metadataInstanceService,
            ISessionService sessionService,
            IContextService contextService)
        {
            _metadataInstanceService = metadataInstanceService;
            _sessionService = sessionService;
            _contextService = contextService;
        }

        public override ActionTrackingDTO Map(ActionTracking source)
        {
            var target = new ActionTrackingDTO();
            MapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ActionTracking source, ActionTrackingDTO target)
        {
            target.Id = source.Id;
            target.SessionId = source.SessionId;
            target.ContextId = source.ContextId;
            // The two sides name this field differently: the entity's MetadataInstanceId becomes
            // the DTO's MetadataId, and ReverseMapToInstance maps it back. Renaming either
            // property means changing both lines.
            target.MetadataId = source.MetadataInstanceId;
            target.SearchContent = source.SearchContent;
            target.UrlAction = source.UrlAction;
            target.CreationTime = source.CreationTime;
        }

        public override ActionTracking ReverseMap(ActionTrackingDTO source)
        {
            // The argument order must match the ActionTracking constructor: metadata instance
            // service, then session service, then context service.
            var target = new ActionTracking(_metadataInstanceService, _sessionService, _contextService);
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void ReverseMapToInstance(ActionTrackingDTO source, ActionTracking target)
        {
            target.Id = source.Id;
            target.SessionId = source.SessionId;
            target.ContextId = source.ContextId;
            target.MetadataInstanceId = source.MetadataId;
            target.SearchContent = source.SearchContent;
            target.UrlAction = source.UrlAction;
            target.CreationTime = source.CreationTime;
        }
    }
}
