/*
 * Exposes a versioned API over schedules that reports the latest execution's status and details,
 * lists schedules for a technology, and starts a schedule. Callers are authenticated by access
 * token inside each action, not by framework authorization. Each action first rejects a missing id
 * with 400 and then checks the token through the base class. Next it looks up the target and
 * answers 404 when it is absent. It then checks rights, which come from the roles the user owns in
 * a schedule's domain and whether those roles allow the application feature whose internal name
 * equals the schedule technology's. Any exception is logged and answered as 500 with its message
 * in the body.
 */
using CalreVik.Front.BLL.Api.Result;
using CalreVik.Front.UI.Areas.Api.Models.Schedule;
using CalreVik.BLL.Core.Entities.Features;
using Microsoft.AspNetCore.Authorization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.API;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.FieldValues;

namespace CalreVik.Front.UI.Areas.Api.Controllers
{
    /// <summary>
    /// AllowAnonymous lets every request reach the action, so each action must call
    /// CheckAccessToken itself before touching data; a new action that skips it would be open.
    /// </summary>
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("1.0")]
    [ApiController]
    [AllowAnonymous]
    public class SchedulesController : ApiControllerBase
    {
        /// <summary>
        /// Used only to fetch a schedule's latest execution; a null result from it is what the
        /// actions treat as "schedule not found".
        /// </summary>
        private readonly IScheduleExecutionService _scheduleExecutionService;
        private readonly IScheduleService _scheduleService;
        private readonly IUserTokenService _userTokenService;
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Resolves technologies by id, both for GetList's existence check and for the internal
        /// name that links a technology to its application feature.
        /// </summary>
        private readonly IScheduleTechnologyService _scheduleTechnologyService;

        public SchedulesController(IScheduleExecutionService scheduleExecutionService,
            IScheduleService scheduleService,
            IScheduleTechnologyService scheduleTechnologyService,
            IUserTokenService userTokenService,
            IApiTokenManagementService apiTokenManagementService,
            IUserRoleService userRoleService,
            IUserSettingService userSettingService,
            FieldValueFactory fieldValueFactory,
            IFieldValueEvaluator fieldValueEvaluator
        )
            : base(
                  apiTokenManagementService,
                  userRoleService,
                  userSettingService,
                  fieldValueFactory,
                  fieldValueEvaluator
            )
        {
            // Only these two dependencies are null-checked; the token and technology services are
            // stored exactly as passed.
            _scheduleExecutionService = scheduleExecutionService ?? throw new System.ArgumentNullException(nameof(scheduleExecutionService));
            _scheduleService = scheduleService ?? throw new System.ArgumentNullException(nameof(scheduleService));
            _userTokenService = userTokenService;
            _scheduleTechnologyService = scheduleTechnologyService;
        }

        [HttpGet("{scheduleId}/status")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        [ProducesResponseType(500)]
        public IActionResult Status(long? scheduleId)
        {
            try
            {
                // This 400 is returned before the token is checked, so a request without an id
                // gets 400 even with a missing or invalid token.
                if (!scheduleId.HasValue)
                {
                    return StatusCode(400);
                }
                // Token verification
                var checkTokenResult = CheckAccessToken(ApiAction.READ, CalreVik.Front.BLL.Api.ApiContextAction.READ);
               
                // Any non-OK code from the token check is passed straight through, with the
                // check's messages as the response body.
                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);
                }

                // Only the most recent execution is read, and its absence yields 404 before the
                // rights check runs.
                var executionState= _scheduleExecutionService.GetLastExecuting(scheduleId.Value);

                if (executionState == null)
                {
                    string message = $"Schedule not found for id {scheduleId}";
                    return StatusCode(404, message);
                }

                // UserId is read with .Value, so an OK token result must carry a user id.
                if (UserHasScheduleRights(checkTokenResult.UserId.Value, scheduleId.Value))
                {
                    // Status is the internal name of the execution status, not a display label,
                    // and the id is echoed back as text.
                    var scheduleExecutingStateViewModel = new ScheduleStatusResponseModel()
                    {
                        ScheduleId = scheduleId.ToString(),
                        Status = executionState.ScheduleExecutionStatus.InternalName
                    };
                    return new JsonResult(scheduleExecutingStateViewModel);
                }
                else
                {
                    string message = "Access denied for schedule";
                    return StatusCode(403, message);
                }

               
            }
            catch (System.Exception ex)
            {
                // Exceptions from UserHasScheduleRights, such as a schedule with a null domain id,
                // also end here, so they surface as 500 carrying the message given to
                // GetValueOrThrow.
                string error = $"Error occurred while getting schedule status for api - Message : {ex.Message}"; 
                Logger.Error(error);
                return StatusCode(500, error);
            }
         }

        [HttpGet("{scheduleId}/details")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        [ProducesResponseType(500)]
        public ActionResult LastExecutionDetails(long? scheduleId)
        {
            try
            {
                if (!scheduleId.HasValue)
                {
                    return StatusCode(400);
                }
                // Token verification
                var checkTokenResult = CheckAccessToken(ApiAction.READ, CalreVik.Front.BLL.Api.ApiContextAction.READ);

                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);
                }

                // The same latest-execution lookup as Status; both ProcessingStatus and
                // ExecutionDate below come from this one execution.
                var lastExecutePlanned = _scheduleExecutionService.GetLastExecuting(scheduleId.Value);
               
                if (lastExecutePlanned==null)
                {
                    string message = $"Schedule not found for id {scheduleId}";
                    return StatusCode(404, message);
                }

                if (UserHasScheduleRights(checkTokenResult.UserId.Value, scheduleId.Value))
                {
                    // ExecutionDate is the execution's EndTime turned into text with ToString, so
                    // its format is that type's default string form.
                    var scheduleExecutionHistoryViewModel = new ScheduleExecutionResponseModel()
                    {

                        ScheduleId = scheduleId.ToString(),
                        ProcessingStatus = lastExecutePlanned.ScheduleExecutionStatus.InternalName,
                        ExecutionDate = lastExecutePlanned.EndTime.ToString()
                    };
                    return new JsonResult(scheduleExecutionHistoryViewModel);
                }
                else
                {
                    string message = "Access denied for schedule";
                    return StatusCode(403, message);
                }
            }
            catch (System.Exception ex)
            {
                string error = $"Error occurred while getting the schedule details for api - Message : {ex.Message}";
                Logger.Error(error);
                return StatusCode(500, error);
            }
        }

        [HttpGet("")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        [ProducesResponseType(500)]
        public ActionResult GetList(long? scheduleTechnologyId)
        {
            try
            {
                // The route template is empty, so this id is not part of the path and is bound
                // from the query string, as in ?scheduleTechnologyId=3.
                if (!scheduleTechnologyId.HasValue)
                {
                    return StatusCode(400);
                }
                // Token verification
                var checkTokenResult = CheckAccessToken(ApiAction.READ, CalreVik.Front.BLL.Api.ApiContextAction.READ);
               
                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);
                }

                // allowNonExisting: true lets an unknown id come back as null, which the next
                // check turns into 404 instead of an exception.
                var scheduleTechnology = _scheduleTechnologyService.GetById(scheduleTechnologyId.Value, allowNonExisting: true);
                // Caches the rights answer per domain id so each domain is evaluated once: ten
                // schedules spread over two domains cost two rights computations instead of ten.
                var userHasGuids = new Dictionary<long, bool>();
                if (scheduleTechnology == null)
                {
                    string message = $"Schedule Technology not found for id {scheduleTechnologyId}";
                    return StatusCode(404, message);
                }
                // The licence is looked up by the technology's internal name; without one the call
                // ends with 404 even though the technology exists.
                if (!LicenceManagementService.IsConnectivityAvailable(scheduleTechnology.InternalName))
                {
                    string message = $"Available connectivity license not found for schedule Technology Id {scheduleTechnologyId}";
                    return StatusCode(404, message);
                }
                var scheduleByTechnologyViewModel = new List<ScheduleByTechnologyViewModel>();

                // ToList materialises the schedules once, so Any and the loop below work on the
                // same list.
                var schedules = _scheduleService.GetAllByTechnology(scheduleTechnologyId.Value).ToList();
                if (schedules.Any())
                {
                    // The user's roles and the technology's application feature are loaded once,
                    // outside the loop, and only when there is at least one schedule to filter.
                    var userRoleAndDomains = UserRoleAndDomains(checkTokenResult.UserId.Value);
                    var scheduleApplicationFeature = ScheduleApplicationFeature(scheduleTechnologyId.Value);

                    foreach (var item in schedules)
                    {
                        // DomainId.Value throws for a schedule without a domain, which ends the
                        // whole listing as a 500.
                        if(!userHasGuids.ContainsKey(item.DomainId.Value))
                        {
                            userHasGuids.Add(item.DomainId.Value, UserHasScheduleTechnologyRightsByDomain(userRoleAndDomains, scheduleApplicationFeature, item.DomainId.Value));
                        }                    

                        if (userHasGuids[item.DomainId.Value])
                        {
                            var schedulByTechnologyTemp = new ScheduleByTechnologyViewModel();
                            schedulByTechnologyTemp.Load(item);
                            scheduleByTechnologyViewModel.Add(schedulByTechnologyTemp);
                        }
                    }
                    // If schedules exist but none lies in a domain the user may use, the call
                    // answers 403 rather than an empty list.
                    if (scheduleByTechnologyViewModel.Any())
                    {
                        return new JsonResult(scheduleByTechnologyViewModel);
                    }
                    else
                    {
                         string message = "Access denied for schedule";
                         return StatusCode(403, message);
                    }
                }
                else
                {
                    // A technology with no schedules at all is answered as 200 with a plain-text
                    // message, not an empty JSON array.
                    string message = $"Schedule not found for schedule technology id {scheduleTechnologyId}";
                    return StatusCode(200, message);
                }
            }
            catch (System.Exception ex)
            {
                string error = $"Error occurred while getting the listing of schedule for schedule technology for api - Message : {ex.Message}";
                Logger.Error(error);
                return StatusCode(500, error);
            }
        }

        /// <summary>
        /// Same domain-scoped rule as UserHasScheduleRights, but it takes preloaded roles and
        /// feature so GetList can run it per domain. Example: roles R1 in domain 5 and R2 in domain
        /// 7 with domainId 5 means only the features allowed by R1 are checked against the feature
        /// id.
        /// </summary>
        private bool UserHasScheduleTechnologyRightsByDomain(List<RoleAndDomain> userRoleAndDomains, ApplicationFeature scheduleApplicationFeature, long domainId)
        {
            var userRoleIds = userRoleAndDomains.Where(urd => urd.DomainId.Value == domainId).Select(r => r.RoleId.Value).ToList();
            var allowedApplicationFeatureIds = UserSecurityService.GetAllowedApplicationFeatures(userRoleIds).Select(af => af.Id.GetValueOrThrow(null)).Distinct().ToList();

            return allowedApplicationFeatureIds.Contains(scheduleApplicationFeature.Id.Value);
        }

        private List<RoleAndDomain> UserRoleAndDomains(long userId)
        {
            var user = UserService.GetById(userId, allowNonExisting: false);
            var userRoleAndDomains = UserSecurityService.GetOwnedRoleAndDomains(user).ToList();
            return userRoleAndDomains;
        }

        /// <summary>
        /// Maps a technology to the application feature with the same internal name;
        /// allowNonExisting is false because GetList has already confirmed the technology exists.
        /// </summary>
        private ApplicationFeature ScheduleApplicationFeature(long scheduleTechnologyId)
        {
            var scheduleTechnologyInternalName = _scheduleTechnologyService.GetById(scheduleTechnologyId, allowNonExisting: false).InternalName;
            var scheduleApplicationFeature = ApplicationFeatureService.GetByInternalName(scheduleTechnologyInternalName);
            return scheduleApplicationFeature;
        }

        [HttpGet("{scheduleId}/start")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        [ProducesResponseType(500)]
        public ActionResult Start(long? scheduleId)
        {
            try
            {
                // Logged before validation, so even calls that end in 400 or 401 leave a debug
                // trace with the requested id.
                Logger.Debug($"Api call to start schedule with the id {scheduleId}");

                if (!scheduleId.HasValue)
                {
                    return StatusCode(400);
                }

                // Token verification
                var checkTokenResult = CheckAccessToken(ApiAction.READ, CalreVik.Front.BLL.Api.ApiContextAction.ADMIN_WRITE);
              
                // Unlike the read actions, the token was checked with the ADMIN_WRITE context,
                // while the API action passed is still READ.
                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);
                }

                // The latest execution only serves as an existence check here; its content is not
                // used.
                var schedule = _scheduleExecutionService.GetLastExecuting(scheduleId.Value);
                
                if (schedule == null)
                {
                    string message = $"Schedule not found for id {scheduleId}";
                    return StatusCode(404, message);
                }

                if (UserHasScheduleRights(checkTokenResult.UserId.Value, scheduleId.Value))
                {
                    // Run gets a one-element id list and the caller's user id; only the first
                    // result it returns is inspected.
                    var scheduleResult = SchedulingExecutorService.Run(new List<long>() { scheduleId.Value }, checkTokenResult.UserId, true, false).FirstOrDefault();

                    // Success means RunSuccess exactly. A missing result or any other status
                    // throws, and the catch below turns that into a 500 whose text wraps the
                    // "Error occurred while running schedule" message.
                    if (scheduleResult != null && scheduleResult.ResultStatus == CalreVik.BLL.Services.Scheduling.Execution.Executor.SchedulingExecutorServiceResultEnum.RunSuccess)
                    {
                        // The success text names the alias of the first schedule carried by the
                        // run result.
                        string returnMessage = $"Schedule launched with success : {scheduleResult.Schedules.Select(s => s.Alias).First()}";
                        return StatusCode(200, returnMessage);
                    }
                    else
                    {
                        throw new System.Exception($"Error occurred while running schedule with id {scheduleId}");
                    }
                }
                else
                {
                    string message = "Access denied for schedule";
                    return StatusCode(403, message);
                }
            }
            catch (System.Exception ex)
            {
                string error = $"Error occurred while the launching of schedule for api - Message : {ex.Message}";
                Logger.Error(error);
                return StatusCode(500, error);
            }
        }

        /// <summary>
        /// Loads the schedule, takes its domain and technology ids, and finds the application
        /// feature named after the technology. It returns whether any role the user owns in that
        /// domain allows that feature. A null domain or technology id throws with a message naming
        /// the schedule.
        /// </summary>
        private bool UserHasScheduleRights(long userId, long scheduleId)
        {
            Logger.Debug("Calculating role by domain rights for " + userId);

            var schedule = _scheduleService.GetById(scheduleId, allowNonExisting: true);
            long scheduleDomainId = schedule.DomainId.GetValueOrThrow($"The domain Id for the schedule with id {scheduleId} was null");
            long scheduleTechnologyId = schedule.GetScheduleTechnologyId().GetValueOrThrow($"The schedule technology Id for the schedule with id {scheduleId} was null");

            var scheduleTechnologyInternalName = _scheduleTechnologyService.GetById(scheduleTechnologyId, allowNonExisting: false).InternalName;
            var scheduleApplicationFeature = ApplicationFeatureService.GetByInternalName(scheduleTechnologyInternalName);

            var user = UserService.GetById(userId, allowNonExisting: false);
            var userRoleAndDomains = UserSecurityService.GetOwnedRoleAndDomains(user).ToList();
            // Only roles owned in the schedule's domain count; a role that allows the feature in
            // another domain grants nothing here.
            var userRoleIds = userRoleAndDomains.Where(urd => urd.DomainId.Value == scheduleDomainId).Select(r => r.RoleId.Value).ToList();
            // Distinct removes a feature id repeated because several roles allow it; Contains then
            // only needs one match.
            var allowedApplicationFeatureIds = UserSecurityService.GetAllowedApplicationFeatures(userRoleIds).Select(af => af.Id.GetValueOrThrow(null)).Distinct().ToList();
            return allowedApplicationFeatureIds.Contains(scheduleApplicationFeature.Id.Value);
        }
    }
}
