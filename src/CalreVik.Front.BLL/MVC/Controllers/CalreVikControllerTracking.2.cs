/*
 * Controller base that records user activity. AddTrackingAction builds an ActionTracking for a
 * named context and saves it. SaveDurationActionUser adds a number of seconds to the current
 * session's duration. ManageSessionTrackingForApi finds or starts an API session for a user, then
 * tracks the request URL under a read or write API context. Failures are logged through NLog
 * instead of being thrown, and the API path also catches any exception.
 */
using System;
using System.Linq;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Services.Statistic;
using CalreVik.Front.BLL.Api;
using NLog;

namespace CalreVik.Front.BLL.MVC.Controllers
{
    public class CalreVikControllerTracking : CalreVikControllerBase
    {
        #region Services

        private readonly IContextManagementService _contextManagementService;

        private readonly IActionTrackingManagementService _actionTrackingManagementService;

        private readonly IMetadataInstanceService _metadataInstanceService;

        private readonly IContextService _contextService;

        private readonly ISessionService _sessionService;

        private readonly ISessionManagementService _sessionManagementService;

        #endregion

        #region Constructor

        public CalreVikControllerTracking(
            ISessionManagementService sessionManagementService,
            IContextManagementService contextManagementService,
            IActionTrackingManagementService actionTrackingManagementService,
            IMetadataInstanceService metadataInstanceService,
            IContextService contextService,
            ISessionService sessionService)
        {
            _sessionManagementService = sessionManagementService;
            _contextManagementService = contextManagementService;
            _actionTrackingManagementService = actionTrackingManagementService;
            _metadataInstanceService = metadataInstanceService;
            _contextService = contextService;
            _sessionService = sessionService;
        }

        #endregion

        #region Logger

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Method

        /// <summary>
        /// An unknown context name ends the call after an error log, so nothing is saved.
        /// </summary>
        protected void AddTrackingAction(long sessionId, string contextName, string urlOriginAction, long? metadataId = null, string? searchContent = null)
        {
            var context = _contextManagementService.GetContextByName(contextName);

            if (context == null)
            {
                Logger.Error($"Action not tracked cause the context is not defined for url action : {urlOriginAction}");
                return;
            }

            if (metadataId != null)
            {
                var metadataInstance = _metadataInstanceService.GetById(metadataId.Value, true);
                // The ID is replaced by the found instance's ID, so an ID with no matching
                // instance becomes null and the action is saved without a metadata link.
                metadataId = metadataInstance?.Id;
            }

            var action = new ActionTracking(_metadataInstanceService, _sessionService, _contextService)
            {
                ContextId = context.Id,
                SessionId = sessionId,
                MetadataInstanceId = metadataId,
                SearchContent = searchContent,
                UrlAction = urlOriginAction,
            };
            // The save outcome is only logged; callers get nothing back.
            var result = _actionTrackingManagementService.Save(action);

            if (result.IsSuccess)
                Logger.Debug($"Action tracked successfully - Url : {urlOriginAction}");
            else
                Logger.Error($"An error occurred while tracking the action - Url : {urlOriginAction}");
        }

        protected void SaveDurationActionUser(long duration)
        {
            // Both the ID and the session lookup are checked, because an ID may point to no
            // session.
            if (NavigationContextManager.CurrentSessionUserId == null)
            {
                Logger.Error("Unable to save the duration cause CurrentSessionUserId is null");
                return;
            }

            var session = NavigationContextManager.CurrentSessionUser;
            if (session == null)
            {
                Logger.Error($"Unable to save the duration cause session not found for id : {NavigationContextManager.CurrentSessionUserId}");
                return;
            }
            // The duration is in seconds: 90 turns a stored 00:10:00 into 00:11:30.
            var durationTimeSpan = TimeSpan.FromSeconds(duration);
            session.Duration = session.Duration.Add(durationTimeSpan);
            var sessionManagementResult = _sessionManagementService.SaveOrUpdate(session);

            if (sessionManagementResult.IsSuccess)
                Logger.Debug($"Duration saved successfully - Id : {sessionManagementResult.SessionId}");
            else
                Logger.Error($"An error occurred while saving the duration - Id : {sessionManagementResult.SessionId}");
        }

        protected void ManageSessionTrackingForApi(long userId, ApiContextAction apiContextAction, long? metadataInstanceId = null)
        {
            try
            {
                // Of the user's API sessions, the one with the latest LastApiUseTime is chosen.
                var session = _sessionManagementService.GetAllSessionsForUserWithApi(userId).OrderByDescending(s => s.LastApiUseTime).ToList().FirstOrDefault();
                // A session is reused only if its last API use was within the last minute. If the
                // last use was 12:00:00 and the call comes at 12:01:30, then 12:01:00 is earlier
                // than 12:01:30, so a new session with zero duration is created.
                if (session is null || session.LastApiUseTime!.Value.AddMinutes(1) < DateTime.UtcNow)
                    session = new CalreVik.BLL.Core.Entities.Statistic.Session { UserId = userId, Duration = TimeSpan.Zero, IsApiSession = true };
                else
                    session.LastApiUseTime = DateTime.UtcNow;
                // The SessionId from this save is then forced non-null. If it is null, the
                // exception is caught below and only logged.
                var sessionManagementResult = _sessionManagementService.SaveOrUpdate(session);
                // Any action other than READ is tracked under the "API Write" context.
                var contextName = apiContextAction == ApiContextAction.READ ? "API Read" : "API Write";
                // Joins scheme, host, path and query string into the tracked URL.
                var urlAction = $"{Request.Scheme}://{Request.Host.Value}{Request.Path.Value}{Request.QueryString.Value}";
                AddTrackingAction(sessionManagementResult.SessionId!.Value, contextName, urlAction, metadataInstanceId);
            }
            catch (Exception e)
            {
                // Only the message is logged, so a tracking failure never interrupts the API call.
                Logger.Error($"Error occurred while tracking session for api - Message : {e.Message}");
            }
        }

        #endregion
    }
}
