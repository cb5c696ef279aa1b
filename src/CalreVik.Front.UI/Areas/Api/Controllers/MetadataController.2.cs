/*
 * Serves a versioned REST API over metadata instances: paged listing by metadata type, details
 * with parent instances, association listing, creation, update, and upload and download of file
 * attachments. Each action runs the same guard chain in order: it checks the API token for an
 * action and context pair, then the language parameter, then access to the metadata type or
 * instance. The first failing check ends the request with that check's status code and messages.
 * Writes go through CheckMetadataEdition, which checks the domain and per-field rights, and then
 * SaveMetadataWithFieldValues, which builds field values, rejects composite-key duplicates unless
 * forced, persists the instance and runs autocomplete association creation. Listing reads rows
 * carrying MetadataId and DomainId, loads the instances and domains in bulk and maps them to
 * limited API models. Every action catches all exceptions, logs them and returns status 500 with
 * the exception message.
 */
namespace CalreVik.Front.UI.Areas.Api.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Net;
    using CalreVik.BLL.Core.Collections.Fields;
    using CalreVik.BLL.Core.Collections.MetadataInstances;
    using CalreVik.BLL.Core.Entities.API;
    using CalreVik.BLL.Core.Entities.Associations;
    using CalreVik.BLL.Core.Entities.Domains;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Entities.Meta;
    using CalreVik.BLL.Core.Entities.Meta.Abstractions;
    using CalreVik.BLL.Core.Entities.Security.Associations;
    using CalreVik.BLL.Core.Entities.Settings.Abstractions;
    using CalreVik.BLL.Core.Entities.Users;
    using CalreVik.BLL.Core.Factories.Meta;
    using CalreVik.BLL.Core.Services.Abstractions;
    using CalreVik.BLL.Core.Services.Abstractions.Associations;
    using CalreVik.BLL.Core.Services.Abstractions.Common;
    using CalreVik.BLL.Core.Services.Abstractions.Settings;
    using CalreVik.BLL.Core.Services.Abstractions.Statistic;
    using CalreVik.BLL.Core.Services.Abstractions.Workflows;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Core.Services.Settings;
    using CalreVik.BLL.Core.Utilities.DataTypes;
    using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
    using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
    using CalreVik.BLL.Services.APITokens;
    using CalreVik.BLL.Services.Associations;
    using CalreVik.BLL.Services.Associations.AssociationHierarchy;
    using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
    using CalreVik.BLL.Services.Associations.AutoComplete;
    using CalreVik.BLL.Services.Associations.InstanceSearch;
    using CalreVik.BLL.Services.FieldValues;
    using CalreVik.BLL.Services.Meta.CompositeKey;
    using CalreVik.BLL.Services.Meta.Criteria;
    using CalreVik.BLL.Services.Meta.InstanceSearch;
    using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
    using CalreVik.BLL.Services.Meta.MetadataInstances;
    using CalreVik.BLL.Services.Security;
    using CalreVik.BLL.Services.Security.UserSecurity;
    using CalreVik.BLL.Services.Statistic;
    using CalreVik.BLL.Services.Tags;
    using CalreVik.BLL.Services.ValueLists.Choices;
    using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
    using CalreVik.Contracts.Constants.API;
    using CalreVik.Framework.Extensions;
    using CalreVik.Framework.FileSystem;
    using CalreVik.Front.BLL.Api;
    using CalreVik.Front.BLL.Api.Result;
    using CalreVik.Front.BLL.FileAttachment;
    using CalreVik.Front.UI.Areas.Api.Models.AssociationDefinition;
    using CalreVik.Front.UI.Areas.Api.Models.Field;
    using CalreVik.Front.UI.Areas.Api.Models.Metadata;
    using CalreVik.Front.UI.Areas.Api.Models.MetadataType;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using NLog;

    /// <summary>
    /// Attribute routing gives every action the base path api/v{version}/Metadata, because the
    /// [controller] token takes the class name without its Controller suffix. Actions without their
    /// own Route share that base path, so Get and CreateMetadata are told apart only by HTTP verb.
    /// [ApiController] binds the complex ApiPostMetadataModel from the request body and the simple
    /// parameters from the route or query string.
    /// </summary>
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("1.0")]
    [ApiController]
    public class MetadataController : ApiControllerBase
    {
        /// <summary>
        /// Services used by the actions and private helpers below. Most of the same instances are
        /// also passed to the base class constructor, so the inherited guard helpers and this class
        /// work with one set of services per controller instance.
        /// </summary>
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IUserRoleService _userRoleService;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IUserService _userService;
        private readonly IUserSettingService _userSettingService;
        private readonly ITagAssignmentManagementService _tagAssignmentManagementService;
        private readonly IDomainService _domainService;
        private readonly ILanguageService _languageService;
        private readonly IFieldValueEvaluator _fieldValueEvaluator;
        private readonly IDataTypeConversionManager _dataTypeConversionManager;
        private readonly IMetadataInstanceHierarchyService _metadataInstanceHierarchyService;
        private readonly IDomainInDomainGroupService _domainInDomainGroupService;
        private readonly IFieldService _fieldService;
        /// <summary>
        /// FieldValueFactory holds context. SetContext(language, user) must run before Create in
        /// the save path, otherwise field values would be built with whatever language and user
        /// were set earlier on this factory.
        /// </summary>
        private readonly FieldValueFactory FieldValueFactory;
        private readonly IMetadataInstanceManagementService _metadataInstanceManagementService;
        private readonly IFieldValueTransformation _fieldValueTransformation;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IStateService _stateService;
        private readonly ICompositeKeyComputationService _compositeKeyComputationService;
        private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        private readonly IAutoCompleteAssociationManager _autocompleteAssociationManager;
        private readonly IUserSecurityService _userSecurityService;
        private readonly IFieldCategoryService _fieldCategoryService;

        /// <summary>
        /// One static NLog logger shared by all controller instances. It records the error text
        /// before each action returns 500, and it logs ids that cannot be resolved while a listing
        /// is built.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Forwards most of its dependencies to ApiControllerBase, which supplies the guard helpers
        /// such as CheckAccessToken, CheckLanguageParameter, CheckMetadataAccess and
        /// GetDomainRoleMetadataRightsForUser, and keeps its own references for the code in this
        /// class.
        /// </summary>
        public MetadataController(IApiTokenManagementService apiTokenManagementService, ILanguageService languageService, IMetadataTypeService metadataTypeService, IUserSecurityService userSecurityService,
            IUserRoleService userRoleService, ISessionManagementService sessionManagementService, IContextManagementService contextManagementService, IActionTrackingManagementService actionTrackingManagementService, IMetadataInstanceService metadataInstanceService, IContextService contextService, ISessionService sessionService, IWorkflowEngine workflowEngine, IUserService userService, ITagAssignmentManagementService tagAssignmentManagementService, IDomainService domainService, IUserSettingService userSettingService, ISettingUsageService settingUsageService, ISettingDefinitionService settingDefinitionService, IFieldValueEvaluator fieldValueEvaluator, IDomainInDomainGroupService domainInDomainGroupService, IMetadataInstanceHierarchyService metadataInstanceHierarchyService, IFieldService fieldService, IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService, ITagTransformationManager tagTransformationManager, FieldValueFactory fieldValueFactory, IMetadataInstanceManagementService metadataInstanceManagementService, IFieldValueTransformation fieldValueTransformation, IStateService stateService, ICompositeKeyComputationService compositeKeyComputationService, IValueListChoicesManagementService valueListChoicesManagementService, IMetadataInstanceSearchService metadataInstanceSearchService, IAssociationDefinitionService associationDefinitionService, IAssociationInstanceSearchService associationInstanceSearchService, IAssociationInstanceService associationInstanceService, IAutoCompleteAssociationManager autoCompleteAssociationManager, IFieldCategoryService fieldCategoryService) : base(apiTokenManagementService, languageService, metadataTypeService, userSecurityService, userRoleService, sessionManagementService, actionTrackingManagementService, contextManagementService, metadataInstanceService, contextService, sessionService, userService, workflowEngine, fieldService, associationDefinitionService, domainInDomainGroupService, userSettingService, settingUsageService, settingDefinitionService, associationInstanceService, metadataFileAttachmentUpdateService, tagTransformationManager, fieldValueFactory, valueListChoicesManagementService, fieldValueTransformation, fieldValueEvaluator, fieldCategoryService)
        {
            _metadataInstanceService = metadataInstanceService;
            _userRoleService = userRoleService;
            _workflowEngine = workflowEngine;
            _userService = userService;
            _tagAssignmentManagementService = tagAssignmentManagementService;
            _domainService = domainService;
            _userSettingService = userSettingService;
            _languageService = languageService;
            _fieldValueEvaluator = fieldValueEvaluator;
            // The conversion manager is built here rather than injected, and
            // GetMetadataModelForResult is the only place that uses it.
            _dataTypeConversionManager = new DataTypeConversionManager();
            _domainInDomainGroupService = domainInDomainGroupService;
            _metadataInstanceHierarchyService = metadataInstanceHierarchyService;
            _fieldService = fieldService;
            FieldValueFactory = fieldValueFactory;
            _metadataInstanceManagementService = metadataInstanceManagementService;
            _fieldValueTransformation = fieldValueTransformation;
            _metadataTypeService = metadataTypeService;
            _stateService = stateService;
            _compositeKeyComputationService = compositeKeyComputationService;
            _metadataInstanceSearchService = metadataInstanceSearchService;
            _associationInstanceSearchService = associationInstanceSearchService;
            _autocompleteAssociationManager = autoCompleteAssociationManager;
            _userSecurityService = userSecurityService;
            _fieldCategoryService = fieldCategoryService;
        }

        #region Method Http

        /// <summary>
        /// GET on the base path: returns one page, 50 rows per page, of the instances of
        /// metadataTypeId that the token user may read, in the requested language. Page numbering
        /// starts at 1.
        /// </summary>
        [HttpGet]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(StatusCodes.Status403Forbidden)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status500InternalServerError)]
        public ActionResult Get(string language, long metadataTypeId, int page = 1)
        {
            // Any exception thrown below, including one from a cast of a missing user id, is
            // caught at the bottom and becomes a 500 response with the exception message in the
            // body.
            try
            {
                #region Check for access

                // Read endpoints use the view/detail pair, while the write endpoints further down
                // use edit/create. The token check must run first because every later check needs
                // the UserId it resolves.
                CheckTokenResult checkUserTokenResult = this.CheckAccessToken(ApiAction.view, ApiContextAction.detail);

                // Guard results carry a ready-made status code and message list. Any status other
                // than OK is passed to the client unchanged and stops the request.
                if (checkUserTokenResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkUserTokenResult.CodeResponse, checkUserTokenResult.Messages);
                }

                #endregion

                #region check language parameter
                CheckLanguageResult checkLanguageResult = this.CheckLanguageParameter(language);
                if (checkLanguageResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);
                }

                // Rejects page values of zero or below before any query runs, so the skip computed
                // later in GenerateParametersForStoredProcedure can never be negative. For
                // example, page=0 gets the out-of-range response with the hint "(the lowest value
                // is 1)".
                if (page < 1)
                {
                    string valideValueMessage = $"(the lowest value is 1)";
                    return this.ManageOutOfRangePage(valideValueMessage);
                }
                #endregion

                #region Check metadata type access

                // Checks the type against the token user's rights. When it succeeds, the result
                // carries the loaded MetadataType that the listing model needs.
                CheckMetadataTypeResult checkMetadataTypeResult = this.CheckMetadataTypeAccess(metadataTypeId, (long)checkUserTokenResult.UserId);

                if (checkMetadataTypeResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkMetadataTypeResult.CodeResponse, checkMetadataTypeResult.Messages);
                }

                MetadataType metadataType = checkMetadataTypeResult.MetadataType;

                #endregion

                #region Loading metadata list model

                // The user id is passed rather than a User object, and LoadMetadataListModel loads
                // the user again itself.
                ApiMetadataListModel metadataListModel = this.LoadMetadataListModel((long)checkUserTokenResult.UserId, metadataType, checkLanguageResult.Language, page);
                // Detects a page past the data. When page is greater than 1 and the list query
                // reports zero results, the client gets the out-of-range response with an empty
                // hint. With page=1 and zero results, the client gets an empty list with status
                // 200.
                if (page > 1 && metadataListModel.NumberOfMetadata == 0)
                {
                    return this.ManageOutOfRangePage("");
                }

                return new JsonResult(metadataListModel);

                #endregion
            }
            catch (Exception ex)
            {
                // The log entry and the response body carry the same text, so the client sees the
                // raw exception message.
                string error = $"Error occurred while listing metadata instances for api - Message : {ex.Message}";
                Logger.Error(error);
                return this.StatusCode(500, error);
            }
        }

        /// <summary>
        /// GET {metadataId}/details: returns one instance in full serialization mode. When its type
        /// has parent-reference fields, the response also includes the parent instances the user
        /// may see.
        /// </summary>
        [HttpGet]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(StatusCodes.Status403Forbidden)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status500InternalServerError)]
        [Route("{metadataId}/details")]
        public ActionResult GetMetadataDetails(string language, long metadataId)
        {
            try
            {
                #region Check for access

                CheckTokenResult checkUserTokenResult = this.CheckAccessToken(ApiAction.view, ApiContextAction.detail);

                if (checkUserTokenResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkUserTokenResult.CodeResponse, checkUserTokenResult.Messages);
                }

                #endregion

                #region check language parameter
                CheckLanguageResult checkLanguageResult = this.CheckLanguageParameter(language);
                if (checkLanguageResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);
                }
                #endregion

                #region Check metadata

                // Besides the status, the access check hands back the loaded instance, its Domain
                // and its DomainId, which are used below for parent lookup and serialization.
                CheckMetadataResult checkMetadataResult = this.CheckMetadataAccess(metadataId, (long)checkUserTokenResult.UserId);

                if (checkMetadataResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkMetadataResult.CodeResponse, checkMetadataResult.Messages);
                }

                var metadataInstance = checkMetadataResult.MetadataInstance;
                // The User entity is needed because the rights and hierarchy helpers take a User
                // and not an id.
                var user = _userService.GetById((long)checkUserTokenResult.UserId, false);

                #endregion

                // These rights records tie a domain, a metadata type and a field category to read,
                // edit and extended-edit flags. Here they limit which parents the hierarchy search
                // may return.
                var userDomainRoleMetadataRights = this.GetDomainRoleMetadataRightsForUser(user);

                #region Get Parent-related fields for metadata type

                // Only fields whose data type marks them as parent references count.
                // MetadataTypeId.Value throws if the loaded instance has no type id.
                var parentfieldsForMetadataType = _fieldService.GetAllForMetadataTypeId(metadataInstance.MetadataTypeId.Value).Where(f => f.DataType.IsParentReferenceField()).ToList();
                var parents = new Dictionary<int, List<MetadataInstance>>();

                if (parentfieldsForMetadataType.Any())
                {
                    // The hierarchy walk is costly, so it runs only when the type has at least one
                    // parent-reference field. Otherwise an empty dictionary goes to the
                    // serializer.
                    parents = this.GetMetadataInstanceParents(metadataInstance, userDomainRoleMetadataRights, user, (long)checkMetadataResult.DomainId);
                }

                #endregion

                // The parent fields are passed along with the parents so that the serializer can
                // match each parent list to the fields that refer to it.
                ApiMetadataModel ApiMetadataModel = this.GetMetadataModelForResult(metadataInstance, checkMetadataResult.Domain, user, checkLanguageResult.Language, parents, parentfieldsForMetadataType);
                return new JsonResult(ApiMetadataModel);
            }
            catch (Exception ex)
            {
                string error = $"Error occurred while getting metadata instance details for api - Message : {ex.Message}";
                Logger.Error(error);
                return this.StatusCode(500, error);
            }
        }

        /// <summary>
        /// GET {metadataId}/fileAttachment?fieldId=…: streams the file stored in one field of the
        /// instance. The field is checked with read semantics, with forEdition set to false.
        /// </summary>
        [HttpGet]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(StatusCodes.Status403Forbidden)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status500InternalServerError)]
        [Route("{metadataId}/fileAttachment")]
        public ActionResult DownloadFileAttachment(long metadataId, long fieldId)
        {
            try
            {

                #region Check for access

                CheckTokenResult checkUserTokenResult = this.CheckAccessToken(ApiAction.view, ApiContextAction.detail);

                if (checkUserTokenResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkUserTokenResult.CodeResponse, checkUserTokenResult.Messages);
                }

                CheckMetadataResult checkMetadataResult = this.CheckMetadataAccess(metadataId, (long)checkUserTokenResult.UserId);

                if (checkMetadataResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkMetadataResult.CodeResponse, checkMetadataResult.Messages);
                }

                // Checks that the field belongs to the instance's type and that the user has a
                // rights record for the instance's domain and the field's category.
                CheckFieldResult checkFieldResult = this.CheckFieldAccessForMetadata(fieldId, (long)checkMetadataResult.MetadataInstance.MetadataTypeId, (long)checkMetadataResult.DomainId, (long)checkUserTokenResult.UserId, false);

                #endregion

                // GetAttachedFile receives the instance's field values and the field check result,
                // and builds the file or error response from them.
                return this.GetAttachedFile(checkMetadataResult.MetadataInstance.FieldValues, checkFieldResult);
            }
            catch (Exception ex)
            {
                string error = $"Error occurred while the file attachment download for api - Message : {ex.Message}";
                Logger.Error(error);
                return this.StatusCode(500, error);
            }

        }

        /// <summary>
        /// GET {metadataId}/associations: lists the association instances attached to one metadata
        /// instance that the user may see, paged by the shared helper, with the metadata id added
        /// to the response.
        /// </summary>
        [HttpGet]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(StatusCodes.Status403Forbidden)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status500InternalServerError)]
        [Route("{metadataId}/associations")]
        public ActionResult GetAssociationInstances(string language, long metadataId, int page = 1)
        {
            try
            {
                #region Check for access

                CheckTokenResult checkUserTokenResult = this.CheckAccessToken(ApiAction.view, ApiContextAction.detail);

                if (checkUserTokenResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkUserTokenResult.CodeResponse, checkUserTokenResult.Messages);
                }

                // The user is loaded before the language check because the association filtering
                // helper further down takes a User entity.
                var user = _userService.GetById((long)checkUserTokenResult.UserId, false);

                #region check language parameter
                CheckLanguageResult checkLanguageResult = this.CheckLanguageParameter(language);
                if (checkLanguageResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);
                }
                #endregion

                CheckMetadataResult checkMetadataResult = this.CheckMetadataAccess(metadataId, (long)checkUserTokenResult.UserId);

                if (checkMetadataResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkMetadataResult.CodeResponse, checkMetadataResult.Messages);
                }

                #endregion


                // The search service takes a list of ids, so a one-element list wraps the single
                // instance being queried.
                IList<AssociationInstance> associationInstanceByMetadata = _associationInstanceSearchService.GetByMetadataIds(new List<long>() { metadataId });

                // Soft-deleted association instances are removed before the rights filtering and
                // paging, so they never count toward NumberOfPages.
                var associationInstanceList = associationInstanceByMetadata.Where(a => !a.IsDeleted).ToList();

                // The shared helper drops the associations the user may not see, serializes the
                // rest in full mode and cuts out the requested page, which gives the page count
                // used just below.
                ApiAssociationListModel ApiAssociationListModel = this.GetAllowedAssociationInstancesForUserFromAssociationInstances(associationInstanceList, user, checkLanguageResult.Language, _fieldValueEvaluator, ApiSerializePropertyModeEnum.Full, page);

                // Turns the generic association list model into the metadata-specific response
                // type. MetadataInstanceId is set afterwards.
                ApiMetadataWithAssociationListModel apiMetadataWithAssociationListModel = ApiMetadataWithAssociationListModel.CopyToApiMetadataWithAssociationListModel(ApiAssociationListModel);

                // The page range is known only after filtering, so this check runs after the data
                // has been loaded. For example, with 3 pages, page=4 is rejected with the hint
                // "(must be between 1 and 3)".
                if (page < 1 || page > apiMetadataWithAssociationListModel.NumberOfPages)
                {
                    string valideValueMessage = $"(must be between 1 and {apiMetadataWithAssociationListModel.NumberOfPages})";
                    return this.ManageOutOfRangePage(valideValueMessage);
                }

                apiMetadataWithAssociationListModel.MetadataInstanceId = metadataId;

                return new JsonResult(apiMetadataWithAssociationListModel);
            }
            catch (Exception ex)
            {
                string error = $"Error occurred while the listing of association instances from metadata for api - Message : {ex.Message}";
                Logger.Error(error);
                return this.StatusCode(500, error);
            }
        }

        /// <summary>
        /// POST on the base path: creates an instance of metadataTypeId from the posted domain and
        /// field values. When forceSave is true, the composite-key duplicate check is skipped and
        /// the flag is also passed to the persistence service.
        /// </summary>
        [HttpPost]
        [Route("")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(StatusCodes.Status403Forbidden)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status409Conflict)]
        [ProducesResponseType(StatusCodes.Status422UnprocessableEntity)]
        [ProducesResponseType(StatusCodes.Status500InternalServerError)]
        public ActionResult CreateMetadata(string language, long metadataTypeId, ApiPostMetadataModel metadataModel, bool forceSave = false)
        {
            try
            {
                #region Check for access

                // Creation and the other writes use the edit/create pair, so a token limited to
                // view actions is rejected here.
                CheckTokenResult checkUserTokenResult = this.CheckAccessToken(ApiAction.edit, ApiContextAction.create);

                if (checkUserTokenResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkUserTokenResult.CodeResponse, checkUserTokenResult.Messages);
                }

                // Write paths need a concrete user id for the audit fields, so a missing id throws
                // with this message and the catch block turns it into a 500 response.
                long userId = ((long?)checkUserTokenResult.UserId).GetValueOrThrow("Unable to resolve acting user");
                var user = this._userService.GetById(userId, false);

                #region check language parameter
                CheckLanguageResult checkLanguageResult = this.CheckLanguageParameter(language);
                if (checkLanguageResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);
                }
                #endregion

                #region Check metadata type access

                CheckMetadataTypeResult checkMetadataTypeResult = this.CheckMetadataTypeAccess(metadataTypeId, (long)checkUserTokenResult.UserId);

                if (checkMetadataTypeResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkMetadataTypeResult.CodeResponse, checkMetadataTypeResult.Messages);
                }

                #endregion
                #region Get Fields for type

                // Every field of the type is loaded once and then shared by the edition check and
                // the save step. Both of them resolve posted FieldIds against this list.
                var allFieldsForType = _fieldService.GetAllForMetadataTypeId((long)checkMetadataTypeResult.MetadataTypeId).ToList();

                #endregion

                #region Check metadata


                // A fresh, unsaved instance, so its IsNew state turns on the mandatory-field rule
                // in CheckMetadataEdition. MetadataTypeId must be set before that call because the
                // rights filter there reads MetadataTypeId.Value.
                MetadataInstance metadataInstance = new MetadataInstance(this.TranslationContext, this._fieldService, this._metadataTypeService, this._stateService, this._domainService);
                metadataInstance.MetadataTypeId = checkMetadataTypeResult.MetadataTypeId;

                // Checks the posted domain and each posted field against the user's rights. No
                // field values are written to the instance here.
                CheckMetadataResult checkMetadataResult = this.CheckMetadataEdition(metadataModel, metadataInstance, allFieldsForType, user, checkLanguageResult.Language);

                // Failure is detected by the presence of messages rather than by the code, and the
                // code that comes with those messages becomes the response status.
                if (checkMetadataResult.Messages.Any())
                {
                    return this.StatusCode((int)checkMetadataResult.CodeResponse, checkMetadataResult.Messages);
                }

                #endregion

                // The creating user is set before saving so that the persistence call stores it
                // with the instance.
                metadataInstance.CreationUserId = userId;

                var errorMessages = new List<string>();
                // errorMessages is filled by the save helpers and becomes the response body if
                // saving does not succeed.
                MetadataInstanceResult result = this.SaveMetadataWithFieldValues(metadataModel, metadataInstance, checkMetadataTypeResult.MetadataType, allFieldsForType, checkLanguageResult.Language, user, forceSave, errorMessages);

                // Creation succeeds only on the Created result, while UpdateMetadata waits for
                // Success. Any other result, including a duplicate or a persistence error, goes to
                // the else branch.
                if (result.Result == MetadataInstanceResultEnum.Created)
                {
                    // A freshly created instance is serialized without the parent lookup, using an
                    // empty parent dictionary and an empty list of parent fields.
                    ApiMetadataModel ApiMetadataModel = this.GetMetadataModelForResult(metadataInstance, checkMetadataResult.Domain, user, checkLanguageResult.Language, new Dictionary<int, List<MetadataInstance>>(), new List<Field>());
                    return new JsonResult(ApiMetadataModel);
                }
                else
                {
                    // CodeResult comes from SaveMetadataWithFieldValues: 422 for field errors or
                    // persistence errors, 409 for a composite-key duplicate.
                    return this.StatusCode((int)result.CodeResult, errorMessages);
                }
                #endregion
            }
            catch (Exception ex)
            {
                string error = $"Error occurred while the metadata instance creation api - Message : {ex.Message}";
                Logger.Error(error);
                return this.StatusCode(500, error);
            }

        }

        /// <summary>
        /// POST {metadataId}/fileAttachment?fieldId=…: stores an uploaded file in one field of an
        /// existing instance and then saves the instance. The field is checked with edit semantics.
        /// </summary>
        [HttpPost]
        [Route("{metadataId}/fileAttachment")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(StatusCodes.Status403Forbidden)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status415UnsupportedMediaType)]
        [ProducesResponseType(StatusCodes.Status500InternalServerError)]
        public ActionResult UploadFileAttachment(long metadataId, long fieldId, IFormFile file)
        {
            try
            {

                #region Check for access

                CheckTokenResult checkUserTokenResult = this.CheckAccessToken(ApiAction.edit, ApiContextAction.create);

                if (checkUserTokenResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkUserTokenResult.CodeResponse, checkUserTokenResult.Messages);
                }

                long userId = ((long?)checkUserTokenResult.UserId).GetValueOrThrow("Unable to resolve acting user");

                CheckMetadataResult checkMetadataResult = this.CheckMetadataAccess(metadataId, (long)checkUserTokenResult.UserId);

                if (checkMetadataResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkMetadataResult.CodeResponse, checkMetadataResult.Messages);
                }

                // forEdition true means only the edit right, or the extended-edit right for fields
                // that require it, can grant access. The read right is not enough.
                CheckFieldResult checkFieldResult = this.CheckFieldAccessForMetadata(fieldId, (long)checkMetadataResult.MetadataInstance.MetadataTypeId, (long)checkMetadataResult.DomainId, (long)checkUserTokenResult.UserId, true);

                #endregion

                // The failed field check must stop the request before the file is written into the
                // instance's field values.
                if (checkFieldResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkFieldResult.CodeResponse, checkFieldResult.Messages);
                }

                MetadataInstance metadataInstance = checkMetadataResult.MetadataInstance;

                // UploadAttachedFile returns an ActionResult when it rejects the file, for example
                // with a 415 for an unsupported type, and returns null when the field values have
                // been updated and saving may go ahead.
                ActionResult result = this.UploadAttachedFile(file, checkFieldResult.Field, metadataInstance.FieldValues, metadataInstance.MetadataType, (long)checkUserTokenResult.UserId);

                if (result != null)
                {
                    return result;
                }

                // The upload request has no language parameter, so the save uses the default
                // language id.
                var languageId = _languageService.GetDefaultLanguageId();
                // Passes "API" as the source label and true for the same flag that the other write
                // endpoints take from the caller's forceSave.
                MetadataInstanceResult saveResult = _metadataInstanceManagementService.Update(metadataInstance, languageId, "API", userId, true);

                if (saveResult.Result == MetadataInstanceResultEnum.Success)
                {
                    var message = $"File uploaded";
                    return this.StatusCode((int)Microsoft.AspNetCore.Http.StatusCodes.Status200OK, new List<string>() { message });
                }
                else
                {
                    // A failed save is turned into an exception, so the client gets it as a 500
                    // from the catch block below.
                    throw new Exception($"Error occurred while saving the metadata instance with Id {metadataId}");
                }

            }
            catch (Exception ex)
            {
                string error = $"Error occurred while the file attachment upload for api - Message : {ex.Message}";
                Logger.Error(error);
                return this.StatusCode(500, error);
            }
        }

        /// <summary>
        /// PUT {metadataId}: updates an existing instance with the posted domain and field values,
        /// using the same checks and save path as creation.
        /// </summary>
        [HttpPut]
        [Route("{metadataId}")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(StatusCodes.Status403Forbidden)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status409Conflict)]
        [ProducesResponseType(StatusCodes.Status422UnprocessableEntity)]
        [ProducesResponseType(StatusCodes.Status500InternalServerError)]
        public ActionResult UpdateMetadata(long metadataId, string language, ApiPostMetadataModel metadataModel, bool forceSave = false)
        {
            try
            {

                #region Check for access

                CheckTokenResult checkUserTokenResult = this.CheckAccessToken(ApiAction.edit, ApiContextAction.create);

                if (checkUserTokenResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkUserTokenResult.CodeResponse, checkUserTokenResult.Messages);
                }

                long userId = ((long?)checkUserTokenResult.UserId).GetValueOrThrow("Unable to resolve acting user");
                var user = this._userService.GetById(userId, false);

                #region check language parameter
                CheckLanguageResult checkLanguageResult = this.CheckLanguageParameter(language);
                if (checkLanguageResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);
                }
                #endregion

                #region Check metadata

                // Loads the existing instance and checks the user's access to it. The edition
                // check and the save then work on this loaded instance.
                CheckMetadataResult checkMetadataResult = this.CheckMetadataAccess(metadataId, (long)checkUserTokenResult.UserId);

                if (checkMetadataResult.CodeResponse != System.Net.HttpStatusCode.OK)
                {
                    return this.StatusCode((int)checkMetadataResult.CodeResponse, checkMetadataResult.Messages);
                }

                #endregion

                #region Get Fields for type

                // The field list comes from the stored instance's type, so posted field ids are
                // checked against that type and not against anything in the request.
                var allFieldsForType = _fieldService.GetAllForMetadataTypeId((long)checkMetadataResult.MetadataInstance.MetadataTypeId).ToList();

                #endregion

                // The instance already exists, so the rule that the user must be able to edit
                // every mandatory field is skipped, and only the posted fields are checked for
                // edit rights.
                CheckMetadataResult checkMetadataEdition = this.CheckMetadataEdition(metadataModel, checkMetadataResult.MetadataInstance, allFieldsForType, user, checkLanguageResult.Language);

                if (checkMetadataEdition.Messages.Any())
                {
                    return this.StatusCode((int)checkMetadataEdition.CodeResponse, checkMetadataEdition.Messages);
                }

                // This is the same instance that was passed in, now carrying the returned result,
                // so setting UpdateUserId affects what gets saved.
                var metadataInstance = checkMetadataEdition.MetadataInstance;
                metadataInstance.UpdateUserId = userId;

                var errorMessages = new List<string>();
                MetadataInstanceResult result = this.SaveMetadataWithFieldValues(metadataModel, metadataInstance, metadataInstance.MetadataType, allFieldsForType, checkLanguageResult.Language, user, forceSave, errorMessages);

                // A successful update returns Success rather than Created, so this comparison
                // differs from the one in CreateMetadata.
                if (result.Result == MetadataInstanceResultEnum.Success)
                {
                    ApiMetadataModel ApiMetadataModel = this.GetMetadataModelForResult(metadataInstance, checkMetadataEdition.Domain, user, checkLanguageResult.Language, new Dictionary<int, List<MetadataInstance>>(), new List<Field>());
                    return new JsonResult(ApiMetadataModel);
                }
                else
                {
                    return this.StatusCode((int)result.CodeResult, errorMessages);
                }

                #endregion
            }
            catch (Exception ex)
            {
                string error = $"Error occurred while the metadata instance update from api - Message : {ex.Message}";
                Logger.Error(error);
                return this.StatusCode(500, error);
            }


        }

        #endregion

        #region private methods

        /// <summary>
        /// Checks a posted model against the target instance. The checks run in a fixed order and
        /// stop at the first one that fails: missing or deleted domain gives 404, a domain outside
        /// the user's roles gives 403, unknown field ids give 400, posted internal fields give 422,
        /// a new instance whose mandatory fields the user cannot all edit gives 403, a posted field
        /// the user cannot edit gives 403. If all of these pass, CheckPostedFields validates the
        /// values.
        /// </summary>
        private CheckMetadataResult CheckMetadataEdition(ApiPostMetadataModel metadataModel, MetadataInstance metadataInstance, List<Field> allFieldsForType, User user, ILanguage language)
        {

            HttpStatusCode checkMetadataResult = HttpStatusCode.OK;
            List<string> checkMetadataMessage = new List<string>();
            // Looks the domain up by the id the client posted. The domain of an existing instance
            // is not used here.
            var domain = _domainService.GetById(metadataModel.DomainId, true, false);
            // The domains where the user holds any role, with duplicates removed. These are used
            // only for the domain access check below.
            var userDomainIds = _userRoleService.GetForUser(user.Id).Select(ur => (long)ur.DomainId).Distinct().ToList();

            #region check domain access

            // A deleted domain gives the same 404 message as a domain that is missing, so a client
            // cannot tell the two cases apart.
            if (domain == null || domain.IsDeleted)
            {
                string messageNoDomainAccess = $"Domain not found with id {metadataModel.DomainId}";
                checkMetadataMessage.Add(messageNoDomainAccess);
                checkMetadataResult = HttpStatusCode.NotFound;
            }
            else if (!userDomainIds.Any(d => d == domain.Id))
            {
                string messageNoDomainAccess = $"Access denied for domain with id {metadataModel.DomainId}";
                checkMetadataMessage.Add(messageNoDomainAccess);
                checkMetadataResult = HttpStatusCode.Forbidden;
            }
            #endregion
            else
            {
                #region Get Id for internal Field Category
                // The internal category is found by its name, "Internal", and its Id.Value is read
                // directly, so an absent category or a null id throws and ends in a 500 from the
                // calling action.
                var internalFieldCategoryId = _fieldCategoryService.GetByName("Internal").Id.Value; 
            #endregion

                List<long?> allFieldIdsForType = allFieldsForType.Select(f => f.Id).ToList();

                var domainMetadataField = allFieldsForType.FirstOrDefault(f => f.IsDomainIdField);

                // Mandatory fields in the internal category are left out, because clients can
                // never post them.
                var metadataMandatoryFieldIdsForType = allFieldsForType.Where(f => f.IsMandatory && f.FieldCategoryId != internalFieldCategoryId).Select(f => (long)f.Id.Value).ToList();

                var internalFieldForMetadataType = allFieldsForType.Where(f => f.FieldCategoryId == internalFieldCategoryId).Select(f => (long)f.Id.Value).ToList();

                // Keeps only the rights records for this instance's type and the posted domain.
                // All later per-field rights tests use this subset.
                var allDomainMetadataRights = GetDomainRoleMetadataRightsForUser(user).Where(drmr => drmr.MetadataTypeId == metadataInstance.MetadataTypeId.Value && drmr.DomainId == domain.Id).ToList();

                // A field is editable when it is not internal and the user either has a record for
                // its category with AllowExtendedEdition, or the field does not require extended
                // edition and such a record has AllowEdition. Example: a field that requires
                // extended edition, with only AllowEdition on its category, is not editable.
                var fieldIdsEditableForUser = allFieldsForType.Where(f => f.FieldCategoryId != internalFieldCategoryId && (allDomainMetadataRights.Any(drmr => drmr.FieldCategoryId == f.FieldCategoryId && drmr.AllowExtendedEdition) || (!f.RequireExtendedEdition && allDomainMetadataRights.Any(drmr => drmr.FieldCategoryId == f.FieldCategoryId && drmr.AllowEdition)))).Select(f => (long)f.Id).ToList();

                // FieldId.Value throws when a posted field value has no FieldId, and that
                // exception becomes a 500 in the calling action.
                var fieldIdsForPostMetadata = metadataModel.FieldValues.Select(fv => fv.FieldId.Value).ToList();


                // The unknown-field check comes before the rights checks, so ids from another type
                // are reported as a 400 with their list, not as a 403.
                if (fieldIdsForPostMetadata.Any(f => !allFieldIdsForType.Contains(f)))
                {
                    var unknownFieldIds = fieldIdsForPostMetadata.Where(f => !allFieldIdsForType.Contains(f)).ToList();
                    string messageUnvalidFieldValues = $"Some fields posted do not match the metadata type with id {metadataInstance.MetadataTypeId.Value} - Fields : {string.Join(',', unknownFieldIds)}";
                    checkMetadataMessage.Add(messageUnvalidFieldValues);
                    checkMetadataResult = HttpStatusCode.BadRequest;
                }
                else if (fieldIdsForPostMetadata.Any(f => internalFieldForMetadataType.Contains(f)))
                {
                    var internalFieldsPostedIds = fieldIdsForPostMetadata.Where(f => internalFieldForMetadataType.Contains(f)).ToList();
                    string messageTryingEditInternalField = $"Cannot edit internal field(s) - Fields : " + string.Join(',', internalFieldsPostedIds);
                    checkMetadataMessage.Add(messageTryingEditInternalField);
                    checkMetadataResult = HttpStatusCode.UnprocessableEntity;
                }
                else if ((metadataInstance.IsNew && !metadataMandatoryFieldIdsForType.All(f => fieldIdsEditableForUser.Contains(f))))
                {
                    string accessDeniedMessage = $"Access denied for the creation of metadata type with Id {metadataInstance.MetadataTypeId.Value}";
                    checkMetadataMessage.Add(accessDeniedMessage);
                    checkMetadataResult = HttpStatusCode.Forbidden;
                }
                else if (!fieldIdsForPostMetadata.All(f => fieldIdsEditableForUser.Contains(f)))
                {
                    var fieldIdsWithNoAccess = fieldIdsForPostMetadata.Where(f => !fieldIdsEditableForUser.Contains(f)).ToList();
                    string accessDeniedMessage = $"Access denied for the edition of field(s) : " + string.Join(',', fieldIdsWithNoAccess);
                    checkMetadataMessage.Add(accessDeniedMessage);
                    checkMetadataResult = HttpStatusCode.Forbidden;
                }
                else
                {
                    // Only reached when every structural and rights check has passed. The field
                    // value check sees both the posted values and the instance's current values,
                    // along with the mandatory ids and whether the instance is new, and its status
                    // and messages replace the defaults.
                    CheckElementResult CheckPostedFieldsResult = this.CheckPostedFields(metadataMandatoryFieldIdsForType, metadataModel.FieldValues, metadataInstance.FieldValues, language, metadataInstance.IsNew);

                    checkMetadataResult = CheckPostedFieldsResult.CodeResponse;
                    checkMetadataMessage = CheckPostedFieldsResult.Messages;
                }

            }

            // DomainId is taken from the posted model even when the domain was not found, while
            // Domain holds the loaded entity, which may be null.
            return new CheckMetadataResult() { CodeResponse = checkMetadataResult, Messages = checkMetadataMessage, MetadataInstance = metadataInstance, MetadataInstanceId = metadataInstance.Id, Domain = domain, DomainId = metadataModel.DomainId };
        }

        /// <summary>
        /// Builds the full API model for one instance. The user's rights, time-zone setting, tag
        /// and user-setting services and the given parents go to LoadComplete, which shapes the
        /// output.
        /// </summary>
        private ApiMetadataModel GetMetadataModelForResult(MetadataInstance metadataInstance, Domain domain, User user, ILanguage language, Dictionary<int, List<MetadataInstance>> parents, List<Field> parentfieldsForMetadataType)
        {

            // Serialization needs the time-zone setting definition and the default language.
            ISettingDefinition timeZoneSetting = this.GetSettingDefinitionTimeZone();
            Language defaultLanguage = _languageService.GetDefaultLanguage();

            var userDomainRoleMetadataRights = this.GetDomainRoleMetadataRightsForUser(user);

            ApiMetadataModel ApiMetadataModel = new ApiMetadataModel();
            // Full mode is used here. The listing endpoint uses Limited mode with a simpler Load.
            ApiMetadataModel.LoadComplete(metadataInstance, (long)user.Id, domain, language, defaultLanguage, ApiSerializePropertyModeEnum.Full, _tagAssignmentManagementService, _userService, _userSettingService, timeZoneSetting, _fieldValueEvaluator, _dataTypeConversionManager, parents, parentfieldsForMetadataType, userDomainRoleMetadataRights);
            return ApiMetadataModel;
        }

        /// <summary>
        /// Turns the posted values into a new field value collection. On field errors it returns
        /// CannotPersist with 422 before the instance is touched. Otherwise it merges the values
        /// into the instance, runs the duplicate check (409), persists the instance, sets
        /// CodeResult to 200 or 422, and then runs autocomplete association creation.
        /// </summary>
        private MetadataInstanceResult SaveMetadataWithFieldValues(ApiPostMetadataModel metadataModel, MetadataInstance metadataInstance, MetadataType metadataType, List<Field> allFieldsForType, ILanguage language, User user, bool forceSave, List<string> errorMessages)
        {

            var fieldValueCollection = new FieldValueCollection(_fieldService, metadataType);
            FieldValueFactory.SetContext(language, user);
            
            // The user's role and domain pairs are read once and shared by value transformation in
            // SetFieldValueCollection and in ApplyAutoComplete.
            var rights = _userSecurityService.GetOwnedRoleAndDomains(user).ToList();

            this.SetFieldValueCollection(metadataType, fieldValueCollection, language, metadataModel.FieldValues, allFieldsForType, user, metadataModel.DomainId, metadataModel.IsReferenceData, metadataInstance.IsNew, rights, errorMessages);

            // Any message from building the collection stops the save, so the instance keeps its
            // earlier field values.
            if (errorMessages.Any())
            {
                return new MetadataInstanceResult() { Result = MetadataInstanceResultEnum.CannotPersist, CodeResult = System.Net.HttpStatusCode.UnprocessableEntity };
            }

            // The merge must come before the duplicate check, because the composite key is
            // computed from the instance's merged field values.
            metadataInstance.FieldValues.MergeFromCollection(fieldValueCollection);

            #region Composite key duplicate check


            if (CheckMetadataDuplicated(metadataInstance, forceSave, errorMessages))
            {
                return new MetadataInstanceResult() { Result = MetadataInstanceResultEnum.DuplicateNameKey, CodeResult = System.Net.HttpStatusCode.Conflict };
            }

            #endregion
            
            // The language id, the "API" source label and the acting user's id are passed along
            // with the caller's forceSave flag.
            MetadataInstanceResult result = _metadataInstanceManagementService.Update(metadataInstance, language.Id.Value, "API", user.Id.Value, forceSave);

            // A persistence error is reported as 422 with a generic message. The Result value set
            // by the service is kept, and the calling action compares it with Created or Success.
            if (result.OnError)
            {
                errorMessages.Add($"Error occurred while saving metadata instance");
                result.CodeResult = System.Net.HttpStatusCode.UnprocessableEntity;
            }
            else
            {
                result.CodeResult = System.Net.HttpStatusCode.OK;
            }

            // The associated metadata ids are read after the save, so an instance created just now
            // has its id when this lookup runs.
            var alreadyAssociatedMetadataIds = _associationInstanceSearchService.GetAssociatedMetadataIdsForGivenMetadataId(metadataInstance);

            // Autocomplete runs whatever the persistence outcome was, and it does not change the
            // returned result.
            ApplyAutoComplete(metadataModel, metadataInstance, user, language, rights, alreadyAssociatedMetadataIds);

            return result;
        }

        /// <summary>
        /// For each posted value in a field whose data type is clear string and that has
        /// ApplyAutoComplete set, it converts the client value to its server form and asks the
        /// autocomplete manager to create association instances for the saved instance.
        /// </summary>
        private void ApplyAutoComplete(ApiPostMetadataModel metadataModel, MetadataInstance metadataInstance, User user, ILanguage language, List<RoleAndDomain> rights, List<long> alreadyAssociatedMetadataIds)
        {
            // Association instances need the instance's id, so nothing happens when the save did
            // not produce one.
            if (metadataInstance.Id.HasValue)
            {
                var associationInstances = new List<AssociationInstanceResult>();
                foreach (var fieldValue in metadataModel.FieldValues)
                {
                    // Each field is fetched again by id from the field service rather than from
                    // the fields already loaded for the type, which costs one lookup per posted
                    // value.
                    var field = _fieldService.GetById(fieldValue.FieldId.Value);

                    if (field.DataType.IsClearString() && field.ApplyAutoComplete)
                    {
                        // The value is converted with the same user, language and role-domain
                        // rights used for saving, and its ToString() text is passed to the
                        // autocomplete manager.
                        var clientValue = _fieldValueTransformation.ClientToServer(field, fieldValue.Value, user, language.Id.Value, rights);
                        // The ids of already associated instances are passed in, and the literal
                        // false is the last argument of AutoCreateAssociationInstances.
                        associationInstances.AddRange(_autocompleteAssociationManager.AutoCreateAssociationInstances(metadataInstance, alreadyAssociatedMetadataIds, clientValue.ToString(), ((long?)user.Id).GetValueOrThrow("Unable to resolve acting user"), false));
                    }
                }
            }
        }

        /// <summary>
        /// Check if metadata is duplicated according to his composite key
        /// </summary>
        /// <param name="metadataInstance"></param>
        /// <param name="forceSave"></param>
        /// <param name="errorMessages"></param>
        /// <returns></returns>
        private bool CheckMetadataDuplicated(MetadataInstance metadataInstance, bool forceSave, List<string> errorMessages)
        {
            // When forceSave is true, this check is skipped and no key is computed at all.
            if (forceSave)
            {
                return false;
            }

            // When the key cannot be computed, for example because the type defines no composite
            // key or the values needed are absent, the instance is treated as not duplicated.
            var compositeKeyResult = _compositeKeyComputationService.ComputeKey(metadataInstance.FieldValues, null, true);

            if (!compositeKeyResult.ComputationSuccess)
            {
                return false;
            }

            // The lookup uses the hashed key. An existing instance is removed from its own matches
            // by id, while a new instance, which has no id yet, keeps every match.
            List<MetadataInstance> metadataInstancesWithSameCompositeKey = _metadataInstanceSearchService
                .GetByCompositeKey(compositeKeyResult.HashedKey)
                .Where(m => metadataInstance.IsNew || m.Id != metadataInstance.Id).ToList();

            if (metadataInstancesWithSameCompositeKey.Any())
            {
                List<MetadataInstance> duplicateMetadataInstanceHierarchy = new List<MetadataInstance>();
                // New metadata, simply check that there is no metadata with same name / key
                if (metadataInstance.IsNew)
                {
                    // For a new instance, every other instance with the same key counts as a
                    // duplicate.
                    duplicateMetadataInstanceHierarchy = metadataInstancesWithSameCompositeKey;
                }
                else // Not a new metadata, must search hierarchically
                {
                    // For an existing instance, the hierarchy service compares parents, and only
                    // the matches it returns count as duplicates.
                    duplicateMetadataInstanceHierarchy = _metadataInstanceHierarchyService.CompareParentsBetweenMetadataInstances(metadataInstance, metadataInstancesWithSameCompositeKey);
                }

                if (duplicateMetadataInstanceHierarchy.Any())
                {
                    // The message gives how many duplicates were found. For example, two
                    // conflicting instances produce "...cause 2 with same composite key detected".
                    string error = $"Cannot create metadata cause {duplicateMetadataInstanceHierarchy.Count} with same composite key detected";
                    errorMessages.Add(error);
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Adds a per-user rights test on top of the base CheckFieldAccess, which works on the
        /// field id, the type and forEdition. The rights test runs only when that first check
        /// returns OK, and a failure turns the result into 403 with a message.
        /// </summary>
        private CheckFieldResult CheckFieldAccessForMetadata(long fieldId, long typeId, long domainId, long userId, bool forEdition)
        {
            var checkFieldResult = this.CheckFieldAccess(fieldId, typeId, forEdition);

            if (checkFieldResult.CodeResponse == HttpStatusCode.OK)
            {
                var field = checkFieldResult.Field;

                var user = _userService.GetById(userId, false);
                var userDomainRoleMetadataRights = this.GetDomainRoleMetadataRightsForUser(user);

                // A matching record must cover the field's type, the given domain and the field's
                // category. For reads, any edit right that fits also grants access. Example: a
                // field that requires extended edition is refused to a user with AllowRead=false,
                // AllowEdition=true and AllowExtendedEdition=false, and allowed once
                // AllowExtendedEdition is true.
                if (!userDomainRoleMetadataRights.Any(drmr => drmr.MetadataTypeId == field.MetadataTypeId && drmr.DomainId == domainId && drmr.FieldCategoryId == field.FieldCategoryId && ((!forEdition && drmr.AllowRead) || (!field.RequireExtendedEdition && drmr.AllowEdition) || (field.RequireExtendedEdition && drmr.AllowExtendedEdition))))
                {
                    // The message says "Edition denied for this field" for uploads and "Access
                    // denied for this field" for downloads.
                    string message = (forEdition ? "Edition" : "Access") + " denied for this field";
                    checkFieldResult.Messages.Add(message);
                    checkFieldResult.CodeResponse = HttpStatusCode.Forbidden;
                }
            }
            return checkFieldResult;
        }

        /// <summary>
        /// Fills fieldValueCollection from the posted values, then adds the domain value built from
        /// domainId and, for reference-data types, the IsReferenceData value. Problems are
        /// collected in errorMessages instead of being thrown.
        /// </summary>
        private void SetFieldValueCollection(MetadataType metadataType, FieldValueCollection fieldValueCollection, ILanguage language, List<ApiPostFieldValueModel> fieldValues, List<Field> fields, User user, long domainId
            , bool isReferenceData, bool forCreation, List<RoleAndDomain> rights, List<string> errorMessages)
        {
            // The domain field is required because every instance records its domain through it.
            // Without it, the method stops before converting any posted value.
            var domainField = fields.FirstOrDefault(f => f.IsDomainIdField);

            if (domainField == null)
            {
                string errorMessageMissingDomainFieldValue = $"No domain field found for metadata type with id {metadataType.Id}";
                errorMessages.Add(errorMessageMissingDomainFieldValue);
                return;
            }

            // Sets the factory context again, so this method also works correctly when it is
            // called without SaveMetadataWithFieldValues having set it.
            FieldValueFactory.SetContext(language, user);

            foreach (ApiPostFieldValueModel fieldValue in fieldValues)
            {
                // A posted FieldId that does not match any of the type's fields is reported and
                // skipped, and the loop goes on so that all such ids are reported together.
                Field field = fields.FirstOrDefault(f => f.Id == fieldValue.FieldId);

                if (field != null)
                {
                    // errorMessages is passed by ref, so the formatting helper adds its per-value
                    // errors to the same list that the caller checks.
                    this.FormatFieldValueForRegistration(metadataType, fieldValueCollection, fieldValue, field, user, language, domainId, forCreation, rights, ref errorMessages);
                }
                else
                {
                    string errorMessageUnresolvedField = $"No field with id {fieldValue.FieldId} found for metadata type with id {metadataType.Id}";
                    errorMessages.Add(errorMessageUnresolvedField);
                }

            }

            // The domain value is built from the domainId argument after all posted values, so it
            // is added last to the collection.
            FieldValue domainFieldValue = FieldValueFactory.Create(metadataType, domainField, domainId, null, null, user.Id);

            fieldValueCollection.AddOrUpdate(domainFieldValue, user.Id);

            // Whether the IsReferenceData field is written depends on the type's own flag. The
            // value written comes from the posted isReferenceData argument.
            if (metadataType.IsReferenceData)
            {
                // The field is found by its InternalName, "IsReferenceData", so a reference-data
                // type without that field fails with a message.
                Field referenceDataField = fields.FirstOrDefault(f => f.InternalName == "IsReferenceData");

                if (referenceDataField == null)
                {
                    string errorMessageMissingReferenceDataFieldValue = $"No reference data field found for metadata type with id {metadataType.Id}";
                    errorMessages.Add(errorMessageMissingReferenceDataFieldValue);
                    return;
                }

                FieldValue referenceDataFieldValue = FieldValueFactory.Create(metadataType, referenceDataField, isReferenceData, null, null, user.Id);

                fieldValueCollection.AddOrUpdate(referenceDataFieldValue, user.Id);
            }

        }

        /// <summary>
        /// Load the metadata instance parents
        /// </summary>
        /// <param name="metadataInstance"></param>
        /// <param name="userDomainRoleMetadataRights"></param>
        private Dictionary<int, List<MetadataInstance>> GetMetadataInstanceParents(MetadataInstance metadataInstance, List<DomainRoleMetadataRights> userDomainRoleMetadataRights, User user, long domainId)
        {
            // Collects the parents of one instance as a dictionary from int keys to instance
            // lists, as returned by GetMetadataInstanceParentsWithLevel.
            Dictionary<int, List<MetadataInstance>> metadataInstanceHierarchy = new Dictionary<int, List<MetadataInstance>>();

            #region Get Hierarchy

            // The criteria limit the walk to the user's rights records and workflow-allowed
            // states, with the search direction set to ParentToChild and ActivateParentToChild
            // called as well.
            MetadataInstanceHierarchyCriteria criteria = new MetadataInstanceHierarchyCriteria();
            criteria.SearchDirection = AssociationHierarchySearchDirection.ParentToChild;
            criteria.DomainRoleMetadataRights = userDomainRoleMetadataRights;
            criteria.ActivateParentToChild();
            criteria.AllowedStateIds = _workflowEngine.GetAllowedState(user);

            // Get all roles
            var allRoles = _userRoleService.GetForUser(user.Id).Select(ur => (long)ur.RoleId).Distinct().ToList();

            // Builds the hierarchy node for this instance. The literal false is the last argument
            // of GetHierarchyForMetadataInstance.
            var metadataInstanceNode = _metadataInstanceHierarchyService.GetHierarchyForMetadataInstance(criteria, metadataInstance, false);

            // Expands the domain to every domain that shares a domain group with it, so parents
            // stored in related domains can also be returned.
            var domainIdsToCheck = _domainInDomainGroupService.GetAllDomainsAcrossDomainGroups(domainId);

            // The final parent set is limited by the expanded domains, the rights records and the
            // user's distinct role ids.
            metadataInstanceHierarchy = _metadataInstanceHierarchyService.GetMetadataInstanceParentsWithLevel(metadataInstanceNode, domainIdsToCheck.ToList(), userDomainRoleMetadataRights, allRoles);
            #endregion

            return metadataInstanceHierarchy;
        }

        /// <summary>
        /// Runs the paged list query for the type, turns the returned rows into instance and domain
        /// pairs, and wraps them in limited-mode API models with the total count and page count.
        /// </summary>
        private ApiMetadataListModel LoadMetadataListModel(long userId, MetadataType metadataType, ILanguage language, int page)
        {
            var user = _userService.GetById(userId, false);

            // The query parameters carry the domains the user may read for this type, the
            // workflow-allowed states, and the skip and take values.
            MetadataInstanceListForApiParameters parameters = this.GenerateParametersForStoredProcedure(user, (long)metadataType.Id, page);

            MetadataInstancesList result = _metadataInstanceService.GetMetadataListForApi(parameters);

            ApiMetadataTypeModel viewMetadataType = new ApiMetadataTypeModel();
            // The type summary is serialized in Limited mode, and false is passed as the last
            // argument of Load.
            viewMetadataType.Load(metadataType, language, ApiSerializePropertyModeEnum.Limited, false);

            // The query returns rows, not entities, so the ids in those rows are resolved into
            // loaded instances and domains here.
            var metadataAndDomainFromStoredProcedure = this.LoadMetadataAndDomainFromStoredProcedureResult(result);

            List<ApiMetadataModel> listMetadataSearch = new List<ApiMetadataModel>();

            foreach (var item in metadataAndDomainFromStoredProcedure)
            {
                var metadata = item.Key;
                var domain = item.Value;

                ApiMetadataModel ApiMetadataModel = new ApiMetadataModel();
                // Each instance is serialized in Limited mode with its domain and tags. Instances
                // or domains that could not be resolved were dropped earlier and do not appear.
                ApiMetadataModel.Load(metadata, domain, language, ApiSerializePropertyModeEnum.Limited, _tagAssignmentManagementService);
                listMetadataSearch.Add(ApiMetadataModel);
            }

            // NumberOfPages is computed by GetNumberOfPages from the result count, and the Get
            // action checks NumberOfMetadata for its out-of-range rule.
            ApiMetadataListModel metadataList = new ApiMetadataListModel()
            {
                MetadataType = viewMetadataType,
                NumberOfMetadata = result.NumberOfResults,
                NumberOfPages = GetNumberOfPages(result.NumberOfResults),
                MetadataList = listMetadataSearch
            };

            return metadataList;
        }

        private MetadataInstanceListForApiParameters GenerateParametersForStoredProcedure(User user, long metadataTypeId, int page)
        {
            var userDomainRoleMetadataRights = this.GetDomainRoleMetadataRightsForUser(user);
            // A domain is included only if the user has a rights record with AllowRead for this
            // type in that domain, with duplicates removed. Edit rights alone do not make a domain
            // readable here.
            var domainIds = userDomainRoleMetadataRights.Where(drmr => drmr.MetadataTypeId == metadataTypeId && drmr.AllowRead).Select(drmr => (long)drmr.DomainId).Distinct().ToList();
            var stateIds = _workflowEngine.GetAllowedState(user).ToList();

            // Page size is fixed at 50. Example: page=3 gives rowsToSkip = 50 × (3 − 1) = 100 and
            // Take = 50, so rows 101 to 150 are returned. Page 1 skips nothing.
            int pageSize = 50;
            int rowsToSkip = pageSize * (page - 1);

            MetadataInstanceListForApiParameters parameters = new MetadataInstanceListForApiParameters()
            {
                MetadataTypeId = metadataTypeId,
                DomainIds = domainIds,
                StateIds = stateIds,
                Skip = rowsToSkip,
                Take = pageSize,
            };
            return parameters;
        }

        /// <summary>
        /// Reads MetadataId and DomainId from each returned DataRow into an id-to-domain map, then
        /// resolves the map into entities.
        /// </summary>
        private Dictionary<MetadataInstance, Domain> LoadMetadataAndDomainFromStoredProcedureResult(MetadataInstancesList result)
        {
            Dictionary<long, long> dicMetadataIdWithDomainId = new Dictionary<long, long>();

            // Records
            foreach (System.Data.DataRow record in result.Results)
            {
                // Columns are found by name for each row, so the row layout may put MetadataId and
                // DomainId in any position.
                DataColumn metadataIdColumn = null, domainIdColumn = null;

                System.Data.DataColumnCollection columns = record.Table.Columns;
                foreach (DataColumn col in columns)
                {
                    // First check the columns to find Metadata ID field
                    if (col.ColumnName == "MetadataId")
                    {
                        metadataIdColumn = col;
                    }

                    // Then check the columns to find Domain ID
                    if (col.ColumnName == "DomainId")
                    {
                        domainIdColumn = col;
                    }
                }

                // The values are read through their text form and parsed, which accepts any
                // numeric column type the query returns. Text that is not a number makes
                // long.Parse throw.
                string recordMetadataIdAsString = record[metadataIdColumn.Ordinal].ToString();
                string recordDomainIdAsString = record[domainIdColumn.Ordinal].ToString();

                long metadataId = long.Parse(recordMetadataIdAsString);
                long domainId = long.Parse(recordDomainIdAsString);
                // When the same MetadataId appears in several rows, the first row's DomainId is
                // kept and the later rows are ignored.
                if (!dicMetadataIdWithDomainId.ContainsKey(metadataId))
                {
                    dicMetadataIdWithDomainId.Add(metadataId, domainId);
                }
            }

            return this.LoadMetadataAndDomainAssociated(dicMetadataIdWithDomainId);
        }
        /// <summary>
        /// Loads all the instances in one call, and the domains by filtering GetAll, then pairs
        /// each instance with its domain, logging and skipping any id that could not be resolved.
        /// </summary>
        private Dictionary<MetadataInstance, Domain> LoadMetadataAndDomainAssociated(Dictionary<long, long> dicMetadataIdWithDomainId)
        {
            var metadataIds = dicMetadataIdWithDomainId.Keys.ToList();
            var domainIds = dicMetadataIdWithDomainId.Values.Distinct().ToList();

            // One bulk load for all ids. The literal true is the second argument of
            // GetByIdsFromDataBase.
            var metadataInstances = _metadataInstanceService.GetByIdsFromDataBase(metadataIds, true);
            // Domains are taken by filtering the full result of GetAll, not looked up one by one.
            var domainList = _domainService.GetAll().Where(d => domainIds.Contains((long)d.Id)).ToList();

            Dictionary<MetadataInstance, Domain> dicMetaDataDomain = new Dictionary<MetadataInstance, Domain>();

            // Each pair is checked in two steps: the instance first, then its domain. Each step
            // logs its own error when it finds nothing.
            foreach (var item in dicMetadataIdWithDomainId)
            {
                MetadataInstance metadata = metadataInstances.FirstOrDefault(m => (long)m.Id == item.Key);
                if (metadata != null)
                {
                    var domain = domainList.FirstOrDefault(d => (long)d.Id == item.Value);
                    if (domain != null)
                    {
                        // The result dictionary is keyed by the MetadataInstance object.
                        dicMetaDataDomain.Add(metadata, domain);
                    }
                    else
                    {
                        Logger.Error($"[LoadMetadataAndDomainAssociated]Unable to resolve domain for id {item.Value}");
                    }
                }
                else
                {
                    Logger.Error($"[LoadMetadataAndDomainAssociated]Unable to resolve metadata for id {item.Key}");
                }
            }

            return dicMetaDataDomain;
        }

        #endregion
    }
}
