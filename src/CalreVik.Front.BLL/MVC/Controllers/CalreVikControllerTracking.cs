/*
 * Controller base that records usage statistics. It saves page actions against a named context and
 * a session, extends user session durations, and groups API calls into API sessions before
 * tracking an action. ManageSessionTrackingForApi finds or creates the session and saves it, then
 * picks a context name from the action kind, rebuilds the request URL and calls AddTrackingAction.
 * All services come from the base class, and failures are logged through NLog rather than thrown.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Services.Statistic;
using CalreVik.BLL.Services.Statistic;
using CalreVik.Front.BLL.Api;
using NLog;

namespace CalreVik.Front.BLL.MVC.Controllers;

public class
    CalreVikControllerTracking : CalreVikControllerBase
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public CalreVikControllerTracking() : base() { }

    /// <summary>
    /// Form the older controllers call: the services are the ones the base resolves on first use.
    /// </summary>
    public CalreVikControllerTracking(ISessionManagementService sessionManagementService, IContextManagementService contextManagementService,
        IActionTrackingManagementService actionTrackingManagementService, IMetadataInstanceService metadataInstanceService,
        IContextService contextService, ISessionService sessionService) : base() { }

    /// <summary>
    /// Looks up the context by name and stops with an error log if none exists, so nothing is saved
    /// for an unknown context name.
    /// </summary>
    protected void AddTrackingAction(long sessionId, string contextName, string urlOriginAction, long? metadataId = null, string searchContent = null)
    {
        Context context = ContextManagementService.GetContextByName(contextName);
        if (context == null)
        {
            Logger.Error("Action not tracked cause the context is not defined for url action : " + urlOriginAction);
            return;
        }
        
        // Reloads the metadata instance by id; if it is not found the id becomes null, so the
        // action is saved without a metadata link.
        if (metadataId != null)
            metadataId = MetadataInstanceService.GetById(metadataId.Value, true, false)?.Id;
        
        ActionTracking action = new ActionTracking(MetadataInstanceService, SessionService, ContextService)
        {
            ContextId = context.Id,
            SessionId = sessionId,
            MetadataInstanceId = metadataId,
            SearchContent = searchContent,
            UrlAction = urlOriginAction
        };

        ActionTrackingResult saveActionResult = ActionTrackingManagementService.Save(action);

        if (saveActionResult.IsSuccess)
        {
            Logger.Debug("Action tracked successfully - Url : " + urlOriginAction);
        }
        else
        {
            Logger.Error("An error occurred while tracking the action - Url : " + urlOriginAction);
        }
    }


    /// <summary>
    /// Adds the given number of seconds to the current user's session duration and saves it; for
    /// example 90 added to a 00:02:00 duration gives 00:03:30. It only logs an error when there is
    /// no current session id or session.
    /// </summary>
    protected void SaveDurationActionUser(long duration)
    {
        if (NavigationContextManager.CurrentSessionUserId == null)
        {
            Logger.Error("Unable to save the duration cause CurrentSessionUserId is null");
            return;
        }
        
        CalreVik.BLL.Core.Entities.Statistic.Session session = NavigationContextManager.CurrentSessionUser;
        
        if (session == null)
        {
            Logger.Error("Unable to save the duration cause session not found for id : " + NavigationContextManager.CurrentSessionUserId);
            return;
        }
        
        TimeSpan durationTimeSpan = TimeSpan.FromSeconds(duration);
        
        session.Duration = session.Duration.Add(durationTimeSpan);
        
        SessionResult result = SessionManagementService.SaveOrUpdate(session);
        
        if (result.IsSuccess)
        {
            Logger.Debug("Duration saved successfully - Id : " + result.SessionId);
        }
        else
        {
            Logger.Error("An error occurred while saving the duration - Id : " + result.SessionId);
        }
    }
    
    /// <summary>
    /// Any exception inside is logged with its message and not rethrown, so a tracking failure does
    /// not fail the calling API action.
    /// </summary>
    protected void ManageSessionTrackingForApi(long userId, ApiContextAction apiContextAction, bool extensionUsage, long? metadataInstanceId = null, string searchContent = null)
    {
        try
        {
            // Takes the user's API session with the latest LastApiUseTime.
            CalreVik.BLL.Core.Entities.Statistic.Session session = SessionManagementService.GetAllSessionsForUserWithApi(userId).OrderByDescending(s => s.LastApiUseTime).ToList().FirstOrDefault();

            // A session is reused only if its last API use is within one minute. For example, last
            // use 10:00:30 and now 10:01:45 gives 10:01:30, which is earlier than 10:01:45, so a
            // new session is created.
            if (session == null || session.LastApiUseTime.Value.AddMinutes(1) < DateTime.UtcNow)
            {
                session = new CalreVik.BLL.Core.Entities.Statistic.Session
                {
                    UserId = userId,
                    Duration = TimeSpan.Zero,
                    IsApiSession = true,
                    ExtensionUsage = extensionUsage
                };
            }
            else // update the session by modifying the last api use time
            {
                session.LastApiUseTime = DateTime.UtcNow;
            }

            SessionResult sessionResult = SessionManagementService.SaveOrUpdate(session);

            string contextName = DefineContextForApiAction(apiContextAction, searchContent);
            
            // Rebuilds the absolute request URL from scheme, host, path and query string, to be
            // stored as the tracked action.
            string urlAction = $"{this.Request.Scheme}://{this.Request.Host.Value}{this.Request.Path.Value}{this.Request.QueryString.Value}";

            AddTrackingAction(sessionResult.SessionId.Value, contextName, urlAction, metadataInstanceId, searchContent);
        }
        catch (Exception ex)
        {
            Logger.Error("Error occurred while tracking session for api - Message : " + ex.Message);
        }
    }

    /// <summary>
    /// Non-empty search content wins over the action kind; otherwise READ maps to the read context
    /// and every other value to the write context.
    /// </summary>
    private string DefineContextForApiAction(ApiContextAction apiContextAction, string searchContent)
    {
        if (!string.IsNullOrEmpty(searchContent))
            return "API Search";

        if (apiContextAction == ApiContextAction.READ)
            return "API Read";

        return "API Write";
    }
}
