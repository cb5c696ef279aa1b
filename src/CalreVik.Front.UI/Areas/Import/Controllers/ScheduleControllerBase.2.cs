/*
 * Shared base for schedule controllers. It exposes three POST actions that take a list of schedule
 * ids, hand the list to the injected scheduling executor service, and turn the service's
 * per-status results into user notifications for the browser. Launch and stop pass the current
 * user id from the navigation context, while disable/enable does not. All three go through
 * BuildScheduleUserNotifications, so every subclass inherits the same actions and the same message
 * format.
 */
using Microsoft.AspNetCore.Mvc;
using CalreVik.Front.BLL.MVC.Controllers;
using NLog;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using System.Linq;
using System.Collections.Generic;
using CalreVik.BLL.Services.Scheduling.Execution.Executor;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Front.BLL.Notification;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    public abstract class ScheduleControllerBase : CalreVikControllerBase
    {
        /// <summary>
        /// Set once by the constructor, so derived controllers must pass their injected executor
        /// through base(...).
        /// </summary>
        protected readonly ISchedulingExecutorService _schedulingExecutorService;

        protected ScheduleControllerBase(ISchedulingExecutorService schedulingExecutorService)
        {
            _schedulingExecutorService = schedulingExecutorService;
        }

        /// <summary>
        /// Static, so one logger is shared by every instance and subclass; GetCurrentClassLogger
        /// names it after this declaring class.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        ///     Run scheduling list
        /// </summary>
        [HttpPost]
        public IActionResult LaunchSchedules(List<long> schedulesId)
        {
            Logger.Debug($"Launching list of scedules {string.Join(",", schedulesId.Select(n => n.ToString()).ToArray())}");
            var schedulesCollectionResult = _schedulingExecutorService.Run(schedulesId, NavigationContextManager.UserId, true, false);
            return Json(BuildScheduleUserNotifications(schedulesCollectionResult));
        }

        /// <summary>
        ///     Disable or enable schedules
        /// </summary>
        [HttpPost]
        public IActionResult DisableOrEnableSchedules(List<long> schedulesId)
        {
            var results = _schedulingExecutorService.DisableOrEnable(schedulesId, true);
            return Json(BuildScheduleUserNotifications(results));
        }

        /// <summary>
        ///     Stop schedule
        /// </summary>
        [HttpPost]
        public IActionResult StopSchedules(List<long> schedulesId)
        {
            // Unlike the launch action, this unwraps the user id before the call and returns the
            // list through Ok rather than Json.
            var results = _schedulingExecutorService.Abort(schedulesId, NavigationContextManager.UserId.GetValueOrThrow("user id not defined for stop schedule"));
            return Ok(BuildScheduleUserNotifications(results));
        }

        /// <summary>
        /// Produces at most one notification per service result, in the service's order. Results
        /// whose Schedules list is empty produce nothing, so an empty input yields an empty list.
        /// </summary>
        protected IEnumerable<UserNotification> BuildScheduleUserNotifications(IEnumerable<SchedulingExecutorServiceResult> serviceResultList)
        {
            var userNotifications = new List<UserNotification>();
            foreach (var serviceResult in serviceResultList)
            {
                if (serviceResult.Schedules.Any())
                {
                    if(serviceResult.ResultStatus == SchedulingExecutorServiceResultEnum.Error)
                    {
                        userNotifications.Add(new UserNotification
                        {
                            Type = "error",
                            Message = EnumTools.GetDescription(serviceResult.ResultStatus)
                        });
                    }
                    else
                    {
                        // The status description acts as a composite format string. With aliases A
                        // and B and a description of "Done: {0}", the message becomes "Done: A,B";
                        // a description without {0} comes back unchanged.
                        var labelFormated = EnumTools.GetDescription(serviceResult.ResultStatus);
                        var activeSchedulesNames = serviceResult.Schedules.Select(s => s.Alias);
                        var message = string.Format(labelFormated, string.Join(",", activeSchedulesNames).TrimEnd(','));
                        userNotifications.Add(new UserNotification
                        {
                            Type = "success",
                            Message = message
                        });
                    }
                }
            }
            return userNotifications;
        }
    }
}
