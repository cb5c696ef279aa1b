/*
 * Serves read-only HTTP endpoints over association definitions: a list of those the caller may
 * read, one definition's details, its non-internal fields, and a page of its association
 * instances. Each action first checks the access token for read rights, then the language
 * parameter, and where an id is given, access to that definition. The first failing check ends the
 * request with that check's status code and messages. The data work happens after these checks and
 * builds API models labelled in the resolved language. Any exception is logged and returned as a
 * 500 carrying the exception message.
 */
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Statistic;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Contracts.Constants.API;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.BLL.Api.Result;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.Front.UI.Areas.Api.Models.AssociationDefinition;
using CalreVik.Front.UI.Areas.Api.Models.Field;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace CalreVik.Front.UI.Areas.Api.Controllers
{
    /// <summary>
    /// The controller name fills the [controller] segment, and the version segment must match the
    /// declared API version 1.0.
    /// </summary>
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("1.0")]
    [ApiController]
    public class AssociationDefinitionsController : ApiControllerBase
    {
        #region Members

        /// <summary>
        /// Services kept for the endpoints' own queries. Several of the same instances are also
        /// handed to the base class through the constructor.
        /// </summary>
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly IAssociationLinkTypeService _associationLinkTypeService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IFieldService _fieldService;
        private readonly IFieldCategoryService _fieldCategoryService;
        private readonly IWeightService _weightService;
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        private readonly IFieldValueEvaluator _fieldValueEvaluator;
        private readonly IUserService _userService;

        /// <summary>
        /// One static logger shared by every instance of the controller, written to only from the
        /// catch blocks.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Constructor

        /// <summary>
        /// Most dependencies go straight to ApiControllerBase, from which the actions inherit the
        /// token, language and definition-access checks. The definition search, link type, weight
        /// and instance search services are kept only in this class.
        /// </summary>
        public AssociationDefinitionsController(IApiTokenManagementService apiTokenManagementService, ILanguageService languageService, IMetadataTypeService metadataTypeService, IUserSecurityService userSecurityService, IUserRoleService userRoleService, IAssociationDefinitionSearchService associationDefinitionSearchService, IFieldService fieldService
            , ISessionManagementService sessionManagementService, IContextManagementService contextManagementService, IActionTrackingManagementService actionTrackingManagementService
            , IMetadataInstanceService metadataInstanceService, IContextService contextService, ISessionService sessionService
            , IUserService userService, IWorkflowEngine workflowEngine, IAssociationLinkTypeService associationLinkTypeService, IAssociationDefinitionService associationDefinitionService, IFieldCategoryService fieldCategoryService, IWeightService weightService, IDomainInDomainGroupService domainInDomainGroupService, IUserSettingService userSettingService, ISettingUsageService settingUsageService, ISettingDefinitionService settingDefinitionService, IAssociationInstanceSearchService associationInstanceSearchService, IFieldValueEvaluator fieldValueEvaluator, IAssociationInstanceService associationInstanceService, IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService, ITagTransformationManager tagTransformationManager, FieldValueFactory fieldValueFactory, IValueListChoicesManagementService valueListChoicesManagementService, IFieldValueTransformation fieldValueTransformation)
            : base(apiTokenManagementService, languageService, metadataTypeService, userSecurityService, userRoleService, sessionManagementService, actionTrackingManagementService, contextManagementService, metadataInstanceService, contextService, sessionService, userService, workflowEngine, fieldService, associationDefinitionService, domainInDomainGroupService, userSettingService, settingUsageService, settingDefinitionService, associationInstanceService, metadataFileAttachmentUpdateService, tagTransformationManager, fieldValueFactory, valueListChoicesManagementService, fieldValueTransformation, fieldValueEvaluator, fieldCategoryService)
        {
            _associationDefinitionSearchService = associationDefinitionSearchService;
            _associationLinkTypeService = associationLinkTypeService;
            _metadataTypeService = metadataTypeService;
            _fieldService = fieldService;
            _fieldCategoryService = fieldCategoryService;
            _weightService = weightService;
            _associationInstanceSearchService = associationInstanceSearchService;
            _fieldValueEvaluator = fieldValueEvaluator;
            _userService = userService;
        }

        #endregion

        /// <summary>
        /// Returns the active association definitions whose element metadata types the user can all
        /// read, each with its link type label and element types, in SPECIFIC mode.
        /// </summary>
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
                #region Check and load the input parameters

                // Every action here asks for read rights, both as an API action and as a context
                // action.
                ApiAction apiActionReadRight = ApiAction.READ;
                ApiContextAction apiContextAction = ApiContextAction.READ;

                // Check the token validity
                long? userId = null;
                CheckTokenResult checkTokenResult = CheckAccessToken(apiActionReadRight, apiContextAction, userId);
                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);

                // Check the input parameters
                CheckLanguageResult checkLanguageResult = CheckLanguageParameter(language);
                // The language is validated only after the token, so an invalid token is reported
                // even when the language is also wrong.
                if (checkLanguageResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);

                userId = checkTokenResult.UserId;

                #endregion

                // Ids of the metadata types this user may read. The filter below checks each
                // element definition against this list.
                List<long> allMetadataTypeIdsAllowRead = GetMetadataTypeAllowReadForUser(userId.Value);

                var associationDefinitions = _associationDefinitionSearchService.GetActiveAssociationDefinition(false);
                // A definition is kept only if every element type is readable. With elements of
                // types 3 and 7 and read access to 3 only, it is dropped. A definition with no
                // elements passes, because All is true on an empty sequence. The query is deferred
                // and runs again at each enumeration below. A null MetadataTypeId makes .Value
                // throw, which ends in the 500 branch.
                var allowedAssociationDefinition = associationDefinitions.Where(ad => ad.ElementDefinitions.All(ed => allMetadataTypeIdsAllowRead.Contains(ed.MetadataTypeId.Value)));

                // Link type ids are deduplicated so each label is looked up once.
                var allLinkTypeId = allowedAssociationDefinition.Select(ad => ad.AssociationLinkTypeId).Distinct().ToList();
                // Maps link type id to its label in the requested language, limited to the types
                // the kept definitions use.
                var allLinkType = _associationLinkTypeService.GetAll().Where(lt => allLinkTypeId.Contains(lt.Id)).ToDictionary(lt => lt.Id, lt => lt.GetLabel(checkLanguageResult.Language));

                // Gathers the distinct metadata type ids across all kept definitions, so the types
                // are loaded in one call rather than once per definition.
                var metadataTypeIds = allowedAssociationDefinition.SelectMany(ad => ad.ElementDefinitions.Select(ed => ed.MetadataTypeId.Value)).Distinct().ToList();
                var allMetadataType = _metadataTypeService.GetByIds(metadataTypeIds);
                var metadataTypeListModel = allMetadataType.Select(mt => new Models.MetadataType.ApiMetadataTypeListItemModel { Id = mt.Id, Label = mt.GetLabel(checkLanguageResult.Language) }).ToList();

                var listOfAssociationDefinitions = new List<ApiAssociationDefinitionModel>();
                foreach (var associationDefinition in allowedAssociationDefinition)
                {
                    // Keeps element order and repeats a type when two elements share it. Elements
                    // whose type was not loaded are dropped instead of left as null.
                    var associationDefinitionMetadataTypes = associationDefinition.ElementDefinitions.Select(ed => metadataTypeListModel.FirstOrDefault(mt => mt.Id == ed.MetadataTypeId)).Where(x => x != null).ToList();
                    // The label stays empty when the definition's link type is absent from the
                    // loaded link types.
                    var labelLinkType = string.Empty;
                    if (allLinkType.ContainsKey(associationDefinition.AssociationLinkTypeId))
                        labelLinkType = allLinkType[associationDefinition.AssociationLinkTypeId];

                    var associationDefinitionModel = new ApiAssociationDefinitionModel
                    {
                        Id = associationDefinition.Id,
                        Label = associationDefinition.GetLabel(checkLanguageResult.Language),
                        MetadataTypes = associationDefinitionMetadataTypes,
                        SerializePropertyModeEnum = ApiSerializePropertyModeEnum.SPECIFIC,
                        LinkTypeLabel = labelLinkType
                    };

                    listOfAssociationDefinitions.Add(associationDefinitionModel);
                }

                return new JsonResult(listOfAssociationDefinitions);
            }
            catch (Exception e)
            {
                // The exception message is logged and also sent back to the caller in the 500
                // body.
                var message = $"Error occurred while listing association definitions for api - Message : {e.Message}";

                Logger.Error(message);

                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Returns one definition in COMPLETE mode, after the caller's access to it has been
        /// checked.
        /// </summary>
        [HttpGet]
        [Route("{associationDefinitionId}/details")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        [ProducesResponseType(500)]
        public ActionResult GetAssociationDefinitionDetails(long associationDefinitionId, string language)
        {
            try
            {
                #region Check and load the input parameters

                ApiAction apiActionReadRight = ApiAction.READ;
                ApiContextAction apiContextAction = ApiContextAction.READ;

                // Check the token validity
                long? userId = null;
                CheckTokenResult checkTokenResult = CheckAccessToken(apiActionReadRight, apiContextAction, userId);
                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);

                // Check the input parameters
                CheckLanguageResult checkLanguageResult = CheckLanguageParameter(language);
                if (checkLanguageResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);

                // This check also supplies the loaded definition, so the action does no second
                // lookup. It relies on UserId being set once the token check returned OK.
                CheckAssociationDefinitionResult checkAssociationDefinitionResult = CheckAssociationDefinitionAccess(associationDefinitionId, checkTokenResult.UserId.Value);
                if (checkAssociationDefinitionResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)checkAssociationDefinitionResult.CodeResponse, checkAssociationDefinitionResult.Messages);

                #endregion

                var associationDefinition = checkAssociationDefinitionResult.AssociationDefinition;

                var apiModel = new ApiAssociationDefinitionModel();
                // Load fills the model from the definition, labelled in the resolved language.
                apiModel.Load(associationDefinition, checkLanguageResult.Language, ApiSerializePropertyModeEnum.COMPLETE);

                return new JsonResult(apiModel);
            }
            catch (Exception e)
            {
                var message = $"Error occurred while getting the association definition details for api - Message : {e.Message}";

                Logger.Error(message);

                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Lists the fields of one definition, leaving out those in the category named "Internal",
        /// and wraps them with the definition id.
        /// </summary>
        [HttpGet]
        [Route("{associationDefinitionId}/fields")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        [ProducesResponseType(500)]
        public ActionResult GetAssociationDefinitionFields(long associationDefinitionId, string language)
        {
            try
            {
                #region Check and load the input parameters

                ApiAction apiActionReadRight = ApiAction.READ;
                ApiContextAction apiContextAction = ApiContextAction.READ;

                // Check the token validity
                long? userId = null;
                CheckTokenResult checkTokenResult = CheckAccessToken(apiActionReadRight, apiContextAction, userId);
                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);

                // Check the input parameters
                CheckLanguageResult checkLanguageResult = CheckLanguageParameter(language);
                if (checkLanguageResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);

                CheckAssociationDefinitionResult checkAssociationDefinitionResult = CheckAssociationDefinitionAccess(associationDefinitionId, checkTokenResult.UserId.Value);
                if (checkAssociationDefinitionResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)checkAssociationDefinitionResult.CodeResponse, checkAssociationDefinitionResult.Messages);

                #endregion

                // The internal category is looked up by its fixed name on each call. A missing
                // category or a null Id throws, which ends in the 500 branch.
                long fieldCategoryInternalId = _fieldCategoryService.GetByName("Internal").Id.Value;

                var associationDefinition = checkAssociationDefinitionResult.AssociationDefinition;

                // Fields are compared by category id, so any field in the internal category is
                // excluded from the response.
                var fields = _fieldService.GetAllForAssociationDefinition(associationDefinition).Where(f => f.FieldCategoryId != fieldCategoryInternalId).ToList();

                var listOfApiFields = new List<ApiFieldModel>();
                foreach (var field in fields)
                {
                    var apiModel = new ApiFieldModel();
                    // Each field model is loaded with the category and weight services, presumably
                    // to resolve data that the field refers to.
                    apiModel.Load(field, checkLanguageResult.Language, ApiSerializePropertyModeEnum.COMPLETE, _fieldCategoryService, _weightService);
                    listOfApiFields.Add(apiModel);
                }

                // An anonymous object keeps the requested id next to the field list in the JSON
                // output.
                return new JsonResult(new { AssociationDefinitionId = associationDefinitionId, Fields = listOfApiFields });
            }
            catch (Exception e)
            {
                var message = $"Error occurred while listing fields for association definition for api - Message : {e.Message}";

                Logger.Error(message);

                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Returns one page of the definition's association instances that the user may see. The
        /// page defaults to 1 when the query omits it.
        /// </summary>
        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        [ProducesResponseType(500)]
        [Route("{associationDefinitionId}/associations")]
        public ActionResult GetAssociationInstances(string language, long associationDefinitionId, int page = 1)
        {
            try
            {
                #region Check and load the input parameters

                ApiAction apiActionReadRight = ApiAction.READ;
                ApiContextAction apiContextAction = ApiContextAction.READ;

                // Check the token validity
                long? userId = null;
                CheckTokenResult checkTokenResult = CheckAccessToken(apiActionReadRight, apiContextAction, userId);
                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);

                // The user entity is loaded here because the filtering helper below takes the
                // user, not just the id.
                var user = _userService.GetById(checkTokenResult.UserId.Value, false, false);

                // Check the input parameters
                CheckLanguageResult checkLanguageResult = CheckLanguageParameter(language);
                if (checkLanguageResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);

                CheckAssociationDefinitionResult checkAssociationDefinitionResult = CheckAssociationDefinitionAccess(associationDefinitionId, checkTokenResult.UserId.Value);
                if (checkAssociationDefinitionResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)checkAssociationDefinitionResult.CodeResponse, checkAssociationDefinitionResult.Messages);

                #endregion

                // All instances of the definition are materialised before filtering and paging.
                var associations = _associationInstanceSearchService.GetAllForDefinition(checkAssociationDefinitionResult.AssociationDefinition, true).ToList();
                // The inherited helper filters the instances by what this user may see and applies
                // the page number, in SPECIFIC mode.
                var apiListAssociation = GetAllowedAssociationInstancesForUserFromAssociationInstances(associations, user, checkLanguageResult.Language, _fieldValueEvaluator, ApiSerializePropertyModeEnum.SPECIFIC, page);

                // Copies the helper's result into the response model that carries the page count
                // checked below.
                var filteredResult = Models.AssociationDefinition.ApiAssociationDefinitionWithAssociationListModel.CopyToApiAssociationDefinitionWithAssociationListModel(apiListAssociation);

                // The page is checked only after the filtering has run. With NumberOfPages 3, page
                // 0 or page 5 is rejected. With NumberOfPages 0, every page fails, including 1.
                if (page < 1 || page > filteredResult.NumberOfPages)
                {
                    var messageOutOfRange = $"(must be between 1 and {filteredResult.NumberOfPages})";
                    return ManageOutOfRangePage(messageOutOfRange);
                }

                // The definition id is set after the copy, so it is present in the returned JSON.
                filteredResult.AssociationDefinitionId = associationDefinitionId;

                return new JsonResult(filteredResult);
            }
            catch (Exception e)
            {
                var message = $"Error occurred while the listing of association instances from association definition for api - Message : {e.Message}";

                Logger.Error(message);

                return StatusCode(500, message);
            }
        }
    }
}
