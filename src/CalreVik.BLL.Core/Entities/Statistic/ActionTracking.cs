/*
 * Holds one tracked user action: a session, a context, an optional metadata instance, a search
 * text and a URL. These are stored as ids and resolved to entities through the three injected
 * services on demand. Validation requires a session id and a context id, while the other fields
 * may stay empty.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Statistic;

[DebuggerDisplay("{PrintableIdentifier}")]
public class ActionTracking : IIdentifiable
{
    #region Constructors

    public ActionTracking(
        IMetadataInstanceService metadataInstanceService,
        ISessionService sessionService,
        IContextService contextService)
    {
        _metadataInstanceService = metadataInstanceService;
        _sessionService = sessionService;
        _contextService = contextService;
    }

    #endregion

    private readonly IMetadataInstanceService _metadataInstanceService;
    private readonly ISessionService _sessionService;
    private readonly IContextService _contextService;

    public long? Id { get; set; }

    public long? SessionId { get; set; }

    /// <summary>
    /// Each read calls the session service again, because nothing is cached, so repeated reads
    /// repeat the lookup. A null SessionId returns null without touching the service.
    /// </summary>
    public Session Session => SessionId.HasValue ? _sessionService.GetById(SessionId.Value) : null;

    public long? ContextId { get; set; }
    public Context Context => ContextId.HasValue ? _contextService.GetById(ContextId.Value) : null;

    public long? MetadataInstanceId { get; set; }

    /// <summary>
    /// Uses the same on-demand lookup as Session. Validate never checks MetadataInstanceId, so a
    /// null id here is a valid state.
    /// </summary>
    public MetadataInstance MetadataInstance =>
        MetadataInstanceId.HasValue ? _metadataInstanceService.GetById(MetadataInstanceId.Value) : null;

    public string SearchContent { get; set; }

    public string UrlAction { get; set; }

    public DateTime? CreationTime { get; set; }


    #region IIdentifiable

    /// <summary>
    /// Determines whether the entity has never been persisted in the DB
    /// </summary>
    public bool IsNew => !Id.HasValue;

    /// <summary>
    /// Returns a human-readable identifier of the instance
    /// </summary>
    public string PrintableIdentifier => $"{nameof(ActionTracking)}:{Id.SafeToString("null")}";

    #endregion

    /// <summary>
    /// Validate model and generates anomalies in case of problems
    /// </summary>
    public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
    {
        // Validate is an iterator, so this check and every error below run only when the result is
        // enumerated, not when Validate is called.
        if (modelAnomalyFactory == null)
            throw new NullReferenceException(nameof(modelAnomalyFactory));

        if (!SessionId.HasValue)
        {
            yield return modelAnomalyFactory.Create(this,
                EntityModelErrorsEnum.MissingProperty, nameof(SessionId));
        }

        if (!ContextId.HasValue)
        {
            yield return modelAnomalyFactory.Create(this,
                EntityModelErrorsEnum.MissingProperty, nameof(ContextId));
        }
    }

    /// <summary>
    /// Any stops at the first yielded error, so with both ids missing only the SessionId error is
    /// ever built.
    /// </summary>
    public bool IsValid()
    {
        var errorFactory = new SimpleEntityModelErrorFactory();
        var errors = Validate(errorFactory);
        return !errors.Any();
    }
}
