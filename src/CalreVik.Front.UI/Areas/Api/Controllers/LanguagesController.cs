/*
 * Serves a versioned HTTP GET that returns the languages marked visible, each as an
 * ApiLanguageModel carrying its id, default flag, native name and ISO name. The access token is
 * checked first, and a failing check's status code and messages are passed back unchanged. Unlike
 * the domains endpoint, it takes no language argument and does not filter by the caller's roles,
 * so every authorised caller sees the same list. Exceptions are logged through the class logger
 * and answered with a 500 that carries the exception message.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Statistic;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using NLog;
using CalreVik.Contracts.Constants.API;
using CalreVik.Front.UI.Areas.Api.Models.Language;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.BLL.Core.Factories.Meta;

namespace CalreVik.Front.UI.Areas.Api.Controllers
{
    /// <summary>
    /// Versioned routing gives the action a path such as api/v1/Languages, where [controller] is
    /// the class name without its suffix.
    /// </summary>
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("1.0")]
    [ApiController]
    public class LanguagesController : ApiControllerBase
    {
        /// <summary>
        /// The same ILanguageService that goes to the base class, kept here so Get can read every
        /// language directly.
        /// </summary>
        private readonly ILanguageService _languageService;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The long parameter list exists to satisfy ApiControllerBase; of these, only the language
        /// service is used by this controller's own code.
        /// </summary>
        public LanguagesController(IApiTokenManagementService apiTokenManagementService, ILanguageService languageService, IUserRoleService userRoleService,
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
            _languageService = languageService;
        }
        /// <summary>
        /// Get the list of visible languages
        /// </summary>
        /// <returns>List of visible languages</returns>
        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(500)]
        public ActionResult Get()
        {
            try
            {
                // This check passes ApiContextAction.READ, where the domains endpoint passes NONE;
                // any non-OK result ends the request with that status and its messages.
                var checkToken = CheckAccessToken(ApiAction.READ, ApiContextAction.READ);
                if (checkToken.CodeResponse != System.Net.HttpStatusCode.OK)
                    return StatusCode((int)checkToken.CodeResponse, checkToken.Messages);

                // Only languages whose IsVisible equals true are kept, so hidden ones never
                // appear; ISOName is exposed under the shorter JSON name Iso.
                var languages = _languageService.GetAll()
                    .Where(l => l.IsVisible == true)
                    .Select(l => new ApiLanguageModel()
                    {
                        Id = l.Id,
                        IsDefault = l.IsDefault,
                        NativeName = l.NativeName,
                        Iso = l.ISOName
                    });

                // The Where/Select chain stays lazy and is enumerated when the JsonResult is
                // serialised.
                return new JsonResult(languages);
            }
            catch (Exception e)
            {
                // The exception text is logged and also sent back in the 500 response body.
                String msg = "Error occurred while listing languages for api - Message : " + e.Message;
                Logger.Error(msg);
                return StatusCode(500, msg);
            }
        }
    }
}
