/*
 * Serves a versioned HTTP GET that lists the domains the calling API user may work in. The action
 * checks the access token first and then the language parameter, and returns the status code and
 * messages of whichever check fails. Only after both pass does it gather the domain ids from the
 * caller's roles and keep the non-deleted domains among them, each mapped to an ApiDomainModel
 * labelled in the requested language. Any exception is logged and answered with a 500 that carries
 * its message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using NLog;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Statistic;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Contracts.Constants.API;
using CalreVik.Front.UI.Areas.Api.Models.Domain;
using CalreVik.Contracts.Constants;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.Front.BLL;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.BLL.Api.Result;
using CalreVik.BLL.Core.Factories.Meta;

namespace CalreVik.Front.UI.Areas.Api.Controllers
{
    /// <summary>
    /// The route template with ApiVersion("1.0") exposes the action under a versioned path such as
    /// api/v1/Domains, where [controller] is the class name without its Controller suffix.
    /// </summary>
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("1.0")]
    [ApiController]
    public class DomainsController : ApiControllerBase
    {
        private readonly IDomainService _domainService;
        /// <summary>
        /// Passed to the base constructor and also kept here, because Get reads the caller's roles
        /// directly to decide which domains are visible.
        /// </summary>
        private readonly IUserRoleService _userRoleService;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Nearly every dependency is forwarded to ApiControllerBase unchanged; only the domain and
        /// user-role services are stored for this controller's own query.
        /// </summary>
        public DomainsController(IApiTokenManagementService apiTokenManagementService, ILanguageService languageService, IDomainService domainService, IUserRoleService userRoleService,
            IMetadataTypeService metadataTypeService, IUserSecurityService userSecurityService, ISessionManagementService sessionManagementService, IContextManagementService contextManagementService,
            IActionTrackingManagementService actionTrackingManagementService, IMetadataInstanceService metadataInstanceService, IContextService contextService, ISessionService sessionService, 
            IUserService userService, IWorkflowEngine workflowEngine, IFieldService fieldService, IAssociationDefinitionService associationDefinitionService, 
            IDomainInDomainGroupService domainInDomainGroupService, IUserSettingService userSettingService, ISettingUsageService settingUsageService, 
            ISettingDefinitionService settingDefinitionService, IAssociationInstanceService associationInstanceService, IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService,
            ITagTransformationManager tagTransformationManager, FieldValueFactory fieldValueFactory, IValueListChoicesManagementService valueListChoicesManagementService, IFieldValueTransformation fieldValueTransformation,
            IFieldValueEvaluator fieldValueEvaluator, IFieldCategoryService fieldCategoryService) : base(apiTokenManagementService, languageService,
            metadataTypeService, userSecurityService, userRoleService, sessionManagementService, actionTrackingManagementService, contextManagementService, metadataInstanceService, contextService, sessionService, userService, 
            workflowEngine, fieldService, associationDefinitionService, domainInDomainGroupService, userSettingService, settingUsageService, settingDefinitionService, associationInstanceService, 
            metadataFileAttachmentUpdateService, tagTransformationManager, fieldValueFactory, valueListChoicesManagementService, fieldValueTransformation, fieldValueEvaluator, 
            fieldCategoryService)
        {
            _domainService = domainService;
            _userRoleService = userRoleService;
        }
        /// <summary>
        /// Get the list of authorized domains for the user
        /// </summary>
        /// <returns>List of authorized domains</returns>
        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(404)]
        [ProducesResponseType(500)]
        public ActionResult Get(string language)
        {
            try
            {
                // The token is validated before the language, so a request with both a bad token
                // and a bad language gets the token error; UserId from this result is used below.
                var checkToken = CheckAccessToken(ApiAction.READ, ApiContextAction.NONE);
                if (checkToken.CodeResponse != System.Net.HttpStatusCode.OK)
                    return StatusCode((int)checkToken.CodeResponse, checkToken.Messages);

                // Besides the status, this result supplies the Language used for the labels
                // further down.
                var checkLanguage = CheckLanguageParameter(language);
                if (checkLanguage.CodeResponse != System.Net.HttpStatusCode.OK)
                    return StatusCode((int)checkLanguage.CodeResponse, checkLanguage.Messages);

                // Collapses roles to distinct domain ids, e.g. two roles in domain 5 and one in
                // domain 7 give [5, 7]; a role whose DomainId is null makes .Value throw, which
                // the catch turns into a 500.
                List<long> userDomainRoleIdList = _userRoleService.GetForUser(checkToken.UserId).Select(ur => ur.DomainId.Value).Distinct().ToList();

                // A domain is returned only if it is not deleted and its id is among the caller's
                // role domains, so a user with no roles gets an empty JSON array rather than an
                // error.
                IEnumerable<ApiDomainModel> domains = _domainService.GetAll()
                    .Where(d => d.IsDeleted == false && userDomainRoleIdList.Contains(d.Id.Value))
                    .Select(d => new ApiDomainModel()
                    {
                        Id = d.Id,
                        InternalName = d.InternalName,
                        Label = d.GetLabel(checkLanguage.Language),
                        IsCommon = d.IsCommon
                    });

                // The query is deferred, so it is enumerated when the JsonResult is written, not
                // at this line.
                return new JsonResult(domains);
            }
            catch (Exception e)
            {
                // The exception message is both logged and sent back in the 500 response body.
                String msg = "Error occurred while listing domains for api - Message : " + e.Message;
                Logger.Error(msg);
                return StatusCode(500, msg);
            }
        }
    }
}
