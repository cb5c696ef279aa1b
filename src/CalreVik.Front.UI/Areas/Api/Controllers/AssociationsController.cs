/*
 * Serves a versioned HTTP API that reads, creates and updates association instances between a
 * "from" and a "to" metadata instance, and downloads or uploads a file attachment held in one of
 * their fields. Every action runs the same gates in order: the access token for the read or write
 * action, then the language parameter where one is taken, then access to the association instance
 * or its definition. The first gate whose CodeResponse is not OK ends the request with that status
 * and its messages. Create and update then run CheckAssociationEdition, and
 * SaveAssociationWithFieldValue builds, merges and saves field values only when that check left no
 * messages. Successful reads and writes answer with the model from
 * GetAssociationInstanceModelForResult, and an exception caught in an action is logged and
 * answered as 500 with its message.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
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
using CalreVik.Front.UI.Areas.Api.Models.AssociationInstance;
using CalreVik.Front.UI.Areas.Api.Models.Field;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace CalreVik.Front.UI.Areas.Api.Controllers
{
    /// <summary>
    /// The route carries the API version segment, so with ApiVersion 1.0 the actions are reached
    /// under api/v1.0/Associations, and ApiController binds the body and query parameters of each
    /// action.
    /// </summary>
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("1.0")]
    [ApiController]
    public class AssociationsController : ApiControllerBase
    {
        /// <summary>
        /// A single static logger shared by every instance; the catch blocks of all actions and of
        /// SaveAssociationWithFieldValue write to it.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IFieldValueEvaluator _fieldValueEvaluator;
        private readonly ILanguageService _languageService;
        private readonly IUserSettingService _userSettingService;
        private readonly IAssociationInstanceManagementService _associationInstanceManagementService;
        /// <summary>
        /// This field has the same name as its type and no underscore;
        /// SaveAssociationWithFieldValue and SetFieldValueCollection call SetContext on it with the
        /// request's language and user before any value is created from it.
        /// </summary>
        private readonly FieldValueFactory FieldValueFactory;
        private readonly IFieldService _fieldService;
        private readonly IUserService _userService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IFieldCategoryService _fieldCategoryService;
        /// <summary>
        /// The only dependency that is not injected: a DataTypeConversionManager is built for each
        /// controller instance and later passed to the result model's Load.
        /// </summary>
        private readonly IDataTypeConversionManager _dataTypeConversionManager;
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;

        /// <summary>
        /// Most services go straight to ApiControllerBase, which supplies the gate and field
        /// helpers. Only the management and search services for association instances are kept here
        /// and not forwarded to the base.
        /// </summary>
        public AssociationsController(
            IApiTokenManagementService apiTokenManagementService,
            ILanguageService languageService,
            IMetadataTypeService metadataTypeService,
            IUserSecurityService userSecurityService,
            IUserRoleService userRoleService,
            ISessionManagementService sessionManagementService,
            IContextManagementService contextManagementService,
            IActionTrackingManagementService actionTrackingManagementService,
            IMetadataInstanceService metadataInstanceService,
            IContextService contextService,
            ISessionService sessionService,
            IWorkflowEngine workflowEngine,
            IUserService userService,
            IUserSettingService userSettingService,
            ISettingUsageService settingUsageService,
            ISettingDefinitionService settingDefinitionService,
            IDomainInDomainGroupService domainInDomainGroupService,
            IFieldService fieldService,
            IAssociationDefinitionService associationDefinitionService,
            IAssociationInstanceService associationInstanceService,
            IFieldValueEvaluator fieldValueEvaluator,
            IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService,
            IAssociationInstanceManagementService associationInstanceManagementService,
            ITagTransformationManager tagTransformationManager,
            FieldValueFactory fieldValueFactory,
            IValueListChoicesManagementService valueListChoicesManagementService,
            IFieldValueTransformation fieldValueTransformation,
            IFieldCategoryService fieldCategoryService,
            IAssociationInstanceSearchService associationInstanceSearchService) :
            base(apiTokenManagementService, languageService, metadataTypeService, userSecurityService, userRoleService, sessionManagementService,
                actionTrackingManagementService, contextManagementService, metadataInstanceService, contextService, sessionService, userService,
                workflowEngine, fieldService, associationDefinitionService, domainInDomainGroupService, userSettingService, settingUsageService,
                settingDefinitionService, associationInstanceService, metadataFileAttachmentUpdateService, tagTransformationManager, fieldValueFactory,
                valueListChoicesManagementService, fieldValueTransformation, fieldValueEvaluator, fieldCategoryService)
        {
            _fieldValueEvaluator = fieldValueEvaluator;
            _languageService = languageService;
            _userSettingService = userSettingService;
            _associationInstanceManagementService = associationInstanceManagementService;
            FieldValueFactory = fieldValueFactory;
            _fieldService = fieldService;
            _userService = userService;
            _metadataInstanceService = metadataInstanceService;
            _fieldCategoryService = fieldCategoryService;
            // Built here, not resolved from the container, so every controller instance gets a
            // converter of its own.
            _dataTypeConversionManager = new DataTypeConversionManager();
            _associationInstanceSearchService = associationInstanceSearchService;
        }

        /// <summary>
        /// Returns the association instance
        /// </summary>
        /// <param name="language">The language (ISO 639-1 - 2 letters) desired for the returned element</param>
        /// <param name="associationId">The association instance id</param>
        [HttpGet("{associationId}/details")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        [ProducesResponseType(500)]
        public ActionResult GetAssociationDetails(string language, long associationId)
        {
            // Any exception in the gates or in building the model falls to the catch below and
            // becomes a 500 whose body carries the exception message.
            try
            {
                // The read action and context action are what the token gate checks the caller
                // against; the writing actions below pass WRITE instead.
                const ApiAction action = ApiAction.READ;
                const ApiContextAction contextAction = ApiContextAction.READ;

                // On success the token result also carries the caller's UserId, which the later
                // gates and the result model use.
                var tokenResult = CheckAccessToken(action, contextAction);
                if (tokenResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)tokenResult.CodeResponse, tokenResult.Messages);

                // The validated ILanguage from this gate sets the language in which labels and
                // values are returned.
                var languageResult = CheckLanguageParameter(language);
                if (languageResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)languageResult.CodeResponse, languageResult.Messages);

                // The false flag asks for read access to the instance; the writing actions pass
                // true. On success the result holds the loaded AssociationInstance.
                var associationCheckResult = CheckAssociationAccess(associationId, tokenResult.UserId!.Value, false);
                if (associationCheckResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)associationCheckResult.CodeResponse, associationCheckResult.Messages);

                // The instance from the access gate is turned into the API model for the caller
                // and the requested language, then serialized as JSON.
                var returnObject = GetAssociationInstanceModelForResult(associationCheckResult.AssociationInstance!, tokenResult.UserId!.Value,
                    languageResult.Language!);

                return new JsonResult(returnObject);
            }
            catch (Exception e)
            {
                // The exception message goes both to the log and into the 500 response body.
                var message = $"Error occurred while getting association instance details for api - Message : {e.Message}";
                Logger.Error(message);
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Downloads the file attachment attached to an association instance field
        /// </summary>
        /// <param name="associationId">The association instance id with a file attachment field</param>
        /// <param name="fieldId">The file attachment field id to download (must be attached to the association instance)</param>
        [HttpGet("{associationId}/fileAttachment")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        [ProducesResponseType(500)]
        public ActionResult DownloadFileAttachment(long associationId, long fieldId)
        {
            // Same shape as the details action: read-level token and instance gates, then the file
            // is taken from the instance's field values.
            try
            {
                const ApiAction action = ApiAction.READ;
                const ApiContextAction contextAction = ApiContextAction.READ;
                var tokenResult = CheckAccessToken(action, contextAction);
                if (tokenResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)tokenResult.CodeResponse, tokenResult.Messages);

                // Read access (false) is enough to download.
                var associationCheckResult = CheckAssociationAccess(associationId, tokenResult.UserId!.Value, false);
                if (associationCheckResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)associationCheckResult.CodeResponse, associationCheckResult.Messages);

                // The field must belong to the instance's association definition. Unlike the
                // upload, this result's status is not tested here; the whole result, code
                // included, goes to GetAttachedFile together with the instance's field values.
                var fieldCheckResult = CheckFieldAccess(fieldId, associationCheckResult.AssociationInstance!.AssociationDefinitionId!.Value, false);

                return GetAttachedFile(associationCheckResult.AssociationInstance.FieldValues, fieldCheckResult);
            }
            catch (Exception e)
            {
                var message = $"Error occurred while the file attachment download for api - Message : {e.Message}";
                Logger.Error(message);
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Uploads a file attachment to an association instance
        /// </summary>
        /// <param name="associationId">The association instance id with the file attachment field</param>
        /// <param name="fieldId">The file attachment field id to update (must be attached to the association instance)</param>
        /// <param name="file">The file to upload for the file attachment</param>
        [HttpPost("{associationId}/fileAttachment")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        [ProducesResponseType(415)]
        [ProducesResponseType(500)]
        public ActionResult UploadFileAttachment(long associationId, long fieldId, IFormFile? file)
        {
            // Upload needs write rights at the token, instance and field level, and the instance
            // is saved only when the file step returns nothing.
            try
            {
                const ApiAction action = ApiAction.WRITE;
                const ApiContextAction contextAction = ApiContextAction.WRITE;
                var tokenResult = CheckAccessToken(action, contextAction);
                if (tokenResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)tokenResult.CodeResponse, tokenResult.Messages);

                // The resolved user id is kept in actingUserId, while the calls below read
                // tokenResult.UserId directly.
                long actingUserId = tokenResult.UserId.GetValueOrThrow("Unable to resolve acting user");

                // The true flag asks for write access to the instance.
                var associationCheckResult = CheckAssociationAccess(associationId, tokenResult.UserId!.Value, true);
                if (associationCheckResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)associationCheckResult.CodeResponse, associationCheckResult.Messages);

                // The field check is run with the write flag, and any status other than OK ends
                // the request here.
                var userCheckResult = CheckFieldAccess(fieldId, associationCheckResult.AssociationInstance!.AssociationDefinitionId!.Value, true);
                if (userCheckResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)userCheckResult.CodeResponse, userCheckResult.Messages);

                var associationInstance = associationCheckResult.AssociationInstance;

                // A non-null result from UploadAttachedFile is returned as it stands and nothing
                // is saved; null lets the flow go on to save the instance with its field values.
                var payLoadContent = UploadAttachedFile(file, userCheckResult.Field!, associationInstance.FieldValues, associationInstance.AssociationDefinition!,
                    tokenResult.UserId!.Value);
                if (payLoadContent is not null)
                    return payLoadContent;

                // The instance is saved through the management service with the caller as the
                // acting user, and a plain "File uploaded" text is returned with 200.
                _associationInstanceManagementService.UpdateAssociation(associationInstance, tokenResult.UserId!.Value);
                var message = "File uploaded";

                return StatusCode(200, message);
            }
            catch (Exception e)
            {
                var message = $"Error occurred while the file attachment upload for api - Message : {e.Message}";
                Logger.Error(message);
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Creates an association instance
        /// </summary>
        /// <param name="language">The language (ISO 639-1 - 2 letters) in which the posted values to create</param>
        /// <param name="associationDefinitionId">The association definition id</param>
        /// <param name="metadataIdFrom">The metadata id "from" to associate</param>
        /// <param name="metadataIdTo">The metadata id "to" to associate</param>
        /// <param name="associationModel">The posted values for the association instance</param>
        [HttpPost("")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        [ProducesResponseType(422)]
        [ProducesResponseType(500)]
        public ActionResult CreateAssociation(string language, long associationDefinitionId, long? metadataIdFrom, long? metadataIdTo,
            [FromBody] ApiPostAssociationModel associationModel)
        {
            // Creation order: token, user, language, presence of both metadata ids, definition
            // access, building a new instance, the edition checks, then saving. Each step can end
            // the request early.
            try
            {
                const ApiAction action = ApiAction.WRITE;
                const ApiContextAction contextAction = ApiContextAction.WRITE;
                var tokenResult = CheckAccessToken(action, contextAction);
                if (tokenResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)tokenResult.CodeResponse, tokenResult.Messages);

                // The full user is loaded because the rights check in CheckAssociationEdition and
                // the field value factory both need it.
                long actingUserId = tokenResult.UserId.GetValueOrThrow("Unable to resolve acting user");
                var user = _userService.GetById(actingUserId);

                var languageResult = CheckLanguageParameter(language);
                if (languageResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)languageResult.CodeResponse, languageResult.Messages);

                // Both ids are checked before answering, so a request missing both gets a single
                // 400 with two messages rather than one per round trip.
                var errorMessages = new List<string>();
                if(metadataIdFrom is null)
                    errorMessages.Add("metadataIdFrom parameter cannot be null");
                if(metadataIdTo is null)
                    errorMessages.Add("metadataIdTo parameter cannot be null");
                if(errorMessages.Any())
                    return StatusCode(400, errorMessages);

                // Access is checked on the definition, since the instance does not exist yet.
                var associationDefinitionResult = CheckAssociationDefinitionAccess(associationDefinitionId, tokenResult.UserId!.Value);
                if (associationDefinitionResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)associationDefinitionResult.CodeResponse, associationDefinitionResult.Messages);

                // The definition's fields are loaded once and shared by the validation in
                // CheckAssociationEdition and the save.
                var allFieldsForDefinition = _fieldService.GetAllForAssociationDefinition(associationDefinitionResult.AssociationDefinition!).ToList();

                // Termination names that mark the associated (child, target or neutral) side of a
                // link.
                var associationLinkTerminationNamesForAssociatedMetadata = new List<string> { "Child", "Target", "Neutral" };

                // The first element definition whose link termination has one of those names is
                // used; its termination id goes to CreateNewAssociation. If none matches, the
                // null-forgiving access below throws and the catch answers 500.
                var associationElementDefinitionForAssociatedMetadata =
                    associationDefinitionResult.AssociationDefinition!.ElementDefinitions!.FirstOrDefault(ed =>
                        associationLinkTerminationNamesForAssociatedMetadata.Contains(ed.AssociationLinkTermination!.InternalName!));

                // The "to" id is passed before the "from" id, in the order CreateNewAssociation
                // takes them.
                var associationInstance =
                    _associationInstanceManagementService.CreateNewAssociation(metadataIdTo, metadataIdFrom, associationDefinitionResult.AssociationDefinition!,
                        associationElementDefinitionForAssociatedMetadata!.AssociationLinkTerminationId);

                // Passing both ids is what turns on the creation-only checks in
                // CheckAssociationEdition.
                var associationCheckResult =
                    CheckAssociationEdition(associationModel, associationInstance, allFieldsForDefinition, user, languageResult.Language!, metadataIdFrom, metadataIdTo);
                // The test is on Messages, not on CodeResponse: any message, such as a not-found
                // one left with another code, stops the request with the code that came with it.
                if (associationCheckResult.Messages.Any())
                    return StatusCode((int)associationCheckResult.CodeResponse, associationCheckResult.Messages);

                var errorMessagesCreation = new List<string>();
                // The creator is stamped on the instance before it is saved.
                associationInstance.CreationUserId = tokenResult.UserId;
                // Save errors come back through errorMessagesCreation instead of an exception; a
                // non-empty list leads to the 422 below.
                SaveAssociationWithFieldValue(associationModel, associationInstance, associationDefinitionResult.AssociationDefinition!, allFieldsForDefinition, 
                    languageResult.Language!, user, errorMessagesCreation);

                if (!errorMessagesCreation.Any())
                {
                    // The model is built from the in-memory instance that was just saved, in the
                    // posted language.
                    var returnObject = GetAssociationInstanceModelForResult(associationInstance, actingUserId, languageResult.Language!);

                    return new JsonResult(returnObject);
                }
                else
                {
                    // 422 carries every message collected while formatting or saving field values.
                    return StatusCode(422, errorMessagesCreation);
                }
            }
            catch (Exception e)
            {
                var message = $"Error occurred while the association instance creation api - Message : {e.Message}";
                Logger.Error(message);
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Updates an existing instance: write-level token and instance gates, the same field
        /// validation as creation but without the metadata pairing checks, then the same save path.
        /// </summary>
        [HttpPut("{associationInstanceId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        [ProducesResponseType(422)]
        [ProducesResponseType(500)]
        public ActionResult UpdateAssociation(string language, long associationInstanceId,
            [FromBody] ApiPostAssociationModel associationModel)
        {
            // Any exception here is answered with 500; the message text reads the same as in
            // creation.
            try
            {
                const ApiAction action = ApiAction.WRITE;
                const ApiContextAction contextAction = ApiContextAction.WRITE;
                var tokenResult = CheckAccessToken(action, contextAction);
                if (tokenResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)tokenResult.CodeResponse, tokenResult.Messages);

                long actingUserId = tokenResult.UserId.GetValueOrThrow("Unable to resolve acting user");
                var user = _userService.GetById(actingUserId);

                var languageResult = CheckLanguageParameter(language);
                if (languageResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)languageResult.CodeResponse, languageResult.Messages);

                // Despite its name, this variable holds the instance access result, with write
                // access requested (true) and the loaded instance in it.
                var associationDefinitionResult = CheckAssociationAccess(associationInstanceId, tokenResult.UserId!.Value, true);
                if (associationDefinitionResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)associationDefinitionResult.CodeResponse, associationDefinitionResult.Messages);


                var associationInstance = associationDefinitionResult.AssociationInstance!;
                // The field list comes from the instance's own definition, as there is no
                // definition id parameter in this action.
                var allFieldsForDefinition = _fieldService.GetAllForAssociationDefinition(associationInstance.AssociationDefinition!).ToList();

                // No from or to ids are passed, so CheckAssociationEdition skips the creation
                // branch for an instance that is not new and goes straight to the posted form.
                var associationCheckResult =
                    CheckAssociationEdition(associationModel, associationInstance, allFieldsForDefinition, user, languageResult.Language!);
                if (associationCheckResult.Messages.Any())
                    return StatusCode((int)associationCheckResult.CodeResponse, associationCheckResult.Messages);

                var errorMessagesEdition = new List<string>();
                // The updater is stamped before saving; the save below uses the same instance
                // object.
                associationDefinitionResult.AssociationInstance!.UpdateUserId = tokenResult.UserId;
                SaveAssociationWithFieldValue(associationModel, associationInstance, associationInstance.AssociationDefinition!, allFieldsForDefinition,
                    languageResult.Language!, user, errorMessagesEdition);

                if (!errorMessagesEdition.Any())
                {
                    var returnObject = GetAssociationInstanceModelForResult(associationInstance, actingUserId, 
                        languageResult.Language!);

                    return new JsonResult(returnObject);
                }

                // Reached only when the save collected errors; the instance was not saved in that
                // case.
                return StatusCode(422, errorMessagesEdition);
            }
            catch (Exception e)
            {
                var message = $"Error occurred while the association instance creation api - Message : {e.Message}";
                Logger.Error(message);
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Validates an edit or creation in stages and gathers messages with one status code.
        /// Missing linked metadata give 404, but checking goes on; the user must be able to edit at
        /// least one linked metadata instance or the result is 403; a new instance then has its
        /// from and to metadata checked; the posted fields are checked only when no message has
        /// been collected so far.
        /// </summary>
        private CheckAssociationResult CheckAssociationEdition(ApiPostAssociationModel associationModel, AssociationInstance association, List<Field> allFieldsForDefinition, 
            User user, 
            ILanguage language, long? metadataIdFrom = null, long? metadataIdTo = null)
        {
            var codeResult = HttpStatusCode.OK;
            var messagesResult = new List<string>();

            // The metadata ids of the instance's elements, taken from the instance itself; for
            // creation these are the elements CreateNewAssociation built from the two posted ids.
            var listMetadataIdAlreadyAssociated =
                association.InstanceElements!.Select(ie => ie.MetadataId!.Value).ToList();
            var metadataInstances = _metadataInstanceService.GetByIdsFromDataBase(listMetadataIdAlreadyAssociated, true);

            // Each element id must be among the loaded instances. Missing ones are listed in one
            // message, e.g. elements 5 and 9 with only 5 found give "Not found metadata referenced
            // : 9" with 404.
            if (!listMetadataIdAlreadyAssociated.All(mi => metadataInstances.Any(m => m.Id == mi)))
            {
                var idsMetadataInstanceNotFound =
                    listMetadataIdAlreadyAssociated.Where(mi => metadataInstances.All(m => m.Id != mi)).ToList();
                var messageNotFound =
                    $"Not found metadata referenced : {string.Join(",", idsMetadataInstanceNotFound)}";
                messagesResult.Add(messageNotFound);
                codeResult = HttpStatusCode.NotFound;
            }

            // The user's domain, role and metadata rights are loaded once and used for every
            // metadata instance in the loop.
            var userRoleMetadataRightsForUser = GetDomainRoleMetadataRightsForUser(user);
            var atLeastOneMetadataOk = false;
            // One editable metadata instance is enough: the loop stops at the first match. E.g.
            // rights on the "from" side's type and domain but not on the "to" side still pass.
            foreach (var metadataInstance in metadataInstances)
            {
                var domainId = metadataInstance.GetDomainId();
                // GetDomainId must yield a value; the null-forgiving Value throws otherwise and
                // the calling action answers 500.
                if (UserHasMetadataInstanceAccessForEdition(userRoleMetadataRightsForUser, domainId!.Value,
                        metadataInstance.MetadataTypeId!.Value))
                {
                    atLeastOneMetadataOk = true;
                    break;
                }
            }

            if (!atLeastOneMetadataOk)
            {
                // The same denial reads as a creation refusal for a new instance and as an edition
                // refusal for an existing one, both with 403.
                var messageMetadataKO = association.IsNew
                    ? $"Creation denied for the association definition with Id {association.AssociationDefinitionId}"
                    : $"Edition denied for the association instance with id {association.Id}";
                messagesResult.Add(messageMetadataKO);
                codeResult = HttpStatusCode.Forbidden;
            }
            else
            {
                if (association.IsNew)
                {
                    // For a new instance both ids are required here; the create action already
                    // answers 400 when either is missing, so this throw only guards other callers.
                    if(metadataIdFrom == null || metadataIdTo == null)
                        throw new ArgumentNullException("metadataIdFrom and metadataIdTo cannot be null for the creation");

                    var checkMetadata = CheckMetadataSelectedForAssociation(
                        metadataIdFrom.Value, metadataIdTo.Value,
                        association.AssociationDefinition!,
                        metadataInstances,
                        language,
                        association.IsNew
                    );

                    // A failed metadata check replaces the list, so an earlier not-found message
                    // is dropped in favour of the pairing messages.
                    if (checkMetadata.CodeResponse != HttpStatusCode.OK)
                    {
                        codeResult = checkMetadata.CodeResponse;
                        messagesResult = checkMetadata.Messages;
                    }
                }

                // Form validation only runs on a clean slate; a not-found message from the first
                // stage also skips it and is returned with its 404.
                if (!messagesResult.Any())
                    CheckFormPosted(associationModel, association, allFieldsForDefinition, language, ref codeResult, ref messagesResult);
            }

            // The instance is handed back along with the code and messages, though the create and
            // update actions read only the messages and code.
            return new CheckAssociationResult { CodeResponse = codeResult, Messages = messagesResult, AssociationInstance = association };
        }

        /// <summary>
        /// Checks the posted field ids against the definition in a fixed priority: unknown fields
        /// give 400, else internal fields give 422, else CheckPostedFields decides, and its code
        /// and list replace the ones passed by ref.
        /// </summary>
        private void CheckFormPosted(ApiPostAssociationModel associationModel, AssociationInstance association, List<Field> allFieldsForDefinition, ILanguage language,
            ref HttpStatusCode codeResult, ref List<string> messagesResult)
        {
            // A field category named "Internal" must exist; otherwise the null-forgiving access
            // throws and the calling action answers 500.
            var internalFieldCategoryId = _fieldCategoryService.GetByName("Internal")!.Id!.Value;

            var allFieldIdsForDefinition = allFieldsForDefinition.Select(f => f.Id).ToList();
            // Mandatory fields in the Internal category are left out, since a client may never
            // post them and would otherwise always fail the mandatory check.
            var mandatoryFields = allFieldsForDefinition.Where(f => f.IsMandatory && f.FieldCategoryId != internalFieldCategoryId)
                                                        .Select(f => f.Id!.Value).ToList();

            var internalFieldForDefinition = allFieldsForDefinition.Where(f => f.FieldCategoryId == internalFieldCategoryId).Select(f => f.Id!.Value).ToList();

            // Every posted value must carry a FieldId; a null one throws on Value here.
            var fieldsPosted = associationModel.FieldValues.Select(fv => fv.FieldId!.Value).ToList();
            // All unknown ids are reported together, e.g. posting 12 and 40 when only 12 belongs
            // to the definition gives "Fields : 40".
            if (fieldsPosted.Any(f => !allFieldIdsForDefinition.Contains(f)))
            {
                var fieldNotMatch = fieldsPosted.Where(f => !allFieldIdsForDefinition.Contains(f)).ToList();
                var errorMessage =
                    $"Some fields posted do not match the association definition with id {association.AssociationDefinitionId} - Fields : {string.Join(',', fieldNotMatch)}";

                messagesResult.Add(errorMessage);
                codeResult = HttpStatusCode.BadRequest;
            }
            else if (fieldsPosted.Any(f => internalFieldForDefinition.Contains(f)))
            {
                var fieldInternals = fieldsPosted.Where(f => internalFieldForDefinition.Contains(f)).ToList();
                var errorMessage =
                    $"Cannot edit internal field(s) - Fields : {string.Join(',', fieldInternals)}";

                messagesResult.Add(errorMessage);
                codeResult = HttpStatusCode.UnprocessableEntity;
            }
            else
            {
                // The posted values, the instance's stored values, the mandatory ids and whether
                // the instance is new all go to CheckPostedFields, which sets the final code and
                // messages.
                var checkFieldsResult = CheckPostedFields(mandatoryFields, associationModel.FieldValues, association.FieldValues, language, association.IsNew);
                codeResult = checkFieldsResult.CodeResponse;
                messagesResult = checkFieldsResult.Messages;
            }
        }

        /// <summary>
        /// Only does work for creation; with forCreation false it returns OK with no messages. For
        /// creation it looks up the from and to metadata, checks their types against the
        /// definition's element definitions, refuses a pair already linked by this definition and,
        /// for a ParentChild link, a "to" instance already in one of its associations.
        /// </summary>
        private CheckElementResult CheckMetadataSelectedForAssociation(long metadataIdFrom, long metadataIdTo, AssociationDefinition associationDefinition,
            List<MetadataInstance> metadataInstancesAssociated, ILanguage language, bool forCreation)
        {
            var codeResult = HttpStatusCode.OK;
            var messagesResult = new List<string>();

            if (forCreation)
            {
                // Sorting by termination id then metadata type id gives a stable order to the list
                // of expected types in the error message.
                var elementsDefinitionForAssociatedMetadataInstances = associationDefinition.ElementDefinitions!.OrderBy(ed => ed.AssociationLinkTerminationId).ThenBy(ed => ed.MetadataTypeId).ToList();
                // Both instances are looked up among the metadata already loaded by
                // CheckAssociationEdition, with no new database call.
                var metadataFrom =
                    metadataInstancesAssociated.FirstOrDefault(m => m.Id == metadataIdFrom);
                var metadataTo =
                    metadataInstancesAssociated.FirstOrDefault(m => m.Id == metadataIdTo);

                // The two lookups are reported separately, so if both are missing there are two
                // messages with 404.
                if (metadataFrom is null)
                {
                    var messageNotFound = $"Not found metadata instance with id {metadataIdFrom}";
                    messagesResult.Add(messageNotFound);
                    codeResult = HttpStatusCode.NotFound;
                }

                if (metadataTo is null)
                {
                    var messageNotFound = $"Not found metadata instance with id {metadataIdTo}";
                    messagesResult.Add(messageNotFound);
                    codeResult = HttpStatusCode.NotFound;
                }

                if (!messagesResult.Any())
                {
                    // "From" must match an element definition of its type that is parent/source or
                    // Neutral, and "to" one of its type that is not parent/source or is Neutral.
                    // E.g. with Parent on type A and Child on type B, posting from B and to A
                    // fails the first test and gives 422.
                    if (!elementsDefinitionForAssociatedMetadataInstances.Any(ed => ed.MetadataTypeId == metadataFrom!.MetadataTypeId
                                                                                        && (ed.IsParentOrSource || ed.AssociationLinkTermination!.InternalName == "Neutral"))
                        || !elementsDefinitionForAssociatedMetadataInstances.Any(ed => ed.MetadataTypeId == metadataTo!.MetadataTypeId
                                                                                           && (!ed.IsParentOrSource || ed.AssociationLinkTermination!.InternalName == "Neutral")))
                    {
                        // The message lists every expected type with its termination label in the
                        // requested language, joined by " - ", followed by the types actually
                        // received.
                        var listExpectedMetadataNamesForMetadataInstances = elementsDefinitionForAssociatedMetadataInstances.Select(ed =>
                            ed.MetadataType!.GetLabel(language) + " (" + ed.AssociationLinkTermination!.GetLabel(language) + ")");
                        var linkedMetadataNameExpected = string.Join(" - ", listExpectedMetadataNamesForMetadataInstances);

                        var messageInvalidTypesLinked = $"Unexpected metadata instances for association definition with id {associationDefinition.Id}. " +
                                                        $"Expected {linkedMetadataNameExpected} but received {metadataFrom!.MetadataType!.GetLabel(language)} (from) : {metadataFrom.Id} - " +
                                                        $"{metadataTo!.MetadataType!.GetLabel(language)} (to) : {metadataTo.Id}";
                        messagesResult.Add(messageInvalidTypesLinked);
                        codeResult = HttpStatusCode.UnprocessableEntity;
                    }
                    else
                    {
                        //Test if association already exists
                        var associationLinkTerminationNames = associationDefinition.ElementDefinitions!
                                                                    .Select(ed => ed.AssociationLinkTermination!.InternalName!)
                                                                    .Distinct().ToList();

                        // Existing associations touching the "from" instance on any of this
                        // definition's terminations, kept only when they belong to this
                        // definition.
                        var associationsForMetadataFrom = _associationInstanceSearchService.GetAssociationsFromMetadataAndLinkTerminationNames(new List<long>
                            {
                                metadataFrom!.Id!.Value
                            }, associationLinkTerminationNames)
                            .Where(a => a.AssociationDefinitionId == associationDefinition.Id).ToList();

                        var listIdAssociationsForMetadataFrom = associationsForMetadataFrom.Select(a => a.Id).ToList();

                        // The same search for the "to" instance.
                        var associationsForMetadataTo = _associationInstanceSearchService.GetAssociationsFromMetadataAndLinkTerminationNames(new List<long>
                            {
                                metadataTo!.Id!.Value
                            }, associationLinkTerminationNames)
                            .Where(a => a.AssociationDefinitionId == associationDefinition.Id).ToList();

                        var listIdAssociationsForMetadataTo = associationsForMetadataTo.Select(a => a.Id).ToList();

                        // An id common to both lists means one instance of this definition already
                        // joins the two metadata, so a second one is refused with 422.
                        var idsAssociationsOnBothMetadata =
                            listIdAssociationsForMetadataFrom.Intersect(listIdAssociationsForMetadataTo).ToList();

                        if (idsAssociationsOnBothMetadata.Any())
                        {
                            var associationAlreadyDefined =
                                $"Metadata instances {metadataFrom.Id} and {metadataTo.Id} are already associated for association definition Id {associationDefinition.Id}";
                            messagesResult.Add(associationAlreadyDefined);
                            codeResult = HttpStatusCode.UnprocessableEntity;
                        }
                        else
                        {
                            // For a ParentChild definition, any existing association of this
                            // definition on the "to" instance, in any termination, is refused as
                            // an existing parent. E.g. B already a child of A means linking C to B
                            // fails with 422.
                            if (associationDefinition.AssociationLinkType!.InternalName == "ParentChild" && listIdAssociationsForMetadataTo.Any())
                            {
                                var forbiddenParentChildAssociation =
                                    $"Metadata instance with id {metadataTo.Id} have already a parent for association definition Id {associationDefinition.Id}";
                                messagesResult.Add(forbiddenParentChildAssociation);
                                codeResult = HttpStatusCode.UnprocessableEntity;
                            }
                        }
                    }
                }
            }

            return new CheckElementResult { Messages = messagesResult, CodeResponse = codeResult };
        }

        /// <summary>
        /// Builds a new field value collection from the posted values, merges it into the
        /// instance's own values and saves when no error was recorded. An exception inside is
        /// caught and turned into a generic message, so the calling action answers 422 rather than
        /// 500, and the details are only logged.
        /// </summary>
        private void SaveAssociationWithFieldValue(ApiPostAssociationModel associationModel, AssociationInstance associationInstance, AssociationDefinition associationDefinition,
            List<Field> allFieldsForDefinition, ILanguage language, User user,
            List<string> errorMessages)
        {
            try
            {
                // The collection is bound to the definition and the field service before any value
                // is added to it.
                var fieldValueCollection = new FieldValueCollection(_fieldService, associationDefinition);

                // The factory's context is set here and again inside SetFieldValueCollection, so
                // values are created with this request's language and user.
                this.FieldValueFactory.SetContext(language, user);
                SetFieldValueCollection(associationDefinition, fieldValueCollection, language, associationModel.FieldValues, allFieldsForDefinition,
                    user, associationModel.IsReferenceData, associationInstance.IsNew, errorMessages);
                // The merge happens whether or not errors were recorded, so the in-memory instance
                // holds the merged values even when it is not saved.
                associationInstance.FieldValues.MergeFromCollection(fieldValueCollection);


                // The instance is saved only when SetFieldValueCollection has recorded no errors
                // such as unknown fields. Otherwise the caller answers 422 and nothing is saved.
                if (!errorMessages.Any())
                    _associationInstanceManagementService.UpdateAssociation(associationInstance, user.Id!.Value);
            }
            catch (Exception e)
            {
                // The exception text goes only to the log; the client sees this fixed message.
                errorMessages.Add("Error occurred while saving association instance");
                Logger.Error($"Error occurred while saving association instance - Message : {e.Message}");
            }
        }

        /// <summary>
        /// Turns each posted value into a field value in the collection, matching it to a
        /// definition field by id. Unknown ids add an error and the loop goes on, so all of them
        /// are reported; errors from formatting are appended through the ref list.
        /// </summary>
        private void SetFieldValueCollection(AssociationDefinition associationDefinition, FieldValueCollection fieldValueCollection, ILanguage language, 
            List<ApiPostFieldValueModel> fieldValues, List<Field> fields, User user, bool isReferenceData, bool forCreation, List<string> errorMessages)
        {
            this.FieldValueFactory.SetContext(language, user);
            foreach (var fieldValue in fieldValues)
            {
                var fieldFound = fields.FirstOrDefault(f => f.Id == fieldValue.FieldId);
                if (fieldFound is not null)
                    this.FormatFieldValueForRegistration(associationDefinition, fieldValueCollection, fieldValue, fieldFound, user, language, null, forCreation, null, ref errorMessages);
                else
                {
                    var fieldNotFoundMessage = $"No field with id {fieldValue.FieldId} found for association definition with id {associationDefinition.Id}";
                    errorMessages.Add(fieldNotFoundMessage);
                }
            }

            // The definition's flag decides whether the reference-data field is written at all;
            // the value written is the client's isReferenceData flag.
            if (associationDefinition.IsReferenceData)
            {
                //Update IsReferenceData for the field value
                var referenceDataField = fields.FirstOrDefault(f => f.InternalName == "IsReferenceData");
                // The field is found by internal name "IsReferenceData"; when the definition has
                // none, the error added here stops the save in SaveAssociationWithFieldValue.
                if (referenceDataField is not null)
                {
                    // The value is created from the posted flag for the acting user and added to
                    // the collection or updated there.
                    var referenceDataFieldValue = this.FieldValueFactory.Create(associationDefinition, referenceDataField, isReferenceData, null, null, user.Id);
                    fieldValueCollection.AddOrUpdate(referenceDataFieldValue, user.Id);
                }
                else
                {
                    var noReferenceDataField = $"No reference data field found for association definition with id {associationDefinition.Id}";
                    errorMessages.Add(noReferenceDataField);
                }
            }
        }


        /// <summary>
        /// Collects the time zone setting definition, the default language, the Internal category
        /// id and the metadata of each instance element, then has the API model load itself in
        /// COMPLETE serialization mode for the given user and language.
        /// </summary>
        private ApiAssociationInstanceModel GetAssociationInstanceModelForResult(AssociationInstance associationInstance, long userId, ILanguage language)
        {
            var timeZoneSettingDefinition = GetSettingDefinitionTimeZone();

            var defaultLanguage = _languageService.GetDefaultLanguage();
            // The Internal category id is passed to Load as internalFieldCategory; as in
            // CheckFormPosted, the category must exist or this line throws.
            var internalFieldCategoryId = _fieldCategoryService.GetByName("Internal")!.Id!.Value;

            var returnedAssociationInstanceModel = new ApiAssociationInstanceModel();
            
            // The element metadata are taken from the instance's own elements rather than loaded
            // again.
            var metadataInstanceElements = associationInstance.InstanceElements!.Select(ie => ie.Metadata).ToList();
            returnedAssociationInstanceModel.Load(associationInstance, metadataInstanceElements!, userId, language, defaultLanguage,
                serializePropertyMode: ApiSerializePropertyModeEnum.COMPLETE, userSettingService: _userSettingService, settingDefinitionTimeZone: timeZoneSettingDefinition, fieldValueEvaluator: _fieldValueEvaluator, 
                dataTypeConversionManager:_dataTypeConversionManager, internalFieldCategory: internalFieldCategoryId);

            return returnedAssociationInstanceModel;
        }
    }
}
