/*
 * Exposes a versioned REST API that reads, creates and updates metadata instances, their file
 * attachments and their associations for the user resolved from an API access token. Each action
 * runs the same chain of checks: token, then language, then access to the metadata type or
 * instance. The first check that fails returns its own status code and messages, and any exception
 * is logged and answered with a 500. Writes pass through CheckMetadataEdition, which checks the
 * domain and per-field rights, and then through SaveMetadataWithFieldValues, which builds field
 * values, merges them, checks for composite-key duplicates, saves and applies autocomplete
 * associations. Listing builds stored-procedure parameters from the user's readable domains and
 * allowed states, then rebuilds instances and domains from the rows it gets back.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Collections.MetadataInstances;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.API;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.API;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.BLL.Api.Result;
using CalreVik.Front.UI.Areas.Api.Models;
using CalreVik.Front.UI.Areas.Api.Models.AssociationDefinition;
using CalreVik.Front.UI.Areas.Api.Models.Field;
using CalreVik.Front.UI.Areas.Api.Models.Metadata;
using CalreVik.Front.UI.Areas.Api.Models.MetadataType;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;

namespace CalreVik.Front.UI.Areas.Api.Controllers
{
    /// <summary>
    /// API allowing to manage metadata.
    /// </summary>
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("1.0")]
    [ApiController]
    [AllowAnonymous]
    public class MetadataController: ApiControllerBase
    {
        /// <summary>
        /// Also passed to the base constructor; the actions here reach user rights through base
        /// helpers such as GetDomainRoleMetadataRightsForUser.
        /// </summary>
        private readonly IUserRoleService _userRoleService;
        private readonly IUserSettingService _userSettingService;
        /// <summary>
        /// Evaluator handed to the association list builder and to ApiMetadataModel.LoadComplete
        /// when field values are rendered.
        /// </summary>
        private readonly IFieldValueEvaluator _fieldValueEvaluator;
        /// <summary>
        /// Built by the constructor rather than injected, and used only when a full metadata model
        /// is serialized in GetMetadataModelForResult.
        /// </summary>
        private readonly IDataTypeConversionManager _dataTypeConversionManager;
        /// <summary>
        /// Shared factory whose language and user context is set through SetContext before Create
        /// is called in SetFieldValueCollection, so values built afterwards carry that context.
        /// </summary>
        private readonly FieldValueFactory FieldValueFactory;

        /// <summary>Constructor.</summary>
        /// <param name="apiTokenManagementService">API tokens management service</param>
        /// <param name="userRoleService">User role service</param>
        /// <param name="userSettingService">User setting service</param>
        /// <param name="fieldValueEvaluator">Field value evaluator service</param>
        /// <param name="fieldValueFactory">FieldValueFactory object - Already instanciated</param>
        public MetadataController(IApiTokenManagementService apiTokenManagementService,
            IUserRoleService userRoleService, IUserSettingService userSettingService,
            IFieldValueEvaluator fieldValueEvaluator, FieldValueFactory fieldValueFactory)
            : base(apiTokenManagementService, userRoleService, userSettingService, fieldValueFactory, fieldValueEvaluator)
        {
            _userRoleService = userRoleService;
            _userSettingService = userSettingService;
            _fieldValueEvaluator = fieldValueEvaluator;
            // A new converter is created for each controller instance; it does not come from the
            // constructor arguments.
            _dataTypeConversionManager = new DataTypeConversionManager();
            FieldValueFactory = fieldValueFactory;
        }

        /// <summary>List the metadata instances of a metadata type</summary>
        /// <param name="language"><i>Optional.</i> The wished translation</param>
        /// <param name="metadataTypeId">Id of the targeted metadata type</param>
        /// <param name="page"><i>Optional.</i> The wished page</param>
        /// <returns>Result with several metadata instances</returns>
        [HttpGet]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(StatusCodes.Status403Forbidden)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status500InternalServerError)]
        public ActionResult Get(string language, long metadataTypeId, int page = 1)
        {
            // The steps run in a fixed order (token, language, lower page bound, type access,
            // load), and the first failing step decides the response.
            try
            {
                // Listing is a read in a read context; the write actions use WRITE for both
                // values.
                ApiAction action = ApiAction.READ;
                ApiContextAction context = ApiContextAction.READ;
                CheckTokenResult checkTokenResult = CheckAccessToken(action, context);

                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);
                }

                CheckLanguageResult checkResult = CheckLanguageParameter(language);
                if (checkResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkResult.CodeResponse, checkResult.Messages);
                }

                // Pages start at 1, so 0 or a negative page is rejected before any query runs; the
                // upper bound is only known after loading.
                if (page <1)
                {
                    string msg = "(the lowest value is 1)";
                    return ManageOutOfRangePage(msg);
                }

                // UserId.Value is read without a null check, which relies on a successful token
                // check always carrying a user id.
                CheckMetadataTypeResult resultTypeCheckAccess = CheckMetadataTypeAccess(metadataTypeId, checkTokenResult.UserId.Value);
                if(resultTypeCheckAccess.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)resultTypeCheckAccess.CodeResponse, resultTypeCheckAccess.Messages);
                }

                MetadataType metadataType = resultTypeCheckAccess.MetadataType;

                ApiMetadataListModel result = LoadMetadataListModel(checkTokenResult.UserId.Value, metadataType, checkResult.Language, page);
                // A page above 1 whose NumberOfMetadata comes back as zero is reported as out of
                // range, while page 1 with no results is returned as an empty list.
                if(page > 1 && result.NumberOfMetadata == 0)
                {
                    return ManageOutOfRangePage("");
                }

                return new JsonResult(result);
            }
            catch (Exception ex)
            {
                // The exception message is written to the log and also returned as the body of the
                // 500 response.
                string strError = $"Error occurred while listing metadata instances for api - Message : {ex.Message}";
                Logger.Error(strError);

                return StatusCode((int)HttpStatusCode.InternalServerError, strError);
            }
        }

        /// <summary>Get metadata details</summary>
        /// <param name="language"><i>Optional.</i> The wished translation</param>
        /// <param name="metadataId">Id of the targeted metadata instance</param>
        /// <returns>Result instance with metadata's fields</returns>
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
                ApiAction action = ApiAction.READ;
                ApiContextAction context = ApiContextAction.READ;
                // Unlike the list action, this one passes the instance id to the token check.
                CheckTokenResult checkTokenResult = CheckAccessToken(action, context, metadataId);

                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);
                }

                CheckLanguageResult checkLanguageResult = CheckLanguageParameter(language);
                if (checkLanguageResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);
                }

                CheckMetadataResult checkResult = CheckMetadataAccess(metadataId, checkTokenResult.UserId.Value);
                if(checkResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkResult.CodeResponse, checkResult.Messages);
                }

                MetadataInstance metadataInstance = checkResult.MetadataInstance;

                // The user and rights are loaded once here and reused for the parent lookup below.
                User user = UserService.GetById(checkTokenResult.UserId.Value) as User;
                List<DomainRoleMetadataRights> rights = GetDomainRoleMetadataRightsForUser(user);

                //we need to known if registered type is a child type to search parent items if needed
                List<Field> parentfieldsForMetadataType = FieldService.GetAllForMetadataTypeId(metadataInstance.MetadataTypeId.Value).Where(f => f.DataType.IsParentReferenceField()).ToList();
                // Stays empty when the type has no parent reference field, so the model is built
                // without parents and the instance's associations are not searched.
                Dictionary<int, List<MetadataInstance>> parents = new Dictionary<int, List<MetadataInstance>>();
                if (parentfieldsForMetadataType.Any())
                {
                    //get parents items from current metadata association after their ids
                    parents = GetMetadataInstanceParents(metadataInstance, rights, user, checkResult.DomainId.Value);
                }

                // The domain comes from the access check, and the parents and parent fields found
                // above are passed on for serialization.
                ApiMetadataModel result = GetMetadataModelForResult(metadataInstance, checkResult.Domain, user, checkLanguageResult.Language, parents, parentfieldsForMetadataType);

                return new JsonResult(result);
            }
            catch (Exception ex)
            {
                string strError = $"Error occurred while getting metadata instance details for api - Message : {ex.Message}";
                Logger.Error(strError);

                return StatusCode((int)HttpStatusCode.InternalServerError, strError);
            }
        }

        /// <summary>Download providing the given file attachment field</summary>
        /// <param name="metadataId">Id of the targeted metadata instance</param>
        /// <param name="fieldId">Id of the targeted field</param>
        /// <returns>Result with providing the given file attachment field</returns>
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
                ApiAction action = ApiAction.READ;
                ApiContextAction context = ApiContextAction.READ;
                // The instance id takes part in the token check, as in the other per-instance
                // actions.
                CheckTokenResult checkTokenResult = CheckAccessToken(action, context, metadataId);

                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);
                }
                
                CheckMetadataResult checkResult = CheckMetadataAccess(metadataId, checkTokenResult.UserId.Value);
                if (checkResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkResult.CodeResponse, checkResult.Messages);
                }

                MetadataInstance metadataInstance = checkResult.MetadataInstance;
                // The read variant of the field check is used because forEdition keeps its default
                // of false. Its result, including its code and messages, goes to GetAttachedFile
                // unchanged.
                CheckFieldResult checkField = CheckFieldAccessForMetadata(fieldId, metadataInstance.MetadataTypeId.Value, checkResult.DomainId.Value, checkTokenResult.UserId.Value);

                return GetAttachedFile(metadataInstance.FieldValues, checkField);
            }
            catch (Exception ex)
            {
                string strError = $"Error occurred while the file attachment download for api - Message : {ex.Message}";
                Logger.Error(strError);

                return StatusCode((int)HttpStatusCode.InternalServerError, strError);
            }
        }

        /// <summary>get association instances from metadata</summary>
        /// <param name="language"><i>Optional.</i> The wished translation</param>
        /// <param name="metadataId">Id of the targeted metadata instance</param>
        /// <param name="page"><i>Optional.</i> The wished page</param>
        /// <returns>Result with several association instances</returns>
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
                ApiAction action = ApiAction.READ;
                ApiContextAction context = ApiContextAction.READ;
                CheckTokenResult checkTokenResult = CheckAccessToken(action, context, metadataId);

                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);
                }

                User user = UserService.GetById(checkTokenResult.UserId.Value) as User;

                CheckLanguageResult checkLanguageResult = CheckLanguageParameter(language);
                if (checkLanguageResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);
                }

                CheckMetadataResult metadataCheckResult = CheckMetadataAccess(metadataId, checkTokenResult.UserId.Value);
                if (metadataCheckResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)metadataCheckResult.CodeResponse, metadataCheckResult.Messages);
                }

                // Associations are searched for this single metadata id, and deleted ones are
                // dropped before the per-user filtering and paging.
                IList<AssociationInstance> instances = AssociationInstanceSearchService.GetByMetadataIds(new List<long> { metadataId });
                List<AssociationInstance> allowedInstances = instances.Where(a => !a.IsDeleted).ToList();

                // The helper filters the associations by the user's rights, serializes them in
                // COMPLETE mode and applies the requested page.
                ApiAssociationListModel resultAssociationList = GetAllowedAssociationInstancesForUserFromAssociationInstances(allowedInstances, user,
                    checkLanguageResult.Language, _fieldValueEvaluator, ApiSerializePropertyModeEnum.COMPLETE, page);

                ApiMetadataWithAssociationListModel result = ApiMetadataWithAssociationListModel.CopyToApiMetadataWithAssociationListModel(resultAssociationList);

                // The page is checked after loading because the page count comes from the result.
                // With zero pages, any page from 1 upward passes. For example, with NumberOfPages
                // 3, page 4 is rejected with "must be between 1 and 3".
                if (page < 1 || (page > result.NumberOfPages && result.NumberOfPages>0))
                {
                    string msg = $"(must be between 1 and {result.NumberOfPages})";
                    return ManageOutOfRangePage(msg);
                }

                // The instance id is set on the copied model before it is serialized.
                result.MetadataInstanceId = metadataId;

                return new JsonResult(result);
            }
            catch (Exception ex)
            {
                string strError = $"Error occurred while the listing of association instances from metadata for api - Message : {ex.Message}";
                Logger.Error(strError);

                return StatusCode((int)HttpStatusCode.InternalServerError, strError);
            }
        }

        /// <summary>Create a metadata instance</summary>
        /// <param name="language"><i>Optional.</i> The wished translation</param>
        /// <param name="metadataTypeId">Id of the targeted metadata type</param>
        /// <param name="metadataModel">The metadata model containing all the informations</param>
        /// <param name="forceSave"><i>Optional.</i> If true, avoid continuing saving even if duplicated is detected</param>
        /// <returns>The created instance</returns>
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
                ApiAction action = ApiAction.WRITE;
                ApiContextAction context = ApiContextAction.WRITE;
                // The instance does not exist yet, so the token check receives null instead of an
                // id.
                CheckTokenResult checkTokenResult = CheckAccessToken(action, context, null);

                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);
                }
                
                // Resolves the acting user id; if this throws, the catch below turns it into a
                // 500.
                long userId = checkTokenResult.UserId.GetValueOrThrow("Unable to resolve acting user");
                User user = UserService.GetById(userId) as User;

                CheckLanguageResult checkLanguageResult = CheckLanguageParameter(language);
                if (checkLanguageResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);
                }

                CheckMetadataTypeResult resultTypeCheckAccess = CheckMetadataTypeAccess(metadataTypeId, checkTokenResult.UserId.Value);
                if (resultTypeCheckAccess.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)resultTypeCheckAccess.CodeResponse, resultTypeCheckAccess.Messages);
                }

                // Only fields in visible categories take part in validating and saving, so a
                // posted field from a hidden category is rejected by CheckMetadataEdition as not
                // belonging to the type (400).
                List<long?> allCategorieVisibleIds = FieldCategoryService.GetAll().Where(fc => fc.IsVisible).Select(fc => fc.Id).ToList();
                List<Field> allFieldsForType = FieldService.GetAllForMetadataTypeId(resultTypeCheckAccess.MetadataTypeId.Value).
                    Where(f => allCategorieVisibleIds.Contains(f.FieldCategoryId)).ToList();

                // A fresh, unsaved instance. Its IsNew state makes CheckMetadataEdition require
                // edit rights on every mandatory field.
                MetadataInstance metadataInstance = new MetadataInstance(TranslationContext, FieldService, MetadataTypeService, StateService, DomainService);
                metadataInstance.MetadataTypeId = resultTypeCheckAccess.MetadataTypeId;

                CheckMetadataResult checkResult = CheckMetadataEdition(metadataModel, metadataInstance, allFieldsForType, user, checkLanguageResult.Language);
                // The edition check signals failure through a non-empty message list, and its
                // status code then becomes the response.
                if(checkResult.Messages.Any())
                {
                    return StatusCode((int)checkResult.CodeResponse, checkResult.Messages);
                }

                metadataInstance.CreationUserId = userId;

                List<string> errorMessages = new List<string>();
                // errorMessages is filled by the save pipeline. When the result is not AddSuccess,
                // it is returned as the body with CodeResult, which is 422 for field or save
                // errors and 409 for a composite-key duplicate.
                MetadataInstanceResult result = SaveMetadataWithFieldValues(metadataModel, metadataInstance, resultTypeCheckAccess.MetadataType, allFieldsForType, checkLanguageResult.Language, user, forceSave, errorMessages);
                if(result.Result == MetadataInstanceResultEnum.AddSuccess)
                {
                    // The created instance is serialized with no parent data, unlike the details
                    // action.
                    ApiMetadataModel apiMetadataModel = GetMetadataModelForResult(metadataInstance, checkResult.Domain, user, checkLanguageResult.Language, 
                                                                                  new Dictionary<int, List<MetadataInstance>>(), new List<Field>());
                    return new JsonResult(apiMetadataModel);
                }

                return StatusCode((int)result.CodeResult, errorMessages);
            }
            catch (Exception ex)
            {
                string strError = $"Error occurred while the metadata instance creation api - Message : {ex.Message}";
                Logger.Error(strError);

                return StatusCode((int)HttpStatusCode.InternalServerError, strError);
            }
        }
        
        /// <summary>Upload a file providing the given file attachment field</summary>
        /// <param name="metadataId">Id of the targeted metadata instance</param>
        /// <param name="fieldId">Id of the targeted field</param>
        /// <param name="file">The file provided</param>
        /// <returns>Result with the status of the upload</returns>
        [HttpPost]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(StatusCodes.Status403Forbidden)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status415UnsupportedMediaType)]
        [ProducesResponseType(StatusCodes.Status500InternalServerError)]
        [Route("{metadataId}/fileAttachment")]
        public ActionResult UploadFileAttachment(long metadataId, long fieldId, IFormFile file)
        {
            try
            {
                ApiAction action = ApiAction.WRITE;
                ApiContextAction context = ApiContextAction.WRITE;
                CheckTokenResult checkTokenResult = CheckAccessToken(action, context, metadataId);

                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);
                }

                // The id of the acting user, used later as the updating user when the instance is
                // saved.
                long userId = checkTokenResult.UserId.GetValueOrThrow("Unable to resolve acting user");

                CheckMetadataResult metadataCheckResult = CheckMetadataAccess(metadataId, checkTokenResult.UserId.Value);
                if (metadataCheckResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)metadataCheckResult.CodeResponse, metadataCheckResult.Messages);
                }

                // forEdition makes the field check require edition rights instead of read rights,
                // and its failure is returned before any file is read.
                CheckFieldResult checkField = CheckFieldAccessForMetadata(fieldId, metadataCheckResult.MetadataInstance.MetadataTypeId.Value, 
                    metadataCheckResult.DomainId.Value, checkTokenResult.UserId.Value, forEdition: true);

                if (checkField.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkField.CodeResponse, checkField.Messages);
                }

                MetadataInstance metadataInstance = metadataCheckResult.MetadataInstance;

                // A non-null result from the upload helper is returned as is and the instance is
                // not saved; null lets the method go on to save.
                ActionResult resultOfUploadFile = UploadAttachedFile(file, checkField.Field, metadataInstance.FieldValues, 
                    metadataInstance.FieldAssociableElement, checkTokenResult.UserId.Value);

                if (resultOfUploadFile != null)
                {
                    return resultOfUploadFile;
                }

                // The save uses the default language rather than a request parameter, the source
                // label "API", and forceSave set to true.
                long languageId = LanguageService.GetDefaultLanguageId();
                MetadataInstanceResult resultUpdate = MetadataInstanceManagementService.Update(metadataInstance, languageId, "API", userId, forceSave: true);

                if (resultUpdate.Result == MetadataInstanceResultEnum.UpdateSuccess)
                {
                    string msg = "File uploaded";
                    return StatusCode((int)HttpStatusCode.OK, new List<string> { msg });
                }

                // Any update result other than UpdateSuccess becomes an exception, so the catch
                // reports it as a 500 with this message.
                throw new Exception($"Error occurred while saving the metadata instance with Id {metadataId}");
            }
            catch (Exception ex)
            {
                string strError = $"Error occurred while the file attachment upload for api - Message : {ex.Message}";
                Logger.Error(strError);

                return StatusCode((int)HttpStatusCode.InternalServerError, strError);
            }
        }

        /// <summary>update a metadata instance</summary>
        /// <param name="language"><i>Optional.</i> The wished translation</param>
        /// <param name="metadataId">Id of the targeted metadata instance</param>
        /// <param name="metadataModel">The metadata model containing the informations</param>
        /// <param name="forceSave"><i>Optional.</i> If true, avoid continuing saving even if duplicated is detected</param>
        /// <returns>The metadata instance</returns>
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
                ApiAction action = ApiAction.WRITE;
                ApiContextAction context = ApiContextAction.WRITE;
                CheckTokenResult checkTokenResult = CheckAccessToken(action, context, metadataId);

                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);
                }

                long userId = checkTokenResult.UserId.GetValueOrThrow("Unable to resolve acting user");
                User user = UserService.GetById(userId) as User;

                CheckLanguageResult checkLanguageResult = CheckLanguageParameter(language);
                if (checkLanguageResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkLanguageResult.CodeResponse, checkLanguageResult.Messages);
                }

                CheckMetadataResult checkMetadataResult = CheckMetadataAccess(metadataId, checkTokenResult.UserId.Value);
                if (checkMetadataResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkMetadataResult.CodeResponse, checkMetadataResult.Messages);
                }

                // Same visible-category filtering as creation, applied to the type of the stored
                // instance.
                List<long?> allCategorieVisibleIds = FieldCategoryService.GetAll().Where(fc => fc.IsVisible).Select(fc => fc.Id).ToList();
                List<Field> allFieldsForType = FieldService.GetAllForMetadataTypeId(checkMetadataResult.MetadataInstance.MetadataTypeId.Value).
                    Where(f => allCategorieVisibleIds.Contains(f.FieldCategoryId)).ToList();

                // The loaded instance is not new, so the mandatory-field rights rule is skipped
                // and only the posted fields are checked against edit rights.
                CheckMetadataResult checkResult = CheckMetadataEdition(metadataModel, checkMetadataResult.MetadataInstance, allFieldsForType, user, checkLanguageResult.Language);
                if (checkResult.Messages.Any())
                {
                    return StatusCode((int)checkResult.CodeResponse, checkResult.Messages);
                }

                // CheckMetadataEdition returns the same instance it received, so this is the
                // instance loaded by the access check.
                MetadataInstance metadataInstance = checkResult.MetadataInstance;
                metadataInstance.UpdateUserId = userId;

                List<string> errorMessages = new List<string>();
                // The type comes from the instance itself, since no separate type check runs for
                // updates.
                MetadataInstanceResult result = SaveMetadataWithFieldValues(metadataModel, metadataInstance, metadataInstance.MetadataType, allFieldsForType, checkLanguageResult.Language, user, forceSave, errorMessages);
                if (result.Result == MetadataInstanceResultEnum.UpdateSuccess)
                {
                    ApiMetadataModel apiMetadataModel = GetMetadataModelForResult(metadataInstance, checkResult.Domain, user, checkLanguageResult.Language, 
                                                                                  new Dictionary<int, List<MetadataInstance>>(), new List<Field>());
                    return new JsonResult(apiMetadataModel);
                }

                return StatusCode((int)result.CodeResult, errorMessages);
            }
            catch (Exception ex)
            {
                string strError = $"Error occurred while the metadata instance update from api - Message : {ex.Message}";
                Logger.Error(strError);

                return StatusCode((int)HttpStatusCode.InternalServerError, strError);
            }
        }

        #region Private methods        
        /// <summary>
        /// Checks a posted model in a fixed order and keeps the first failure: a missing or deleted
        /// domain (404), a domain where the user holds no right (403), posted fields outside the
        /// type (400), internal fields (422), a creation without edit rights on every mandatory
        /// field (403), and posted fields the user may not edit (403). If all of these pass,
        /// CheckPostedFields checks the content.
        /// </summary>
        private CheckMetadataResult CheckMetadataEdition(ApiPostMetadataModel metadataModel, MetadataInstance metadataInstance, List<Field> allFieldsForType, User user, ILanguage language)
        {
            HttpStatusCode httpStatusCode = HttpStatusCode.OK;
            List<string> messages = new List<string>();

            List<DomainRoleMetadataRights> rolesAndRights = GetDomainRoleMetadataRightsForUser(user);
            Domain domain = DomainService.GetById(metadataModel.DomainId, true, false);
            // Domains where the user holds any right for any type; the type and field category are
            // only taken into account further down.
            List<long> allowedDomainIds = rolesAndRights.Select(drmr => drmr.DomainId.Value).Distinct().ToList();

            if (domain == null || domain.IsDeleted)
            {
                string msg = $"Domain not found with id {metadataModel.DomainId}";
                messages.Add(msg);
                httpStatusCode = HttpStatusCode.NotFound;
            }
            else if (!allowedDomainIds.Any(d => d == domain.Id))
            {
                string msg = $"Access denied for domain with id {metadataModel.DomainId}";
                messages.Add(msg);
                httpStatusCode = HttpStatusCode.Forbidden;
            }
            else
            {
                // Fields in the category named "Internal" are left out of the mandatory and
                // editable sets, and posting them is rejected.
                long internalFieldCategoryId = FieldCategoryService.GetByName("Internal").Id.Value;

                //Get all fields for metadata type
                List<long?> allFieldIdsForType = allFieldsForType.Select(f => f.Id).ToList();
                //Get Domain field
                Field domainField = allFieldsForType.FirstOrDefault(f => f.IsDomainIdField);
                //Get list of mandatory field ids
                List<long> mandatoryFieldIdsForType = allFieldsForType.Where(f => f.IsMandatory && f.FieldCategoryId!=internalFieldCategoryId).Select(f => f.Id.Value).ToList();

                // Ids of the type's internal fields, used to reject any posted value that targets
                // one of them.
                List<long> internalFieldForMetadataType = allFieldsForType.Where(f => f.FieldCategoryId==internalFieldCategoryId).Select(f => f.Id.Value).ToList();
                
                // Rights of the user that match both this instance's type and the posted domain.
                List<DomainRoleMetadataRights> allDomainMetadataRightsForMetadataTypeAndDomain = rolesAndRights.Where(drmr => drmr.MetadataTypeId == metadataInstance.MetadataTypeId.Value && drmr.DomainId == domain.Id).ToList();
                // A field is editable when it is not internal and a matching right on its category
                // either allows extended edition, or allows edition while the field does not
                // require extended edition. For example, a field requiring extended edition whose
                // category has only AllowEdition is not editable.
                List<long> fieldIdsEditableForUser = allFieldsForType.Where(f => f.FieldCategoryId != internalFieldCategoryId 
                    && (allDomainMetadataRightsForMetadataTypeAndDomain.Any(drmr => drmr.FieldCategoryId == f.FieldCategoryId && drmr.AllowExtendedEdition)
                    || (!f.RequireExtendedEdition && allDomainMetadataRightsForMetadataTypeAndDomain.Any(drmr => drmr.FieldCategoryId == f.FieldCategoryId && drmr.AllowEdition)))).Select(f => f.Id.Value).ToList();

                //Get all field ids posted
                List<long> fieldIdsPosted = metadataModel.FieldValues.Select(fv => fv.FieldId.Value).ToList();

                //Fields posted that do not correspond to metadata type -> Error system (BadRequest)
                if (fieldIdsPosted.Any(f => !allFieldIdsForType.Contains(f)))
                {
                    // Lists every unknown field id in the message, joined by commas.
                    List<long> unknownFields = fieldIdsPosted.Where(f => !allFieldIdsForType.Contains(f)).ToList();
                    string strFields = $"Some fields posted do not match the metadata type with id {metadataInstance.MetadataTypeId.Value} - Fields : {string.Join(',', unknownFields)}";
                    messages.Add(strFields);
                    httpStatusCode = HttpStatusCode.BadRequest;
                }
                //Fields posted correspond to internal field - Impossible to modify
                else if (fieldIdsPosted.Any(f => internalFieldForMetadataType.Contains(f)))
                {
                    // Lists the posted internal field ids, joined by commas.
                    List<long> internalFields = fieldIdsPosted.Where(f => internalFieldForMetadataType.Contains(f)).ToList();
                    string msg = "Cannot edit internal field(s) - Fields : " + string.Join(',', internalFields);
                    messages.Add(msg);
                    httpStatusCode = HttpStatusCode.UnprocessableEntity;
                }
                //Fields posted correspond to a new metadata and there is at least one mandatory field missing
                else if (metadataInstance.IsNew && !mandatoryFieldIdsForType.All(f => fieldIdsEditableForUser.Contains(f)))
                {
                    // On creation, every mandatory field must be editable by the user, whether or
                    // not it was posted.
                    string msg = $"Access denied for the creation of metadata type with Id {metadataInstance.MetadataTypeId.Value}";
                    messages.Add(msg);
                    httpStatusCode = HttpStatusCode.Forbidden;
                }
                //Fields posted for update and at least one is not allowed to the user for posting
                else if (!fieldIdsPosted.All(f => fieldIdsEditableForUser.Contains(f)))
                {
                    // Lists each posted field id the user may not edit.
                    List<long> restrictedFields = fieldIdsPosted.Where(f => !fieldIdsEditableForUser.Contains(f)).ToList();
                    string msg = "Access denied for the edition of field(s) : " + string.Join(',', restrictedFields);
                    messages.Add(msg);
                    httpStatusCode = HttpStatusCode.Forbidden;
                }
                else
                {
                    // Reached only when all rights and structure checks pass; its code and
                    // messages replace the OK defaults.
                    CheckElementResult result = CheckPostedFields(mandatoryFieldIdsForType, metadataModel.FieldValues, metadataInstance.FieldValues, language, metadataInstance.IsNew);

                    httpStatusCode = result.CodeResponse;
                    messages = result.Messages;
                }
            }

            // Built even on failure. Domain may be null when it was not found, and DomainId is
            // always the posted id.
            CheckMetadataResult returnValue = new CheckMetadataResult
            {
                CodeResponse = httpStatusCode,
                Messages = messages,
                MetadataInstance = metadataInstance,
                MetadataInstanceId = metadataInstance.Id,
                Domain = domain,
                DomainId = metadataModel.DomainId
            };

            return returnValue;
        }

        /// <summary>
        /// Builds the full COMPLETE-mode model. The time zone setting, the default language and the
        /// user's rights are loaded again on each call.
        /// </summary>
        private ApiMetadataModel GetMetadataModelForResult(MetadataInstance metadataInstance, Domain domain, User user, ILanguage language, Dictionary<int, List<MetadataInstance>> parents, List<Field> parentfieldsForMetadataType)
        {
            ISettingDefinition settingDefinitionTimeZone = GetSettingDefinitionTimeZone();
            Language defaultLanguage = LanguageService.GetDefaultLanguage();

            List<DomainRoleMetadataRights> domainRoleMetadataRightsForUser = GetDomainRoleMetadataRightsForUser(user);

            ApiMetadataModel apiMetadataModel = new ApiMetadataModel();
            // The user id is read with .Value, so the user passed in must have an id.
            apiMetadataModel.LoadComplete(metadataInstance, user.Id.Value, domain, language, defaultLanguage, ApiSerializePropertyModeEnum.COMPLETE, TagAssignmentManagementService, 
                                          UserService, _userSettingService, settingDefinitionTimeZone, _fieldValueEvaluator, _dataTypeConversionManager, parents, parentfieldsForMetadataType, domainRoleMetadataRightsForUser);

            return apiMetadataModel;
        }

        /// <summary>
        /// Builds the posted values into a separate collection, stops with 422 if any error was
        /// recorded, merges them into the instance, and stops with 409 on a composite-key
        /// duplicate. It then saves, sets CodeResult and applies autocomplete. The merge must come
        /// before the duplicate check because the key is computed from the instance's merged
        /// values.
        /// </summary>
        private MetadataInstanceResult SaveMetadataWithFieldValues(ApiPostMetadataModel metadataModel, MetadataInstance metadataInstance, MetadataType metadataType, List<Field> fieldsForType, ILanguage language, User user, bool forceSave, List<string> errorMessages)
        {
            FieldValueCollection fieldValueCollection = new FieldValueCollection(FieldService, metadataType);

            // SetFieldValueCollection calls SetContext again with the same language and user
            // before building values.
            FieldValueFactory.SetContext(language, user);

            // The user's roles and domains are passed to value conversion here and to autocomplete
            // later.
            List<RoleAndDomain> rights = UserSecurityService.GetOwnedRoleAndDomains(user).ToList();

            SetFieldValueCollection(metadataType, fieldValueCollection, language, metadataModel.FieldValues, fieldsForType, user, metadataModel.DomainId, metadataModel.IsReferenceData, metadataInstance.IsNew, rights, errorMessages);

            // Any message recorded while building values stops the save before the merge, leaving
            // the instance's own values unchanged.
            if (errorMessages.Any())
            {
                return new MetadataInstanceResult { Result = MetadataInstanceResultEnum.Error, CodeResult = HttpStatusCode.UnprocessableEntity };
            }

            //Merge
            metadataInstance.FieldValues.MergeFromCollection(fieldValueCollection);

            //Check metadata composite key
            if (CheckMetadataDuplicated(metadataInstance, forceSave, errorMessages))
            {
                return new MetadataInstanceResult { Result = MetadataInstanceResultEnum.AlreadyExist, CodeResult = HttpStatusCode.Conflict };
            }

            // Duplicates were already handled above when forceSave is false; the flag is still
            // passed on to the management service.
            MetadataInstanceResult result = MetadataInstanceManagementService.Update(metadataInstance, language.Id.Value, "API", user.Id.Value, forceSave);

            // Only this method sets CodeResult. Callers compare Result to AddSuccess (create) or
            // UpdateSuccess (update), and otherwise return CodeResult with errorMessages.
            if (result.OnError)
            {
                // The generic message joins any earlier ones in the list returned to the caller.
                errorMessages.Add("Error occurred while saving metadata instance");
                result.CodeResult = HttpStatusCode.UnprocessableEntity;
            }
            else
            {
                result.CodeResult = HttpStatusCode.OK;
            }

            // Current associations are collected for autocomplete; this runs whether or not the
            // save reported an error.
            List<long> alreadyAssociatedMetadataIds = AssociationInstanceSearchService.GetAssociatedMetadataIdsForGivenMetadataId(metadataInstance);

            //apply autocomplete
            ApplyAutoComplete(metadataModel, metadataInstance, user, language, rights, alreadyAssociatedMetadataIds);

            return result;
        }

        /// <summary>
        /// Runs only for an instance that has an id. For each posted value whose field is a
        /// clear-string type with autocomplete enabled, it converts the client value to its server
        /// form and passes its string form, together with the ids already associated, to the
        /// autocomplete manager.
        /// </summary>
        private void ApplyAutoComplete(ApiPostMetadataModel metadataModel, MetadataInstance metadataInstance, User user, ILanguage language, List<RoleAndDomain> rights, List<long> alreadyAssociatedMetadataIds)
        {
            if (metadataInstance.Id.HasValue)
            {
                List<AssociationInstanceResult> associationInstanceResults = new List<AssociationInstanceResult>();

                foreach (ApiPostFieldValueModel fieldValueModel in metadataModel.FieldValues)
                {
                    //Check if this field is applyAutocomplete
                    Field field = FieldService.GetById(fieldValueModel.FieldId.Value);
                    // Each posted field is fetched again by id; fields of other data types, or
                    // with autocomplete off, are skipped.
                    if (field.DataType.IsClearString() && field.ApplyAutoComplete)
                    {
                        // value.ToString() below requires the conversion to return a non-null
                        // object.
                        object value = FieldValueTransformation.ClientToServer(field, fieldValueModel.Value, user, language.Id.Value, rights);

                        // Associations are built and saved with saveOnDatabase true and gathered in a list.
                        associationInstanceResults.AddRange(AutoCompleteAssociationManager.AutoCreateAssociationInstances(metadataInstance, alreadyAssociatedMetadataIds, value.ToString(),
                            user.Id.GetValueOrThrow("Unable to resolve acting user"), saveOnDatabase: true));
                    }
                }
            }
        }

        /// <summary>
        /// Returns true and adds a message when another instance shares the composite key.
        /// forceSave skips the check entirely, and a key that cannot be computed counts as no
        /// duplicate.
        /// </summary>
        private bool CheckMetadataDuplicated(MetadataInstance metadataInstance, bool forceSave, List<string> errorMessages)
        {
            if (forceSave)
            {
                return false;
            }

            // The key is computed from the instance's current, already merged, field values.
            CompositeKeyResult compositeKeyResult = CompositeKeyComputationService.ComputeKey(metadataInstance.FieldValues);
            if (!compositeKeyResult.ComputationSuccess)
            {
                return false;
            }

            // For a new instance every match counts; for an existing instance, its own record is
            // excluded from the matches.
            List<MetadataInstance> founded = MetadataInstanceSearchService.GetByCompositeKey(compositeKeyResult.HashedKey).Where(m => metadataInstance.IsNew ||m.Id != metadataInstance.Id).ToList();
            if (founded.Any())
            {
                List<MetadataInstance> duplicatedMetadataList = new List<MetadataInstance>();
                //New Metadata Instance
                if (metadataInstance.IsNew)
                {
                    duplicatedMetadataList = founded;
                }
                //Update => we need to compare other parent metadata, not the same previous parents
                else
                {
                    // On update, the matches are narrowed by the hierarchy service's parent
                    // comparison, and only the instances it returns count as duplicates.
                    duplicatedMetadataList = MetadataInstanceHierarchyService.CompareParentsBetweenMetadataInstances(metadataInstance, founded);
                }

                if (duplicatedMetadataList.Any())
                {
                    // The message gives the number of duplicates; for example, two matches give
                    // "cause 2 with same composite key".
                    string msg = $"Cannot create metadata cause {duplicatedMetadataList.Count} with same composite key detected";
                    errorMessages.Add(msg);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Combines the base field check with the user's domain rights. A right must match the
        /// field's type, the given domain and the field's category. For reading, AllowRead is
        /// enough, and a matching edit right also grants reading. For edition, AllowEdition is
        /// needed, or AllowExtendedEdition when the field requires extended edition.
        /// </summary>
        private CheckFieldResult CheckFieldAccessForMetadata(long fieldId, long typeId, long domainId, long userId, bool forEdition = false)
        {
            CheckFieldResult field = CheckFieldAccess(fieldId, typeId, forEdition);

            // Rights are checked only when the base check passed; otherwise its code and messages
            // are returned unchanged.
            if (field.CodeResponse == HttpStatusCode.OK)
            {
                Field entityField = field.Field;

                User user = UserService.GetById(userId, false, false) as User;
                bool isAllowed = GetDomainRoleMetadataRightsForUser(user).Any(drmr => drmr.MetadataTypeId == entityField.MetadataTypeId
                                                            && drmr.DomainId == domainId && drmr.FieldCategoryId == entityField.FieldCategoryId
                                                            && ((!forEdition && drmr.AllowRead)
                                                                || (!entityField.RequireExtendedEdition && drmr.AllowEdition)
                                                                || (entityField.RequireExtendedEdition && drmr.AllowExtendedEdition)));

                if (!isAllowed)
                {
                    // Gives "Edition denied for this field" or "Access denied for this field" with
                    // a 403.
                    string msg = forEdition ? "Edition" : "Access";
                    field.Messages.Add($"{msg} denied for this field");
                    field.CodeResponse = HttpStatusCode.Forbidden;
                }
            }

            return field;
        }

        /// <summary>
        /// Fills the collection from the posted values, then adds the domain value and, for
        /// reference-data types, the IsReferenceData value. An unknown field records a message and
        /// the loop moves on to the next value.
        /// </summary>
        private void SetFieldValueCollection(MetadataType metadataType, FieldValueCollection fieldValueCollection, ILanguage language,
            List<ApiPostFieldValueModel> fieldValues, List<Field> fields, User user, long domainId, bool isReferenceData, bool forCreation, List<RoleAndDomain> rights, List<string> errorMessages)
        {
            // A type without a domain field stops the method before any value is built.
            Field domainField = fields.FirstOrDefault(f => f.IsDomainIdField);
            if (domainField == null)
            {
                string msg = $"No domain field found for metadata type with id {metadataType.Id}";
                errorMessages.Add(msg);
                return;
            }

            FieldValueFactory.SetContext(language, user);

            foreach (ApiPostFieldValueModel fieldValue in fieldValues)
            {
                Field field = fields.FirstOrDefault(f => f.Id == fieldValue.FieldId);
                if (field != null)
                {
                    // Per-field conversion and checks happen in FormatFieldValueForRegistration,
                    // and errorMessages is passed by reference so that method can add to or
                    // replace the list.
                    FormatFieldValueForRegistration(metadataType, fieldValueCollection, fieldValue, field, user, language, domainId, forCreation, rights, ref errorMessages);
                    continue;
                }

                string msg = $"No field with id {fieldValue.FieldId} found for metadata type with id {metadataType.Id}";
                errorMessages.Add(msg);
            }

            // The domain value is built from the posted DomainId and added after the posted
            // values.
            FieldValue domainFieldValue = FieldValueFactory.Create(metadataType, domainField, domainId, null, null, user.Id);
            fieldValueCollection.AddOrUpdate(domainFieldValue, user.Id);

            // The type's IsReferenceData flag decides whether this value is written; the posted
            // isReferenceData only supplies its value.
            if (metadataType.IsReferenceData)
            {
                Field isReferenceDataField = fields.FirstOrDefault(f => f.InternalName == "IsReferenceData");

                // A reference-data type without an "IsReferenceData" field records an error, which
                // stops the save in SaveMetadataWithFieldValues.
                if(isReferenceDataField == null)
                {
                    string msg = $"No reference data field found for metadata type with id {metadataType.Id}";
                    errorMessages.Add(msg);
                    return;
                }

                FieldValue isReferenceDataFieldValue = FieldValueFactory.Create(metadataType, isReferenceDataField, isReferenceData, null, null, user.Id);
                fieldValueCollection.AddOrUpdate(isReferenceDataFieldValue, user.Id);
            }
        }        

        /// <summary>
        /// Runs the paged stored-procedure query, serializes the type and each returned instance in
        /// SIMPLE mode, and records the result count and the page count.
        /// </summary>
        private ApiMetadataListModel LoadMetadataListModel(long userId, MetadataType metadataType, ILanguage language, int page)
        {
            User user = UserService.GetById(userId, false, false) as User;

            // The user's readable domains, allowed states and paging become the query parameters.
            MetadataInstanceListForApiParameters parameters = GenerateParametersForStoredProcedure(user, metadataType.Id.Value, page);
            MetadataInstancesList metadataInstances = MetadataInstanceService.GetMetadataListForApi(parameters);

            ApiMetadataTypeModel apiMetadataTypeModel = new ApiMetadataTypeModel();
            // The type is serialized in SIMPLE mode, the same mode used for the listed instances.
            apiMetadataTypeModel.Load(metadataType, language, ApiSerializePropertyModeEnum.SIMPLE, false);

            Dictionary<MetadataInstance, Domain> dicMetadataAndDomain = LoadMetadataAndDomainFromStoredProcedureResult(metadataInstances);

            List<ApiMetadataModel> apiMetadataModels = new List<ApiMetadataModel>();
            foreach (KeyValuePair<MetadataInstance, Domain> kv in dicMetadataAndDomain)
            {
                MetadataInstance metadataInstance = kv.Key;
                Domain domain = kv.Value;

                ApiMetadataModel apiMetadataModel = new ApiMetadataModel();
                apiMetadataModel.Load(metadataInstance, domain, language, ApiSerializePropertyModeEnum.SIMPLE, TagAssignmentManagementService);
                apiMetadataModels.Add(apiMetadataModel);
            }

            // NumberOfPages is derived from the result count by the base helper GetNumberOfPages.
            ApiMetadataListModel result = new ApiMetadataListModel
            {
                MetadataType = apiMetadataTypeModel,
                NumberOfMetadata = metadataInstances.NumberOfResults,
                NumberOfPages = GetNumberOfPages(metadataInstances.NumberOfResults),
                MetadataList = apiMetadataModels
            };

            return result;
        }

        /// <summary>
        /// Limits the query to domains where the user may read this type and to the workflow states
        /// allowed for the user. Paging uses skip and take; for example, page 3 skips twice
        /// NumberItemsPerPage.
        /// </summary>
        private MetadataInstanceListForApiParameters GenerateParametersForStoredProcedure(User user, long metadataTypeId, int page)
        {
            List<long> domainIds = GetDomainRoleMetadataRightsForUser(user).Where(drmr => drmr.MetadataTypeId == metadataTypeId && drmr.AllowRead).Select(drmr => drmr.DomainId.Value).Distinct().ToList();
            List<long> stateIds = WorkflowEngine.GetAllowedState(user).ToList();
            // Page is at least 1 here because Get rejects lower values, so skip starts at 0.
            int skip = ApiConstants.NumberItemsPerPage * (page - 1);

            MetadataInstanceListForApiParameters parameters = new MetadataInstanceListForApiParameters
            {
                MetadataTypeId = metadataTypeId,
                DomainIds = domainIds,
                StateIds = stateIds,
                Skip = skip,
                Take = ApiConstants.NumberItemsPerPage
            };

            return parameters;
        }

        /// <summary>
        /// Reads the MetadataId and DomainId columns of each row, looking the columns up by name
        /// for every row. Both columns must exist, otherwise reading Ordinal fails.
        /// </summary>
        private Dictionary<MetadataInstance, Domain> LoadMetadataAndDomainFromStoredProcedureResult(MetadataInstancesList result)
        {
            Dictionary<long, long> dicMetadataIdWithDomainId = new Dictionary<long, long>();

            foreach (DataRow dr in result.Results)
            {
                DataColumn colMetadataIdIndex = null;
                DataColumn colDomainIdIndex = null;

                DataColumnCollection columns = dr.Table.Columns;

                foreach (DataColumn dataColumn in columns)
                {
                    if (dataColumn.ColumnName == "MetadataId")
                    {
                        colMetadataIdIndex = dataColumn;
                    }

                    if (dataColumn.ColumnName == "DomainId")
                    {
                        colDomainIdIndex = dataColumn;
                    }
                }

                // Both values must parse as long; a failure goes up to the catch of the calling
                // action.
                string metadataIdStr = dr[colMetadataIdIndex.Ordinal].ToString();
                string domainIdStr = dr[colDomainIdIndex.Ordinal].ToString();

                long metadataId = long.Parse(metadataIdStr);
                long domainId = long.Parse(domainIdStr);

                // If several rows share a metadata id, the domain from the first row is kept and
                // later rows are ignored.
                if (!dicMetadataIdWithDomainId.ContainsKey(metadataId))
                {
                    dicMetadataIdWithDomainId.Add(metadataId, domainId);
                }
            }

            return LoadMetadataAndDomainAssociated(dicMetadataIdWithDomainId);
        }

        /// <summary>
        /// Loads the instances by id and all domains, then pairs them by id. A pair missing either
        /// side is logged and left out, so the result can hold fewer entries than there were rows.
        /// </summary>
        private Dictionary<MetadataInstance, Domain> LoadMetadataAndDomainAssociated(Dictionary<long, long> dicMetadataIdWithDomainId)
        {
            List<long> metadataIds = dicMetadataIdWithDomainId.Keys.ToList();
            List<long> domainIds = dicMetadataIdWithDomainId.Values.Distinct().ToList();

            List<MetadataInstance> metadataInstances = MetadataInstanceService.GetByIdsFromDataBase(metadataIds);
            // All domains are fetched and then filtered in memory to the ids found in the rows.
            List<Domain> domains = DomainService.GetAll().Where(d => domainIds.Contains(d.Id.Value)).ToList();

            Dictionary<MetadataInstance, Domain> dic = new Dictionary<MetadataInstance, Domain>();
            foreach (KeyValuePair<long, long> item in dicMetadataIdWithDomainId)
            {
                MetadataInstance metadataInstance = metadataInstances.FirstOrDefault(m => m.Id.Value == item.Key);
                if (metadataInstance != null)
                {
                    Domain domain = domains.FirstOrDefault(d => d.Id.Value == item.Value);
                    if (domain != null)
                    {
                        dic.Add(metadataInstance, domain);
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

            return dic;
        }
        #endregion

        /// <summary>
        /// Logger shared by every instance of this controller; each action's catch writes its error
        /// here.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
