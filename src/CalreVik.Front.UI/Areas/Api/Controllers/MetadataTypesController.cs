/*
 * Serves a read-only, versioned JSON API over metadata types: a list of the visible types the
 * caller may read, one type's details, and one type's fields. Every action runs the same chain of
 * checks: first the access token, then the language parameter, and for the per-type actions the
 * caller's access to that type. The first result whose CodeResponse is not OK ends the request
 * with that status code and its messages. Lookups then go through services inherited from
 * ApiControllerBase, and the output is projected into API models using the validated language. Any
 * exception is logged and returned as a 500 with its message.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Contracts.Constants.API;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.UI.Areas.Api.Models.Field;
using CalreVik.Front.UI.Areas.Api.Models.MetadataType;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Api.Controllers
{
    /// <summary>
    /// The route carries the API version segment, for example api/v1.0/MetadataTypes.
    /// AllowAnonymous switches off framework authorization, so each action enforces access itself
    /// through CheckAccessToken.
    /// </summary>
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("1.0")]
    [ApiController]
    [AllowAnonymous]
    public class MetadataTypesController : ApiControllerBase
    {
        /// <summary>
        /// A single static logger is shared by all instances of the controller. Each catch block
        /// writes to it.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Only GetMetadataTypeFields uses this, where it is handed to ApiFieldModel.Load.
        /// </summary>
        private readonly IWeightService _weightService;

        /// <summary>
        /// Every dependency except the weight service goes to the base class, which provides the
        /// check helpers and the services used below.
        /// </summary>
        public MetadataTypesController(IApiTokenManagementService apiTokenManagementService, IUserRoleService userRoleService, IWeightService weightService, IUserSettingService userSettingService, FieldValueFactory fieldValueFactory, IFieldValueEvaluator fieldValueEvaluator) : base(apiTokenManagementService, userRoleService, userSettingService, fieldValueFactory, fieldValueEvaluator)
        {
            _weightService = weightService;
        }

        [HttpGet]
        [ProducesResponseType(statusCode: StatusCodes.Status200OK)]
        [ProducesResponseType(statusCode: StatusCodes.Status400BadRequest)]
        [ProducesResponseType(statusCode: StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(statusCode: StatusCodes.Status404NotFound)]
        [ProducesResponseType(statusCode: StatusCodes.Status500InternalServerError)]
        public ActionResult Get(string language)
        {
            try
            {
                var action = ApiAction.READ;
                var apiContextAction = ApiContextAction.READ;

                // The token check must come first, because the later steps read UserId from its
                // result. UserId.Value is read only after the result is OK.
                var checkAccessTokenResult = CheckAccessToken(action, apiContextAction);
                if (checkAccessTokenResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return StatusCode((int)checkAccessTokenResult.CodeResponse, checkAccessTokenResult.Messages);
                }

                // The validated Language from this result is the one used for every label. The raw
                // parameter is never used after this point.
                var checkLanguageResult = CheckLanguageParameter(language);
                if (checkLanguageResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);
                }

                var userId = checkAccessTokenResult.UserId.Value;
                // This collects the ids of the types this user may read. It is matched against
                // mt.Id.Value below, so a type with a null Id would throw and end in the 500
                // branch.
                var allMetadataTypeIdsAllowRead = GetMetadataTypeAllowReadForUser(userId);

                // Two filters apply. Hidden types are dropped even when the user has read access,
                // and visible types the user cannot read are dropped as well. If the user can read
                // none of them, the response is an empty JSON array, not a 404.
                var metadataTypes = MetadataTypeService.GetAll().Where(mt => mt.IsVisible);
                var metadataTypesList = metadataTypes.Where(mt => allMetadataTypeIdsAllowRead.Contains(mt.Id.Value)).ToList();

                // Only the id and a label in the requested language are exposed. This projection
                // is deferred, so it runs when the JsonResult is written.
                var dataItems = metadataTypesList.Select(mt => new ApiMetadataTypeListItemModel() { 
                    Id = mt.Id,
                    Label = mt.GetLabel(checkLanguageResult.Language)
                });

                return new JsonResult(dataItems);
            }
            catch (Exception ex)
            {
                // The same text, including the exception message, is logged and sent as the
                // response body.
                var message = "Error occurred while listing metadata types for api - Message : " + ex.Message;

                Logger.Error(message);

                return StatusCode(500, message);
            }
        }

        [HttpGet]
        [Route("{metadataTypeId}/details")]
        [ProducesResponseType(statusCode: StatusCodes.Status200OK)]
        [ProducesResponseType(statusCode: StatusCodes.Status400BadRequest)]
        [ProducesResponseType(statusCode: StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(statusCode: StatusCodes.Status403Forbidden)]
        [ProducesResponseType(statusCode: StatusCodes.Status404NotFound)]
        [ProducesResponseType(statusCode: StatusCodes.Status500InternalServerError)]
        public ActionResult GetMetadataTypeDetails(long metadataTypeId, string language)
        {
            try
            {
                var action = ApiAction.READ;
                var apiContextAction = ApiContextAction.READ;

                var checkAccessTokenResult = CheckAccessToken(action, apiContextAction);
                if (checkAccessTokenResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return StatusCode((int)checkAccessTokenResult.CodeResponse, checkAccessTokenResult.Messages);
                }

                var checkLanguageResult = CheckLanguageParameter(language);
                if (checkLanguageResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);
                }

                // This third check applies to a single type. Its result carries the loaded
                // MetadataType, so no separate lookup is needed afterwards.
                var checkMetaDataTypeAccessResult = CheckMetadataTypeAccess(metadataTypeId, checkAccessTokenResult.UserId.Value);

                if (checkMetaDataTypeAccessResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return StatusCode((int)checkMetaDataTypeAccessResult.CodeResponse, checkMetaDataTypeAccessResult.Messages);
                }

                var metadataType = checkMetaDataTypeAccessResult.MetadataType;

                // Only the presence of such association definitions matters. The model receives
                // associationDefinitions.Any() as a flag, not the definitions themselves.
                var associationDefinitions = AssociationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(metadataType);

                var result = new ApiMetadataTypeModel();
                // SIMPLE mode is passed here and in the fields endpoint. The model does all of the
                // mapping from the entity.
                result.Load(metadataType, checkLanguageResult.Language, ApiSerializePropertyModeEnum.SIMPLE, associationDefinitions.Any());

                return new JsonResult(result);
            }
            catch (Exception ex)
            {
                var message = "Error occurred while getting the metadata type details for api - Message : " + ex.Message;

                Logger.Error(message);

                return StatusCode(500, message);
            }
        }

        [HttpGet]
        [Route("{metadataTypeId}/fields")]
        [ProducesResponseType(statusCode: StatusCodes.Status200OK)]
        [ProducesResponseType(statusCode: StatusCodes.Status400BadRequest)]
        [ProducesResponseType(statusCode: StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(statusCode: StatusCodes.Status403Forbidden)]
        [ProducesResponseType(statusCode: StatusCodes.Status404NotFound)]
        [ProducesResponseType(statusCode: StatusCodes.Status500InternalServerError)]
        public ActionResult GetMetadataTypeFields(long metadataTypeId, string language)
        {
            try
            {
                var action = ApiAction.READ;
                var apiContextAction = ApiContextAction.READ;

                var checkAccessTokenResult = CheckAccessToken(action, apiContextAction);
                if (checkAccessTokenResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return StatusCode((int)checkAccessTokenResult.CodeResponse, checkAccessTokenResult.Messages);
                }

                var checkLanguageResult = CheckLanguageParameter(language);
                if (checkLanguageResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);
                }

                var checkMetaDataTypeAccessResult = CheckMetadataTypeAccess(metadataTypeId, checkAccessTokenResult.UserId.Value);

                if (checkMetaDataTypeAccessResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return StatusCode((int)checkMetaDataTypeAccessResult.CodeResponse, checkMetaDataTypeAccessResult.Messages);
                }

                // Fields whose category is the one named "Internal" are kept out of the API
                // output. This lookup has no guard, so if it yields nothing, the dereference
                // throws and the catch answers 500.
                var fieldCategoryInternalId = FieldCategoryService.GetByName("Internal").Id.Value;

                var metadataType = checkMetaDataTypeAccessResult.MetadataType;
                // The list is materialized once before the loop, so the field service is queried a
                // single time per request.
                var fields = FieldService.GetAllForMetadataType(metadataType).Where(f => f.FieldCategoryId != fieldCategoryInternalId).ToList();

                var result = new List<ApiFieldModel>();
                foreach (var field in fields) { 
                    var item = new ApiFieldModel();
                    // Each field model gets the category and weight services, so it can resolve
                    // related data while it loads.
                    item.Load(field, checkLanguageResult.Language, ApiSerializePropertyModeEnum.SIMPLE, FieldCategoryService, _weightService);

                    result.Add(item);
                }

                // The requested id is echoed back next to the field list. A type with no
                // non-internal fields gives an empty Fields list.
                return new JsonResult(new { 
                    MetadataTypeId = metadataTypeId,
                    Fields = result
                });
            }
            catch (Exception ex)
            {
                // Same pattern as the other actions: log the message, then return it with status
                // 500.
                var message = "Error occurred while listing fields for metadata types for api - Message : " + ex.Message;

                Logger.Error(message);

                return StatusCode(500, message);
            }
        }
    }
}
