/*
 * Serves a versioned, read-only HTTP API over metadata types: a list of the types the caller may
 * read, the details of one type, and the fields of one type without the internal ones. Every
 * action runs the same checks in order: the access token for the read-metadata-type action, then
 * the optional language, then, for routes that name a type, the caller's access to that type. The
 * first check that is not OK ends the request with its own status code and messages. Results are
 * built as API models labelled in the resolved language and returned as JSON, and any exception is
 * logged and returned as a 500 carrying its message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Statistic;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Contracts.Constants.API;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.BLL.Api.Result;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.Front.UI.Areas.Api.Models.Field;
using CalreVik.Front.UI.Areas.Api.Models.MetadataType;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Areas.Api.Controllers;

/// <summary>
/// The [controller] token resolves to MetadataTypes, and the version segment is bound through the
/// API versioning route constraint, with this controller declared for version 1.0.
/// </summary>
[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion("1.0")]
[ApiController]
public class MetadataTypesController : ApiControllerBase
{
    /// <summary>
    /// One logger shared by all instances; each action's catch block writes its error message here
    /// before returning 500.
    /// </summary>
    private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Also passed to the base constructor; kept here because the list action reads all types
    /// directly.
    /// </summary>
    private readonly IMetadataTypeService _metadataTypeService;

    /// <summary>
    /// Only this class holds this service; the details action uses it to learn whether a type has
    /// data quality association definitions.
    /// </summary>
    private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;

    private readonly IFieldService _fieldService;

    /// <summary>
    /// Used to find the category named Internal, whose fields the fields action hides, and handed
    /// to each field model when it loads.
    /// </summary>
    private readonly IFieldCategoryService _fieldCategoryService;
    /// <summary>
    /// Not given to the base class; its only use here is as an argument to the field model's Load.
    /// </summary>
    private readonly IWeightService _weightService;


    /// <summary>
    /// Most dependencies go to the base class, which provides the token, language and access checks
    /// the actions call. The base call lists them in its own order, not this parameter order, so a
    /// signature change must be mirrored there.
    /// </summary>
    public MetadataTypesController(CalreVik.BLL.Services.APITokens.IApiTokenManagementService apiTokenManagementService, ILanguageService languageService, IMetadataTypeService metadataTypeService, CalreVik.BLL.Services.Security.IUserSecurityService userSecurityService, IUserRoleService userRoleService, IAssociationDefinitionSearchService associationDefinitionSearchService, IFieldService fieldService, IFieldCategoryService fieldCategoryService, IWeightService weightService, ISessionManagementService sessionManagementService, IContextManagementService contextManagementService, IActionTrackingManagementService actionTrackingManagementService, IMetadataInstanceService metadataInstanceService, CalreVik.BLL.Core.Services.Abstractions.Statistic.IContextService contextService, CalreVik.BLL.Core.Services.Abstractions.Statistic.ISessionService sessionService, IUserService userService, IWorkflowEngine workflowEngine, IAssociationDefinitionService associationDefinitionService, IDomainInDomainGroupService domainInDomainGroupService, IUserSettingService userSettingService, ISettingUsageService settingUsageService, ISettingDefinitionService settingDefinitionService, IAssociationInstanceService associationInstanceService, IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService, ITagTransformationManager tagTransformationManager, FieldValueFactory fieldValueFactory, CalreVik.BLL.Services.ValueLists.Choices.IValueListChoicesManagementService valueListChoicesManagementService, IFieldValueTransformation fieldValueTransformation, IFieldValueEvaluator fieldValueEvaluator) : base(apiTokenManagementService, languageService, metadataTypeService, userSecurityService, userRoleService, sessionManagementService, actionTrackingManagementService, contextManagementService, metadataInstanceService, contextService, sessionService, userService, workflowEngine, fieldService, associationDefinitionService, domainInDomainGroupService, userSettingService, settingUsageService, settingDefinitionService, associationInstanceService, metadataFileAttachmentUpdateService, tagTransformationManager, fieldValueFactory, valueListChoicesManagementService, fieldValueTransformation, fieldValueEvaluator, fieldCategoryService)
    {
        _metadataTypeService = metadataTypeService;
        _associationDefinitionSearchService = associationDefinitionSearchService;
        _fieldService = fieldService;
        _fieldCategoryService = fieldCategoryService;
        _weightService = weightService;
    }



    /// <summary>
    ///     Provides list of metadata types
    /// </summary>
    /// <response code="200">Success</response>
    /// <response code="400">Bad request</response>
    /// <response code="401">Token can not be null or empty</response>
    /// <response code="404">Metadata type identifier can not be null or lower than 0</response>
    /// <response code="500">Internal error</response>
    [HttpGet]
    [ProducesResponseType(200)]
    [ProducesResponseType(400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(404)]
    [ProducesResponseType(500)]
    public ActionResult Get(string? language)
    {
        // The whole action sits in the try, so a failure in any check or service call becomes a
        // logged 500 instead of an unhandled exception.
        try
        {
            var apiAction = ApiAction.ReadMetadataType;
            var apiContextAction = ApiContextAction.Read;
            // Token validation comes first: a non-OK result is returned as is, with its status
            // code and messages, before the language or any data is touched.
            CheckTokenResult resultTokenCheck = CheckAccessToken(apiAction, apiContextAction);

            if (resultTokenCheck.CodeResponse != HttpStatusCode.OK)
                return StatusCode((int)resultTokenCheck.CodeResponse, resultTokenCheck.Messages);


            // Only an OK result lets the action go on; its Language is then used for every label
            // in the response.
            var checkLanguageResult = CheckLanguageParameter(language);

            if (checkLanguageResult.CodeResponse != HttpStatusCode.OK)
                return StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);

            // An OK token result is expected to carry the user id; if it did not, reading Value
            // would throw and the catch would answer 500.
            var userIdAuthentified = resultTokenCheck.UserId!.Value;
            List<long> allMetadataTypeIdsAllowRead = GetMetadataTypeAllowReadForUser(userIdAuthentified);

            IEnumerable<MetadataType> allVisibleMetadataTypes = _metadataTypeService.GetAll().Where(mt => mt.IsVisible);

            // A type must be both visible and readable to appear: with visible types 1, 2, 3 and
            // readable ids 2, 3, 7 the result holds 2 and 3, while 7 is dropped for not being
            // visible. A visible type with a null Id makes Value throw, ending in a 500.
            List<MetadataType> allMetadataTypesVisibleForUser = allVisibleMetadataTypes
                .Where(mt => allMetadataTypeIdsAllowRead.Contains(mt.Id!.Value)).ToList();


            // Each list item carries only the type's id and its label in the resolved language,
            // unlike the Full models the other actions return.
            IEnumerable<ApiMetadataTypeListItemModel> listMetadataTypes = allMetadataTypesVisibleForUser.Select(mt => new ApiMetadataTypeListItemModel()
            {
                Id = mt.Id,
                Label = mt.GetLabel(checkLanguageResult.Language)
            });


            return new JsonResult(listMetadataTypes);
        }
        catch (Exception exp)
        {
            // The exception message is both logged and sent back in the response body.
            var errorMessage = "Error occurred while listing metadata types for api - Message : " + exp.Message;
            Logger.Error(errorMessage);

            return StatusCode(500, errorMessage);
        }
    }


    /// <summary>
    ///     Provide a specific metadata type according to its identifier.
    /// </summary>
    /// <param name="metadataTypeId">The identifier of the metadata type.</param>
    /// <response code="200">Success</response>
    /// <response code="400">Bad request</response>
    /// <response code="401">Token can not be null or empty</response>
    /// <response code="403">A value list name is specified but you don't have the right to read it</response>
    /// <response code="404">Metadata type identifier can not be null or lower than 0</response>
    /// <response code="500">Internal error</response>
    [HttpGet]
    [Route("{metadataTypeId}/details")]
    [ProducesResponseType(200)]
    [ProducesResponseType(400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(403)]
    [ProducesResponseType(404)]
    [ProducesResponseType(500)]
    public ActionResult GetMetadataTypeDetails(long metadataTypeId, string? language)
    {
        try
        {
            var apiAction = ApiAction.ReadMetadataType;
            var apiContextAction = ApiContextAction.Read;
            CheckTokenResult resultTokenCheck = CheckAccessToken(apiAction, apiContextAction);

            if (resultTokenCheck.CodeResponse != HttpStatusCode.OK)
                return StatusCode((int)resultTokenCheck.CodeResponse, resultTokenCheck.Messages);

            var checkLanguageResult = CheckLanguageParameter(language);

            if (checkLanguageResult.CodeResponse != HttpStatusCode.OK)
                return StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);

            // Runs after the token and language checks and decides whether this user may see this
            // type; only an OK result carries the MetadataType used below.
            CheckMetadataTypeResult checkMetadataTypeResult = CheckMetadataTypeAccess(metadataTypeId, resultTokenCheck.UserId!.Value);
            
            if (checkMetadataTypeResult.CodeResponse != HttpStatusCode.OK)
                return StatusCode((int)checkMetadataTypeResult.CodeResponse, checkMetadataTypeResult.Messages);

            MetadataType metadataType = checkMetadataTypeResult.MetadataType!;
            // Only whether at least one data quality association definition exists for the type is
            // used; nothing beyond the Any() passed to Load reaches the model.
            var dataQualityAssociationDefinitions = _associationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(metadataType);
            var apiMetadataTypeModel = new ApiMetadataTypeModel();
            apiMetadataTypeModel.Load(metadataType, checkLanguageResult.Language!, ApiSerializePropertyModeEnum.Full,dataQualityAssociationDefinitions.Any());
            return new JsonResult(apiMetadataTypeModel);
        }
        catch (Exception exp)
        {
            var errorMessage = "Error occurred while getting the metadata type details for api - Message : " + exp.Message;
            Logger.Error(errorMessage);
            return StatusCode(500, errorMessage);
        }
    }


    /// <summary>
    ///     Returns the fields of a specific metadata type
    /// </summary>
    /// <param name="metadataTypeId">The identifier of the metadata type.</param>
    /// <response code="200">Success</response>
    /// <response code="400">Bad request</response>
    /// <response code="401">Token can not be null or empty</response>
    /// <response code="403">A value list name is specified but you don't have the right to read it</response>
    /// <response code="404">Metadata type identifier can not be null or lower than 0</response>
    /// <response code="500">Internal error</response>
    [HttpGet]
    [Route("{metadataTypeId}/fields")]
    [ProducesResponseType(200)]
    [ProducesResponseType(400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(403)]
    [ProducesResponseType(404)]
    [ProducesResponseType(500)]
    public ActionResult GetMetadataTypeFields(long metadataTypeId, string? language)
    {
        try
        {
            var apiAction = ApiAction.ReadMetadataType;
            var apiContextAction = ApiContextAction.Read;
            CheckTokenResult resultTokenCheck = CheckAccessToken(apiAction, apiContextAction);

            if (resultTokenCheck.CodeResponse != HttpStatusCode.OK)
                return StatusCode((int)resultTokenCheck.CodeResponse, resultTokenCheck.Messages);

            var checkLanguageResult = CheckLanguageParameter(language);

            if (checkLanguageResult.CodeResponse != HttpStatusCode.OK)
                return StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);

            CheckMetadataTypeResult checkMetadataTypeResult = CheckMetadataTypeAccess(metadataTypeId, resultTokenCheck.UserId!.Value);

            if (checkMetadataTypeResult.CodeResponse != HttpStatusCode.OK)
                return StatusCode((int)checkMetadataTypeResult.CodeResponse, checkMetadataTypeResult.Messages);

            // The Internal category is looked up by name on every call; if no such category
            // exists, the null-forgiving access throws and the request ends as a 500.
            long fieldCategoryInternalId = _fieldCategoryService.GetByName("Internal")!.Id!.Value;
            
            var metadataType = checkMetadataTypeResult.MetadataType!;
            // Fields in the Internal category are left out. For example, with Internal id 4 and
            // fields in categories 1, 4 and 9, only the fields in 1 and 9 are returned.
            var fields = _fieldService.GetAllForMetadataType(metadataType)
                .Where(f => f.FieldCategoryId != fieldCategoryInternalId)
                .ToList();
            var apiFieldModelList = new List<ApiFieldModel>();

            foreach (var field in fields)
            {
                var apiFieldModel = new ApiFieldModel();
                // Each field model receives the category and weight services along with the field,
                // so its Load can use them.
                apiFieldModel.Load(field, checkLanguageResult.Language!, ApiSerializePropertyModeEnum.Full,
                    _fieldCategoryService, _weightService);
                apiFieldModelList.Add(apiFieldModel);
            }

            // The response wraps the list with the route's metadataTypeId, so the caller sees
            // which type the fields belong to.
            return new JsonResult(new
            {
                MetadataTypeId = metadataTypeId,
                Fields = apiFieldModelList
            });
        }
        catch (Exception exp)
        {
            // Same handling as the other actions: logged, then returned as a 500 with the
            // exception text.
            var errorMessage = "Error occurred while listing fields for metadata types for api - Message : " + exp.Message;
            Logger.Error(errorMessage);
            return StatusCode(500, errorMessage);
        }

    }




}
