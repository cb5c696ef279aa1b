using System;
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using NLog;
using ILogger = NLog.ILogger;

namespace CalreVik.BLL.Services.Statistic
{
    /// <summary>
    /// Service allowing the management of actionTracking
    /// </summary>
    public class ActionTrackingManagementService : IActionTrackingManagementService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IActionTrackingService _actionTrackingService;

        public ActionTrackingManagementService(IActionTrackingService actionTrackingService)
        {
            _actionTrackingService = actionTrackingService;
        }

        /// <summary>
        /// Get the ActionTracking by session ID
        /// </summary>
        /// <param name="sessionId">The session id</param>
        /// <returns></returns>
        public List<ActionTracking> GetActionTrackingForSession(long sessionId)
        {
            return _actionTrackingService.GetBySessionId(sessionId);
        }

        /// <summary>
        /// Get the actionTracking by session ids
        /// </summary>
        /// <param name="sessionIds">The session ids</param>
        public List<ActionTracking> GetActionTrackingForSessions(List<long> sessionIds)
        {
            return _actionTrackingService.GetBySessionIds(sessionIds);
        }

        /// <summary>
        /// Paging is passed through unchanged; a null skip is left for the underlying service to
        /// handle.
        /// </summary>
        public List<ActionTracking> GetLastActionTrackingForSessionAndContextIds(int? skip, int take, List<long> sessionIds, List<long> contextIds)
        {
            return _actionTrackingService.GetLastActionTrackingForSessionAndContextIds(skip, take, sessionIds, contextIds);
        }

        /// <summary>
        /// Save the specified action tracking
        /// </summary>
        /// <param name="actionTracking">The action tracking to save</param>
        /// <returns></returns>
        public ActionTrackingResult Save(ActionTracking actionTracking)
        {
            var result = new ActionTrackingResult();
            try
            {
                if (actionTracking is null)
                {
                    throw new ArgumentNullException(nameof(actionTracking));
                }

                if (actionTracking.IsNew)
                {
                    // The creation time is stamped here in UTC only for new entries; existing
                    // entries keep their stored time.
                    actionTracking.CreationTime = DateTime.UtcNow;
                    result.Result = StatisticManagmentResultEnum.AddSuccess;
                }
                else
                {
                    result.Result = StatisticManagmentResultEnum.UpdateSuccess;
                }

                _actionTrackingService.Save(actionTracking);
                result.ActionTrackingId = actionTracking.Id;
                result.ActionTracking = actionTracking;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error occurred while saving the action tracking");

                // IsNew is read again after the failure; if Save changed it before throwing, the
                // reported kind of error follows the new value.
                if (actionTracking is null)
                {
                    result.Result = StatisticManagmentResultEnum.Error;
                }
                else if (actionTracking.IsNew)
                {
                    result.Result = StatisticManagmentResultEnum.AddError;
                }
                else
                {
                    result.Result = StatisticManagmentResultEnum.UpdateError;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Result of a save action on ActionTracking
    /// </summary>
    public class ActionTrackingResult
    {
        /// <summary>
        /// The result of the Saved Action
        /// </summary>
        public StatisticManagmentResultEnum Result { get; set; }

        /// <summary>
        /// The id of the ActionTracking Saved
        /// </summary>
        public long? ActionTrackingId { get; set; }

        /// <summary>
        /// The ActionTracking Saved 
        /// </summary>
        public ActionTracking ActionTracking { get; set; }

        /// <summary>
        /// Is the Save success
        /// </summary>
        public bool IsSuccess => Result == StatisticManagmentResultEnum.AddSuccess || Result == StatisticManagmentResultEnum.UpdateSuccess;
    }
}
