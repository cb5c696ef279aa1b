/*
 * Serves versioned HTTP endpoints for schedules: the status and details of a schedule's last
 * execution, a list of schedules for one schedule technology, and starting a schedule. Each action
 * follows the same path: a missing id gives 400, the API token is checked through the base class's
 * CheckAccessToken, the data is looked up, and then the caller's roles are checked per domain.
 * That check keeps only the user's role-domain pairs for the relevant domain, asks the security
 * service which application features those roles allow, and looks for the feature whose internal
 * name matches the schedule technology's internal name. Any exception inside an action is logged
 * and returned as a 500 whose body includes the exception message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using CalreVik.Contracts.Constants.API;
using NLog;
using Microsoft.Extensions.Configuration;
using System.Text.Encodings.Web;
using System.Net;
using CalreVik.Front.UI.Areas.Api.Models.Schedule;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Scheduling.Execution.Executor;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.BLL.Services.Licence;
using Enum = System.Enum;
using CalreVik.BLL.Services.Statistic;

namespace CalreVik.Front.UI.Areas.Api.Controllers
{
    /// <summary>
    /// Controller to manage the schedule interactions
    /// </summary>
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("1.0")]
    [ApiController]
#pragma warning disable CS0262 // Partial declaration cannot specify alias for the same base type
    public class SchedulesController : ApiControllerBase
#pragma warning restore CS0262 // Partial declaration cannot specify alias for the same base type
    {
        #region Fields

        /// <summary>
        /// Logger object to use inside
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #region Services

        /// <summary>
        /// The schedule execution service
        /// </summary>
        private readonly IScheduleExecutionService _scheduleExecutionService;

        /// <summary>
        /// The user security service
        /// </summary>
        private readonly IUserSecurityService _userSecurityService;

        /// <summary>
        /// The user service
        /// </summary>
        private readonly IUserService _userService;

        /// <summary>
        /// The schedule service
        /// </summary>
        private readonly IScheduleService _scheduleService;

        /// <summary>
        /// The user token service
        /// </summary>
        private readonly IUserTokenService _userTokenService;

        /// <summary>
        /// The schedule technology service
        /// </summary>
        private readonly IScheduleTechnologyService _scheduleTechnologyService;

        /// <summary>
        /// The application feature service
        /// </summary>
        private readonly IApplicationFeatureService _applicationFeatureService;

        /// <summary>
        /// The UI translation provider
        /// </summary>
        private readonly IUITranslationProvider _uiTranslationProvider;

        /// <summary>
        /// The licence management service
        /// </summary>
        private readonly ILicenceManagementService _licenceManagementService;
        /// <summary>
        /// The scheduling executor service
        /// </summary>
        private readonly ISchedulingExecutorService _schedulingExecutorService;

        #endregion Services

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="SchedulesController" /> class.
        /// </summary>
        /// <param name="scheduleExecutionService">The schedule execution service.</param>
        /// <param name="userSecurityService">The user security service.</param>
        /// <param name="userService">The user service.</param>
        /// <param name="scheduleService">The schedule service.</param>
        /// <param name="userTokenService">The user token service.</param>
        /// <param name="scheduleTechnologyService">The schedule technology service.</param>
        /// <param name="applicationFeatureService">The application feature service.</param>
        /// <param name="uiTranslationProvider">The UI translation provider.</param>
        /// <param name="licenceManagementService">The licence management service.</param>
        /// <param name="schedulingExecutorService">The scheduling executor service.</param>
        /// <exception cref="System.ArgumentNullException">
        /// scheduleExecutionService
        /// or
        /// userSecurityService
        /// or
        /// userService
        /// or
        /// scheduleService
        /// </exception>
        public SchedulesController(IScheduleExecutionService scheduleExecutionService,
                                   IUserSecurityService userSecurityService,
                                   IUserService userService,
                                   IScheduleService scheduleService,
                                   IUserTokenService userTokenService,
                                   IScheduleTechnologyService scheduleTechnologyService,
                                   IApplicationFeatureService applicationFeatureService,
                                   IUITranslationProvider uiTranslationProvider,
                                   ILicenceManagementService licenceManagementService,
                                   ISchedulingExecutorService schedulingExecutorService,
                                   IApiTokenManagementService apiTokenManagementService,
                                   ILanguageService languageService,
                                   IUserRoleService userRoleService,
                                   IMetadataTypeService metadataTypeService,
                                   ISessionManagementService sessionManagementService,
                                   IContextManagementService contextManagementService,
                                   IActionTrackingManagementService actionTrackingManagementService,
                                   IMetadataInstanceService metadataInstanceService,
                                   IContextService contextService,
                                   ISessionService sessionService,
                                   IWorkflowEngine workflowEngine,
                                   IFieldService fieldService,
                                   IAssociationDefinitionService associationDefinitionService,
                                   IDomainInDomainGroupService domainInDomainGroupService,
                                   IUserSettingService userSettingService,
                                   ISettingUsageService settingUsageService,
                                   ISettingDefinitionService settingDefinitionService,
                                   IAssociationInstanceService associationInstanceService,
                                   IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService,
                                   ITagTransformationManager tagTransformationManager,
                                   FieldValueFactory fieldValueFactory,
                                   IValueListChoicesManagementService valueListChoicesManagementService,
                                   IFieldValueTransformation fieldValueTransformation,
                                   IFieldValueEvaluator fieldValueEvaluator,
                                   IFieldCategoryService fieldCategoryService)
            : base(apiTokenManagementService, languageService, metadataTypeService, userSecurityService, userRoleService,
                   sessionManagementService, actionTrackingManagementService, contextManagementService,
                   metadataInstanceService, contextService, sessionService, userService, workflowEngine,
                   fieldService, associationDefinitionService, domainInDomainGroupService, userSettingService,
                   settingUsageService, settingDefinitionService, associationInstanceService,
                   metadataFileAttachmentUpdateService,
                   tagTransformationManager, fieldValueFactory, valueListChoicesManagementService, fieldValueTransformation,
                   fieldValueEvaluator, fieldCategoryService)
        {
            // Only the first four dependencies are null-checked here, so a null among them fails
            // at construction; the others are stored as given, and a null among them fails only
            // when an action uses it, which that action's catch turns into a 500.
            _scheduleExecutionService = scheduleExecutionService ?? throw new ArgumentNullException(nameof(scheduleExecutionService));
            _userSecurityService = userSecurityService ?? throw new ArgumentNullException(nameof(userSecurityService));
            _userService = userService ?? throw new ArgumentNullException(nameof(userService));
            _scheduleService = scheduleService ?? throw new ArgumentNullException(nameof(scheduleService));
            // No null check from here on, for example _scheduleTechnologyService used by GetList
            // and _schedulingExecutorService used by Start.
            _userTokenService = userTokenService;
            _scheduleTechnologyService = scheduleTechnologyService;
            _applicationFeatureService = applicationFeatureService;
            _uiTranslationProvider = uiTranslationProvider;
            _licenceManagementService = licenceManagementService;
            _schedulingExecutorService = schedulingExecutorService;
        }

        #region Public

        #region Get

        /// <summary>
        /// Gets schedule status.
        /// </summary>
        /// <param name="scheduleId">The schedule identifier.</param>
        /// <returns></returns>
        [Microsoft.AspNetCore.Mvc.HttpGet("{scheduleId}/status")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        [ProducesResponseType(500)]
        public IActionResult Status(long? scheduleId)
        {
            // The try covers the whole action, so failures from services, from .Value on an empty
            // nullable, or from GetValueOrThrow in UserHasScheduleRights all end in the catch
            // below rather than escaping to the framework.
            try
            {
                // A null id returns a bare 400 before any token or data work is done.
                if (scheduleId is null)
                {
                    return StatusCode(400);
                }

                #region Token Access

                // The token is checked for Read with the GetConfiguration context and no domain;
                // rights tied to a domain are checked later against the schedule's own domain.
                var permission = ApiAction.Read;
                var context = ApiContextAction.GetConfiguration;
                long? domainId = null;
                var checkToken = CheckAccessToken(permission, context, domainId);

                // Any result other than OK is passed through with the code and messages from the
                // token check.
                if (checkToken.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkToken.CodeResponse, checkToken.Messages);
                }

                #endregion Token Access

                // Whether the schedule exists is judged only by GetLastExecuting, and a null
                // result is reported as 404 with a "not found" message.
                var schedulerExecutionHistory = _scheduleExecutionService.GetLastExecuting(scheduleId.Value);

                if (schedulerExecutionHistory is null)
                {
                    var errorMessage = $"Schedule not found for id {scheduleId}";

                    return StatusCode(404, errorMessage);
                }

                // UserId is read with .Value on the assumption that a passing token check sets it;
                // if it were null, InvalidOperationException would reach the catch and give a 500.
                var userId = checkToken.UserId.Value;

                // Rights depend on the schedule's domain and technology, not on the token's
                // domain; see UserHasScheduleRights.
                if (UserHasScheduleRights(userId, scheduleId.Value))
                {
                    // The status is the internal name of the last execution's status, and the id
                    // is returned as a string.
                    return new JsonResult(new ScheduleStatusResponseModel
                    {
                        ScheduleId = scheduleId.ToString(),
                        Status = schedulerExecutionHistory.ScheduleExecutionStatus.InternalName
                    });
                }

                // Reached when the user's roles in the schedule's domain do not allow the
                // application feature of the schedule's technology.
                var messageAccessDenied = "Access denied for schedule";
                return StatusCode(403, messageAccessDenied);
            }
            catch (Exception e)
            {
                // The same text that is logged is sent back to the caller, so the exception
                // message appears in the 500 body.
                var messageError = $"Error occurred while getting schedule status for api - Message : {e.Message}";

                Logger.Error(messageError);

                return StatusCode(500, messageError);
            }
        }

        /// <summary>
        /// Give the details of the last execution of a schedule.
        /// </summary>
        /// <param name="scheduleId">The schedule identifier.</param>
        [Microsoft.AspNetCore.Mvc.HttpGet("{scheduleId}/details")]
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
                if (scheduleId is null)
                {
                    return StatusCode(400);
                }

                #region Token Access

                // Same token check as Status: Read with GetConfiguration and no domain.
                var permission = ApiAction.Read;
                var context = ApiContextAction.GetConfiguration;
                long? domainId = null;
                var checkToken = CheckAccessToken(permission, context, domainId);

                if (checkToken.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkToken.CodeResponse, checkToken.Messages);
                }

                #endregion Token Access

                // Uses the same last-execution record as Status, so both endpoints give 404 in the
                // same cases.
                var schedulerExecutionHistory = _scheduleExecutionService.GetLastExecuting(scheduleId.Value);

                if (schedulerExecutionHistory is null)
                {
                    var errorMessage = $"Schedule not found for id {scheduleId}";

                    return StatusCode(404, errorMessage);
                }

                var userId = checkToken.UserId.Value;

                if (UserHasScheduleRights(userId, scheduleId.Value))
                {
                    // ExecutionDate is the record's EndTime turned into text with its default
                    // ToString, so its format follows that type's default formatting.
                    return new JsonResult(new ScheduleExecutionResponseModel
                    {
                        ScheduleId = scheduleId.ToString(),
                        ProcessingStatus = schedulerExecutionHistory.ScheduleExecutionStatus.InternalName,
                        ExecutionDate = schedulerExecutionHistory.EndTime.ToString()
                    });
                }

                var messageAccessDenied = "Access denied for schedule";
                return StatusCode(403, messageAccessDenied);
            }
            catch (Exception e)
            {
                // Unlike Status, this message does not include the schedule id.
                var messageError = $"Error occurred while getting the schedule details for api - Message : {e.Message}";

                Logger.Error(messageError);

                return StatusCode(500, messageError);
            }
        }
        /// <summary>
        /// Schedule listing for the schedule type.
        /// </summary>
        /// <returns></returns>
        [Microsoft.AspNetCore.Mvc.HttpGet("")]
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
                // The route has no placeholder for scheduleTechnologyId, so it is bound from the
                // query string; if it is missing, the result is 400.
                if (scheduleTechnologyId is null)
                {
                    return StatusCode(400);
                }

                #region Token Access

                var permission = ApiAction.Read;
                var context = ApiContextAction.GetConfiguration;
                long? domainId = null;
                var checkToken = CheckAccessToken(permission, context, domainId);

                if (checkToken.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkToken.CodeResponse, checkToken.Messages);
                }

                #endregion Token Access
                // The technology is loaded first, so an unknown id gives 404 before any schedules
                // are read.
                var scheduleTechnology = _scheduleTechnologyService.GetById(scheduleTechnologyId.Value, true, false);
                // Caches each domain's rights result so a domain is evaluated once however many
                // schedules share it; for example, five schedules spread over two domains cause
                // two rights computations.
                var scheduleRightByDomain = new Dictionary<long, bool>();
                if (scheduleTechnology is null)
                {
                    var errorMessage = $"Schedule Technology not found for id {scheduleTechnologyId}";

                    return StatusCode(404, errorMessage);
                }
                else if (!_licenceManagementService.IsConnectivityAvailable(scheduleTechnology.InternalName))
                {
                    // A technology with no available connectivity licence is also reported as 404,
                    // not 403, and no schedules are read.
                    var errorMessage = $"Available connectivity license not found for schedule Technology Id {scheduleTechnologyId}";

                    return StatusCode(404, errorMessage);
                }

                var responseModel = new List<ScheduleByTechnologyViewModel>();
                // All schedules of the technology are read before any filtering, and ToList makes
                // sure the query runs once.
                var schedules = _scheduleService.GetAllByTechnology(scheduleTechnologyId.Value).ToList();
                // When the technology has no schedules, control skips to the end and returns 200
                // with a text message instead of a JSON array.
                if (schedules.Any())
                {
                    var userId = checkToken.UserId.Value;

                    // The user's role-domain pairs are loaded once per request and reused for each
                    // domain in the loop.
                    var userRoleAndDomains = UserRoleAndDomains(userId);

                    // Loads the technology a second time with different flags to resolve its
                    // application feature by internal name.
                    var scheduleApplicationFeature = ScheduleApplicationFeature(scheduleTechnologyId.Value);

                    foreach (var schedule in schedules)
                    {
                        // DomainId.Value throws for a schedule with no domain, which turns the
                        // whole listing into a 500.
                        if (!scheduleRightByDomain.ContainsKey(schedule.DomainId.Value)) scheduleRightByDomain.Add(schedule.DomainId.Value, UserHasScheduleTechnologyRightsByDomain(userRoleAndDomains, scheduleApplicationFeature, schedule.DomainId.Value));
                        // The filter is per domain: only schedules in domains where the user's
                        // roles allow the technology's feature are returned.
                        if (scheduleRightByDomain[schedule.DomainId.Value])
                        {
                            var viewModel = new ScheduleByTechnologyViewModel();
                            viewModel.Load(schedule);
                            responseModel.Add(viewModel);
                        }
                    }
                    // Partial visibility still gives 200. For example, with schedules in domains
                    // A, A and B and rights only in A, two items come back; 403 happens only when
                    // none are visible.
                    if (responseModel.Any())
                    {
                        return new JsonResult(responseModel);
                    }

                    var messageAccessDenied = "Access denied for schedule";
                    return StatusCode(403, messageAccessDenied);
                }
                // Reached only when GetAllByTechnology returned nothing, so it is a 200 with text
                // rather than an empty list.
                var message = $"Schedule not found for schedule technology id {scheduleTechnologyId}";
                return StatusCode(200, message);
            }
            catch (Exception e)
            {
                // The exception message is logged and returned in the 500 body, as in the other
                // actions.
                var messageError = $"Error occurred while getting the listing of schedule for schedule technology for api - Message : {e.Message}";

                Logger.Error(messageError);

                return StatusCode(500, messageError);
            }
        }

        /// <summary>
        /// Launch the schedule.
        /// </summary>
        /// <returns></returns>
        [Microsoft.AspNetCore.Mvc.HttpGet("{scheduleId}/start")]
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
                // Logged before validation, so calls with a null id are logged too.
                Logger.Debug($"Api call to start schedule with the id {scheduleId}");
                if (scheduleId is null)
                {
                    return StatusCode(400);
                }

                #region Token Access

                // Starting a schedule is checked as Read permission in the LaunchReport context.
                var permission = ApiAction.Read;
                var context = ApiContextAction.LaunchReport;
                long? domainId = null;
                var checkToken = CheckAccessToken(permission, context, domainId);

                if (checkToken.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkToken.CodeResponse, checkToken.Messages);
                }

                #endregion Token Access

                // A schedule is started only if GetLastExecuting finds a record for it; otherwise
                // the response is 404, as in Status.
                var schedulerExecutionHistory = _scheduleExecutionService.GetLastExecuting(scheduleId.Value);

                if (schedulerExecutionHistory is null)
                {
                    var errorMessage = $"Schedule not found for id {scheduleId}";

                    return StatusCode(404, errorMessage);
                }

                var userId = checkToken.UserId.Value;

                if (UserHasScheduleRights(userId, scheduleId.Value))
                {
                    #region Parameters

                    // The nullable UserId from the token check is passed on as it is.
                    var currentUserId = checkToken.UserId;
                    #endregion
                    // Run takes a list of ids, so this id is wrapped as a one-item list and only
                    // the first result is used.
                    var schedulerExecutorServiceResult = _schedulingExecutorService.Run(scheduleId.Value.SingleItemAsList(), currentUserId, true, false).FirstOrDefault();
                    // Only a result that is present and has Success status counts as launched; a
                    // null result or any other status goes to the throw below.
                    if (schedulerExecutorServiceResult is not null && schedulerExecutorServiceResult.ResultStatus == SchedulingExecutorServiceResultEnum.Success)
                    {
                        // The alias is taken with First(), so an empty Schedules list throws, and
                        // the catch reports 500 even though Run reported Success.
                        var message = "Schedule launched with success : " + schedulerExecutorServiceResult.Schedules.Select(s => s.Alias).First();
                        return StatusCode(200, message);
                    }
                    else
                    {
                        // This exception is caught a few lines below, so the caller sees it as a
                        // 500 whose message embeds this text.
                        throw new Exception($"Error occurred while running schedule with id {scheduleId}");
                    }
                }

                // Reached when the user's roles in the schedule's domain do not allow the
                // technology's feature; nothing is run.
                var messageAccessDenied = "Access denied for schedule";
                return StatusCode(403, messageAccessDenied);
            }
            catch (Exception e)
            {
                // Covers both exceptions from services and the exception thrown when Run does not
                // report Success.
                var messageError = $"Error occurred while the launching of schedule for api - Message : {e.Message}";

                Logger.Error(messageError);

                return StatusCode(500, messageError);
            }
        }

        #endregion Get
        #endregion Public

        #region Private

        #region User

        /// <summary>
        /// Users the has schedule technology rights.
        /// </summary>
        /// <param name="userRoleAndDomains">The user role and domains.</param>
        /// <param name="scheduleApplicationFeature">The schedule application feature.</param>
        /// <param name="domainId">resource domain identifier.</param>
        /// <returns>true if the user has the rights</returns>
        private bool UserHasScheduleTechnologyRightsByDomain(List<RoleAndDomain> userRoleAndDomains,
                                                             ApplicationFeature scheduleApplicationFeature,
                                                             long domainId)
        {
            // Keeps only the roles the user holds in the given domain, so roles from other domains
            // never grant rights here; a null DomainId or RoleId in any pair throws.
            var roleIds = userRoleAndDomains.Where(urd => urd.DomainId.Value == domainId).Select(r => r.RoleId.Value).ToList();
            // Collects the features allowed by all kept roles and removes duplicates; for example,
            // roles allowing {7, 9} and {9} give [7, 9].
            var allowedApplicationFeatureIds = _userSecurityService.GetAllowedApplicationFeatures(roleIds).Select(af => af.Id.GetValueOrThrow()).Distinct().ToList();
            // The user has rights when the technology's feature id is in that list; a null feature
            // here throws NullReferenceException, which the calling action reports as 500.
            return allowedApplicationFeatureIds.Contains(scheduleApplicationFeature.Id.Value);
        }

        /// <summary>
        /// User role by domain
        /// </summary>
        /// <param name="userId">user identifier</param>
        /// <returns></returns>
        private List<RoleAndDomain> UserRoleAndDomains(long userId)
        {
            // The user is loaded and its role-domain pairs are materialized once, so GetList can
            // filter the same list for each domain.
            var user = _userService.GetById(userId, false, true);
            var userRoleAndDomains = _userSecurityService.GetOwnedRoleAndDomains(user).ToList();
            return userRoleAndDomains;
        }
        /// <summary>
        /// Determines the schedule application feature from the provided schedule technology ID.
        /// </summary>
        /// <param name="scheduleTechnologyId">Schedule technology ID</param>
        /// <returns>Application feature corporate to the schedule Technology Id</returns>
        private ApplicationFeature ScheduleApplicationFeature(long scheduleTechnologyId)
        {
            // The technology's internal name is the link to its application feature; if the
            // technology is not found, .InternalName throws.
            var scheduleTechnologyInternalName = _scheduleTechnologyService.GetById(scheduleTechnologyId, false, true).InternalName;
            var scheduleApplicationFeature = _applicationFeatureService.GetByInternalName(scheduleTechnologyInternalName);
            return scheduleApplicationFeature;
        }

        /// <summary>
        /// Users the has schedule rights.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="scheduleId">The schedule identifier.</param>
        /// <returns>true if the user has the rights</returns>
        private bool UserHasScheduleRights(long userId, long scheduleId)
        {
            // Performs the same steps as UserRoleAndDomains, ScheduleApplicationFeature and
            // UserHasScheduleTechnologyRightsByDomain, but inline and for a single schedule.
            Logger.Debug("Calculating role by domain rights for " + userId);
            // The schedule is loaded again even though the calling action already checked its last
            // execution; a null result makes the next line throw.
            var schedule = _scheduleService.GetById(scheduleId, false, false);
            // A schedule without a domain throws with this message, and the calling action's catch
            // puts it in the 500 body.
            var scheduleDomainId = schedule.DomainId.GetValueOrThrow($"The domain Id for the schedule with id {scheduleId} was null");
            var scheduleTechnologyId = schedule.ScheduleTechnologyId;
            // The technology's internal name selects the application feature that the user's roles
            // must allow.
            var scheduleTechnologyInternalName = _scheduleTechnologyService.GetById(scheduleTechnologyId, false, true).InternalName;
            var scheduleApplicationFeature = _applicationFeatureService.GetByInternalName(scheduleTechnologyInternalName);


            // The user's role-domain pairs are loaded fresh on every call, because nothing is
            // cached between actions.
            var user = _userService.GetById(userId, false, true);
            var userRoleAndDomains = _userSecurityService.GetOwnedRoleAndDomains(user).ToList();
            // Only roles held in the schedule's domain are kept; holding the right role in another
            // domain does not grant access.
            var roleIds = userRoleAndDomains.Where(urd => urd.DomainId.Value == scheduleDomainId).Select(r => r.RoleId.Value).ToList();
            var allowedApplicationFeatureIds = _userSecurityService.GetAllowedApplicationFeatures(roleIds).Select(af => af.Id.GetValueOrThrow()).Distinct().ToList();
            // The user has access when the distinct set of features allowed by those roles
            // contains the technology's feature id.
            return allowedApplicationFeatureIds.Contains(scheduleApplicationFeature.Id.Value);
        }

        #endregion User

        #endregion Private
    }
}
