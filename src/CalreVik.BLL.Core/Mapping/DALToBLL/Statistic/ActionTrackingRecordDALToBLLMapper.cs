/*
 * Converts stored action-tracking rows to business ActionTracking objects and back. Map builds a
 * new ActionTracking that carries the three injected services, then lets MapToInstance copy the
 * columns. ReverseMap starts from an empty record and fills it through ReverseMapToInstance. That
 * reverse step copies the nullable ids only when they hold a value, and it fills in a missing
 * creation time on both objects.
 */
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Statistic;

public class ActionTrackingRecordDALToBLLMapper : BaseMapper<ActionTrackingRecord, ActionTracking>
{
    private readonly IMetadataInstanceService _metadataInstanceService;
    private readonly ISessionService _sessionService;
    private readonly IContextService _contextService;

    public ActionTrackingRecordDALToBLLMapper(
        IMetadataInstanceService metadataInstanceService,
        ISessionService sessionService,
        IContextService contextService)
    {
        _metadataInstanceService   = metadataInstanceService;
        _sessionService   = sessionService;
        _contextService   = contextService;
    }

    public override ActionTracking Map(ActionTrackingRecord source)
    {
        // The services are handed to each created entity; the mapper itself uses them for nothing
        // else.
        ActionTracking target = new(_metadataInstanceService, _sessionService, _contextService);

        MapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(ActionTrackingRecord source, ActionTracking target)
    {
        target.Id = source.ActionTrackingId;
        target.SessionId = source.SessionId;
        target.ContextId = source.ContextId;
        target.MetadataInstanceId = source.MetadataId;
        target.SearchContent = source.SearchContent;
        target.UrlAction = source.UrlAction;
        target.CreationTime = source.CreationTime;
    }

    public override ActionTrackingRecord ReverseMap(ActionTracking source)
    {
        ActionTrackingRecord target = new();

        ReverseMapToInstance(source, target);

        return target;
    }

    public override void ReverseMapToInstance(ActionTracking source, ActionTrackingRecord target)
    {
        // A null Id leaves ActionTrackingId as it was, so mapping onto an existing record keeps
        // that record's key. On a fresh record from ReverseMap, the key stays at its default.
        if (source.Id.HasValue)
            target.ActionTrackingId = source.Id.Value;
        if (source.SessionId.HasValue)
            target.SessionId = source.SessionId.Value;
        if (source.ContextId.HasValue)
            target.ContextId = source.ContextId.Value;

        target.MetadataId = source.MetadataInstanceId;
        target.SearchContent = source.SearchContent;
        target.UrlAction = source.UrlAction;
        // The stamp is written back to the source so both sides agree. A null CreationTime becomes
        // the current UTC time in both; an existing time is kept.
        source.CreationTime = target.CreationTime = source.CreationTime ?? System.DateTime.UtcNow;
    }
}
