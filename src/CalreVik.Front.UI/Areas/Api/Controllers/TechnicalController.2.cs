/*
 * Exposes a versioned API endpoint that clears the application cache. ClearCache first validates
 * the caller's access token through the base controller. It then checks that the token's user
 * holds, through any owned role, the application feature named Administration_Advanced, and only
 * then calls CleanupAll. A failed token check returns that check's own status and messages, a
 * missing right returns 403, and any exception is logged and returned as 500 with its message.
 * Most constructor dependencies pass straight to the base class, and five are kept in fields here.
 */
using CalreVik.Front.BLL.FileAttachment;
using Newtonsoft.Json;
namespace CalreVik.Front.UI.Areas.Api.Controllers
{
    using System;
    using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
    using CalreVik.BLL.Services.Associations.Security;
    using System.Net;
    using CalreVik.BLL.Core.Entities.Associations;
    using CalreVik.BLL.Core.Entities.Domains;
    using CalreVik.BLL.Core.Entities.Meta;
    using CalreVik.Contracts.Constants.API;
    using CalreVik.Front.BLL.Api;
    using CalreVik.Front.BLL.Api.Result;
    using Microsoft.AspNetCore.Mvc;
    using Newtonsoft.Json.Linq;
    using System.Linq;
    using CalreVik.BLL.Services.Statistic;
    using NLog;
    using CalreVik.BLL.Core.Services.Abstractions;
    using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
    using CalreVik.Framework.Cache;
    using CalreVik.BLL.Core.Factories.Meta;
    using CalreVik.BLL.Services.ValueLists.Choices;
    using CalreVik.BLL.Core.Entities.Features;
    using CalreVik.BLL.Core.Services.Abstractions.Associations;
    using CalreVik.BLL.Core.Services.Abstractions.Settings;
    using CalreVik.BLL.Core.Services.Abstractions.Statistic;
    using CalreVik.Contracts.Constants.Statistic;
    using CalreVik.Framework.Extensions;
    using CalreVik.BLL.Services.Security;
    using Microsoft.AspNetCore.Http;
    using CalreVik.BLL.Services.APITokens;
    using CalreVik.BLL.Core.Entities.Users;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Services.FieldValues;

    /// <summary>
    /// Routes resolve under api/v{version}/Technical, and this controller is declared for API
    /// version 1.0.
    /// </summary>
    [ApiVersion("1.0")]
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiController]
    public class TechnicalController : ApiControllerBase
    {
        private readonly ICacheUtils _cacheUtils;
        private readonly IUserSecurityService _userSecurityService;
        private readonly IUserService _userService;
        private readonly IUserTokenService _userTokenService;
        private readonly IApplicationFeatureService _applicationFeatureService;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public TechnicalController(
            IUserSecurityService userSecurityService,
            IUserService userService,
            IUserTokenService userTokenService,
            IApplicationFeatureService applicationFeatureService,
            ICacheUtils cacheUtils,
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
            : base(
                apiTokenManagementService,
                languageService,
                metadataTypeService,
                userSecurityService,
                userRoleService,
                sessionManagementService,
                actionTrackingManagementService,
                contextManagementService,
                metadataInstanceService,
                contextService,
                sessionService,
                userService,
                workflowEngine,
                fieldService,
                associationDefinitionService,
                domainInDomainGroupService,
                userSettingService,
                settingUsageService,
                settingDefinitionService,
                associationInstanceService,
                metadataFileAttachmentUpdateService,
                tagTransformationManager,
                fieldValueFactory,
                valueListChoicesManagementService,
                fieldValueTransformation, 
                fieldValueEvaluator,
                fieldCategoryService)
        {
            // Only these two dependencies are null-checked; the other three are stored as given.
            _userSecurityService = userSecurityService ?? throw new ArgumentNullException(nameof(userSecurityService));
            _userService = userService ?? throw new ArgumentNullException(nameof(userService));
            _userTokenService = userTokenService;
            _applicationFeatureService = applicationFeatureService;
            _cacheUtils = cacheUtils;
        }

        [HttpGet("clearCache")]
        [ProducesResponseType(200)]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(500)]
        public IActionResult ClearCache()
        {
            IActionResult response;
            try
            {
                const ApiAction action = ApiAction.read;
                const ApiContextAction contextAction = ApiContextAction.MetadataGrid;
                long? metadataTypeId = null;
                // Checks the token for a read action in the MetadataGrid context with no metadata
                // type. A non-OK code ends the request with that code and the check's messages.
                var result = CheckAccessToken(action, contextAction, metadataTypeId);
                if (result.CodeResponse != HttpStatusCode.OK)
                {
                    response = StatusCode((int)result.CodeResponse, result.Messages);
                }
                else
                {
                    // The nullable variable is reused to hold the user id from the token check,
                    // and that id is what the rights check receives.
                    metadataTypeId = result.UserId;
                    if (UserHasTechnicalRights(metadataTypeId.Value))
                    {
                        // CleanupAll runs only for callers who have the technical feature. The
                        // response is status 200 with the plain text "cache cleaned".
                        _cacheUtils.CleanupAll();
                        var metadataInstanceListGridServerViewModels = "cache cleaned";
                        response = StatusCode((int)HttpStatusCode.OK, metadataInstanceListGridServerViewModels);
                    }
                    else
                    {
                        const string message = "Access denied";
                        response = StatusCode((int)HttpStatusCode.Forbidden, message);
                    }
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged, not the stack trace, and the same text is
                // returned in the 500 body.
                var message = "Error occurred while the clear cache for api - Message : " + e.Message;
                Logger.Error(message);
                response = StatusCode((int)HttpStatusCode.InternalServerError, message);
            }

            return response;
        }

        /// <summary>
        /// Grants access by feature rather than by role name. It asks which application features
        /// the user's roles allow, removes duplicates and checks whether the
        /// Administration_Advanced feature's id is among them. For example, roles allowing features
        /// 10, 12 and 12 give the list 10, 12, so a feature id of 12 grants access. A null feature
        /// lookup or a role without an id throws here and reaches ClearCache's catch as a 500.
        /// </summary>
        private bool UserHasTechnicalRights(long userId)
        {
            Logger.Debug("Calculating role by domain rights for " + userId);
            var technicalApplicationFeature = _applicationFeatureService.GetByInternalName("Administration_Advanced");
            var user = _userService.GetById(userId, false, true);
            var rolesAndDomain = _userSecurityService.GetOwnedRoleAndDomains(user).ToList();
            // Role ids are taken from every owned role and domain pair, so a role held in any
            // single domain is enough.
            var ownedRolesUserId = rolesAndDomain.Select(r => r.RoleId!.Value).ToList();
            var authorisedFeatures = _userSecurityService
                .GetAllowedApplicationFeatures(ownedRolesUserId)
                .Select(af => af.Id.GetValueOrThrow()).Distinct().ToList();
            return authorisedFeatures.Contains(technicalApplicationFeature.Id!.Value);
        }
    }
}
