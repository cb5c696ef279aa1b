/*
 * Shared base for the API controllers: it authenticates each request from token headers, checks
 * language, metadata type, metadata instance, association and field parameters against the
 * caller's rights, and handles file attachments and the conversion of posted field values. The
 * Check methods do not throw. They return a result object that holds an HTTP status code and a
 * list of messages, so a derived action can answer with that code whenever it is not OK. The user
 * id that CheckAccessToken yields is what the later access checks take. Rights come from two
 * sources: role-level read rights per metadata type, and per-domain role rights combined with the
 * workflow states the user may see. Posted values are converted by the field value services and
 * written into a FieldValueCollection that the caller supplies.
 */
using Azure.Search.Documents.Indexes.Models;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Statistic;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Contracts.Constants.API;
using CalreVik.Contracts.Constants.Security;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.BLL.Api.Result;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Api.Models.AssociationDefinition;
using CalreVik.Front.UI.Areas.Api.Models.AssociationInstance;
using CalreVik.Front.UI.Areas.Api.Models.Field;
using CalreVik.Front.UI.Areas.Api.Models.Metadata;
using CalreVik.Front.UI.Areas.Api.Models.MetadataType;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Net;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Primitives;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace CalreVik.Front.UI.Areas.Api.Controllers
{
    public class ApiControllerBase : CalreVikControllerTracking
    {
        /// <summary>
        /// Static logger shared by all instances; in this class it records failures caught while
        /// formatting posted field values.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Validates the ApiTokenName and ApiToken header pair against the requested API action;
        /// only CheckAccessToken uses it.
        /// </summary>
        private readonly CalreVik.BLL.Services.APITokens.IApiTokenManagementService _apiTokenManagementService;

        private readonly CalreVik.BLL.Core.Services.Globalization.Abstractions.ILanguageService _languageService;
        private readonly CalreVik.BLL.Core.Services.Abstractions.IMetadataTypeService _metadataTypeService;
        private readonly CalreVik.BLL.Services.Security.IUserSecurityService _userSecurityService;
        private readonly CalreVik.BLL.Core.Services.Abstractions.IUserRoleService _userRoleService;
        private readonly CalreVik.BLL.Core.Services.Abstractions.Settings.IUserSettingService _userSettingService;
        private readonly CalreVik.BLL.Core.Services.Abstractions.IMetadataInstanceService _metadataInstanceService;
        private readonly CalreVik.BLL.Core.Services.Abstractions.IUserService _userService;
        private readonly CalreVik.BLL.Services.Workflows.WorkflowsEngine.IWorkflowEngine _workflowEngine;
        private readonly CalreVik.BLL.Core.Services.Abstractions.IFieldService _fieldService;
        private readonly CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationDefinitionService _associationDefinitionService;
        private readonly CalreVik.BLL.Core.Services.Abstractions.IDomainInDomainGroupService _domainInDomainGroupService;
        private readonly CalreVik.BLL.Core.Services.Abstractions.Settings.ISettingUsageService _settingUsageService;
        private readonly CalreVik.BLL.Core.Services.Abstractions.Settings.ISettingDefinitionService _settingDefinitionService;
        private readonly CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationInstanceService _associationInstanceService;
        private readonly CalreVik.Front.BLL.FileAttachment.IMetadataFileAttachmentUpdateService _metadataFileAttachmentUpdateService;
        private readonly CalreVik.BLL.Services.Abstractions.TagTransformationManager.ITagTransformationManager _tagTransformationManager;
        /// <summary>
        /// Shared factory instance. SetContext changes its state, so each Create must be preceded
        /// by a SetContext for the current language and user.
        /// </summary>
        private readonly CalreVik.BLL.Core.Factories.Meta.FieldValueFactory FieldValueFactory;
        private readonly CalreVik.BLL.Services.ValueLists.Choices.IValueListChoicesManagementService _valueListChoicesManagementService;
        private readonly CalreVik.BLL.Services.FieldValues.IFieldValueTransformation _fieldValueTransformation;
        private readonly CalreVik.BLL.Services.FieldValues.IFieldValueEvaluator _fieldValueEvaluator;
        private readonly CalreVik.BLL.Core.Services.Abstractions.IFieldCategoryService _fieldCategoryService;

        /// <summary>
        /// Six of these services (session, context and action tracking, metadata instance, context
        /// and session) are handed to the tracking base class; the rest are kept in the fields
        /// below. The metadata instance service goes to both.
        /// </summary>
        public ApiControllerBase(CalreVik.BLL.Services.APITokens.IApiTokenManagementService apiTokenManagementService,
            CalreVik.BLL.Core.Services.Globalization.Abstractions.ILanguageService languageService,
            CalreVik.BLL.Core.Services.Abstractions.IMetadataTypeService metadataTypeService,
            CalreVik.BLL.Services.Security.IUserSecurityService userSecurityService,
            CalreVik.BLL.Core.Services.Abstractions.IUserRoleService userRoleService,
            CalreVik.BLL.Services.Statistic.ISessionManagementService sessionManagementService,
            CalreVik.BLL.Services.Statistic.IActionTrackingManagementService actionTrackingManagementService,
            CalreVik.BLL.Services.Statistic.IContextManagementService contextManagementService,
            CalreVik.BLL.Core.Services.Abstractions.IMetadataInstanceService metadataInstanceService,
            CalreVik.BLL.Core.Services.Abstractions.Statistic.IContextService contextService,
            CalreVik.BLL.Core.Services.Abstractions.Statistic.ISessionService sessionService,
            CalreVik.BLL.Core.Services.Abstractions.IUserService userService,
            CalreVik.BLL.Services.Workflows.WorkflowsEngine.IWorkflowEngine workflowEngine,
            CalreVik.BLL.Core.Services.Abstractions.IFieldService fieldService,
            CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationDefinitionService associationDefinitionService,
            CalreVik.BLL.Core.Services.Abstractions.IDomainInDomainGroupService domainInDomainGroupService,
            CalreVik.BLL.Core.Services.Abstractions.Settings.IUserSettingService userSettingService,
            CalreVik.BLL.Core.Services.Abstractions.Settings.ISettingUsageService settingUsageService,
            CalreVik.BLL.Core.Services.Abstractions.Settings.ISettingDefinitionService settingDefinitionService,
            CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationInstanceService associationInstanceService,
            CalreVik.Front.BLL.FileAttachment.IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService,
            CalreVik.BLL.Services.Abstractions.TagTransformationManager.ITagTransformationManager tagTransformationManager,
            CalreVik.BLL.Core.Factories.Meta.FieldValueFactory fieldValueFactory,
            CalreVik.BLL.Services.ValueLists.Choices.IValueListChoicesManagementService valueListChoicesManagementService,
            CalreVik.BLL.Services.FieldValues.IFieldValueTransformation fieldValueTransformation,
            CalreVik.BLL.Services.FieldValues.IFieldValueEvaluator fieldValueEvaluator,
            CalreVik.BLL.Core.Services.Abstractions.IFieldCategoryService fieldCategoryService) : base(
                sessionManagementService, contextManagementService,
                actionTrackingManagementService, metadataInstanceService,
                contextService, sessionService)
        {
            _apiTokenManagementService = apiTokenManagementService;
            _languageService = languageService;
            _metadataTypeService = metadataTypeService;
            _userSecurityService = userSecurityService;
            _userRoleService = userRoleService;

            _metadataInstanceService = metadataInstanceService;
            _userService = userService;
            _workflowEngine = workflowEngine;
            _fieldService = fieldService;
            _associationDefinitionService = associationDefinitionService;
            _domainInDomainGroupService = domainInDomainGroupService;
            _userSettingService = userSettingService;
            _settingUsageService = settingUsageService;
            _settingDefinitionService = settingDefinitionService;
            _associationInstanceService = associationInstanceService;

            _metadataFileAttachmentUpdateService = metadataFileAttachmentUpdateService;

            _tagTransformationManager = tagTransformationManager;

            FieldValueFactory = fieldValueFactory;

            _fieldValueTransformation = fieldValueTransformation;
            _valueListChoicesManagementService = valueListChoicesManagementService;

            _fieldValueEvaluator = fieldValueEvaluator;

            _fieldCategoryService = fieldCategoryService;
        }

        /// <summary>
        /// Reads both token headers and collects a message for each one that is missing, so a
        /// request lacking both gets two messages and 400. Only when neither is missing is the
        /// token validated. It must be authorized and not flagged invalid to give 200 and a user
        /// id; any other outcome gives 401 with no message.
        /// </summary>
        protected CheckTokenResult CheckAccessToken(ApiAction apiAction, ApiContextAction apiContextAction, long? metadataInstanceId = null)
        {
            CheckTokenResult result = new CheckTokenResult();

            StringValues tokenName = Request.Headers["ApiTokenName"];
            if (string.IsNullOrEmpty(tokenName))
            {
                result.CodeResponse = HttpStatusCode.BadRequest;
                result.Messages.Add("Missing ApiTokenName value");
            }
            StringValues tokenValue = Request.Headers["ApiToken"];
            if (string.IsNullOrEmpty(tokenValue))
            {
                result.CodeResponse = HttpStatusCode.BadRequest;
                result.Messages.Add("Missing ApiToken value");
            }

            // Both header checks only ever set BadRequest, so this test means "both headers were
            // present".
            if (result.CodeResponse != HttpStatusCode.BadRequest)
            {
                TokenAccessResult tokenResult = _apiTokenManagementService.IsValid(tokenName, tokenValue, apiAction);
                if (tokenResult.Authorized && !tokenResult.InvalidToken)
                {
                    result.UserId = tokenResult.UserId;
                    result.CodeResponse = HttpStatusCode.OK;
                    // API session tracking is recorded only for a successful token, and it is tied
                    // to the context action and the optional metadata instance id.
                    ManageSessionTrackingForApi((long)result.UserId, apiContextAction, metadataInstanceId);
                }
                else
                {
                    result.CodeResponse = HttpStatusCode.Unauthorized;
                }
            }

            return result;
        }

        /// <summary>
        /// An empty or null ISO code gives 400. A code with no language, or one whose language is
        /// not visible, gives 404, so hidden languages are reported as unknown to the API. On 200
        /// the result holds both the Language and its id.
        /// </summary>
        protected CheckLanguageResult CheckLanguageParameter(string languageIso)
        {
            CheckLanguageResult result = new CheckLanguageResult();
            if (string.IsNullOrEmpty(languageIso))
            {
                result.CodeResponse = HttpStatusCode.BadRequest;
                result.Messages.Add("Missing Language value");
            }
            else
            {
                Language language = _languageService.GetByISO(languageIso);
                if (language == null || !language.IsVisible)
                {
                    result.CodeResponse = HttpStatusCode.NotFound;
                    result.Messages.Add($"Language not found for ISO {languageIso}");
                }
                else
                {
                    result.Language = language;
                    result.LanguageId = language.Id;
                    result.CodeResponse = HttpStatusCode.OK;
                }
            }

            return result;
        }

        /// <summary>
        /// The list of readable type ids is computed before the type is looked up, and it is built
        /// from the user's roles only, with no domain. A missing or invisible type gives 404 before
        /// the rights are checked, so a caller cannot tell a hidden type from one that does not
        /// exist. The result always carries the id and whatever entity was found, even on failure.
        /// </summary>
        protected CheckMetadataTypeResult CheckMetadataTypeAccess(long metadataTypeId, long userId)
        {
            List<long> metadataTypeIdsAllowReadForUser = GetMetadataTypeAllowReadForUser(userId);

            MetadataType metadataType = _metadataTypeService.GetById(metadataTypeId);
            HttpStatusCode codeResponse = HttpStatusCode.OK;
            List<string> messages = new List<string>();

            if (metadataType == null || !metadataType.IsVisible)
            {
                messages.Add($"Metadata type not found for Id {metadataTypeId}");
                codeResponse = HttpStatusCode.NotFound;
            }
            else if (!metadataTypeIdsAllowReadForUser.Any(id => id == metadataType.Id.Value))
            {
                messages.Add($"Access Denied for metadata type with Id {metadataTypeId}");
                codeResponse = HttpStatusCode.Forbidden;
            }

            CheckMetadataTypeResult result = new CheckMetadataTypeResult()
            {
                CodeResponse = codeResponse,
                Messages = messages,
                MetadataTypeId = metadataTypeId,
                MetadataType = metadataType
            };
            return result;
        }

        /// <summary>
        /// A definition is readable only when the user can read the metadata type of every one of
        /// its element definitions. Deleted definitions are reported as not found.
        /// </summary>
        protected CheckAssociationDefinitionResult CheckAssociationDefinitionAccess(long associationDefinitionId, long userId)
        {
            List<long> allMetadataTypeIdsAllowRead = GetMetadataTypeAllowReadForUser(userId);

            CalreVik.BLL.Core.Entities.Associations.AssociationDefinition associationDefinition = _associationDefinitionService.GetById(associationDefinitionId);
            HttpStatusCode codeResponse = HttpStatusCode.OK;
            List<string> messages = new List<string>();

            if (associationDefinition == null || associationDefinition.IsDeleted)
            {
                messages.Add($"Association definition not found for Id {associationDefinitionId}");
                codeResponse = HttpStatusCode.NotFound;
            }
            else if (!associationDefinition.ElementDefinitions.All(ed => allMetadataTypeIdsAllowRead.Any(id => id == ed.MetadataTypeId.Value)))
            {
                messages.Add($"Access Denied for association definition with Id {associationDefinitionId}");
                codeResponse = HttpStatusCode.Forbidden;
            }

            CheckAssociationDefinitionResult result = new CheckAssociationDefinitionResult()
            {
                CodeResponse = codeResponse,
                Messages = messages,
                AssociationDefinition = associationDefinition,
                AssociationDefinitionId = associationDefinitionId
            };
            return result;
        }

        /// <summary>
        /// Runs three gates in order: existence (404 if missing or deleted), workflow state (403 if
        /// the instance has a state outside the user's allowed states), then domain rights (403
        /// without a read right for the instance's domain and type). Domain and DomainId are filled
        /// only when the first two gates pass.
        /// </summary>
        protected CheckMetadataResult CheckMetadataAccess(long metadataId, long userId)
        {
            MetadataInstance metadataInstance = _metadataInstanceService.GetById(metadataId);
            User user = _userService.GetById(userId);
            List<long> allowedStates = _workflowEngine.GetAllowedState(user).ToList();

            HttpStatusCode codeResponse = HttpStatusCode.OK;
            List<string> messages = new List<string>();
            Domain domain = null;
            long? domainId = null;

            if (metadataInstance == null || metadataInstance.IsDeleted)
            {
                messages.Add($"Metadata instance not found for Id {metadataId}");
                codeResponse = HttpStatusCode.NotFound;
            }
            else if (metadataInstance.StateId != null && !allowedStates.Contains((long)metadataInstance.StateId))
            {
                messages.Add("Access denied for Metadata instance");
                codeResponse = HttpStatusCode.Forbidden;
            }
            else
            {
                // The domain comes from the instance and its id feeds the domain-level right
                // lookup. It is also returned, so callers can reuse it without another query.
                domain = (Domain)metadataInstance.GetDomain();
                domainId = domain.Id.Value;

                List<DomainRoleMetadataRights> allDomainMetadataRights = GetDomainRoleMetadataRightsForUser(user);

                if (!UserHasMetadataInstanceAccessForRead(allDomainMetadataRights, (long)domainId, (long)metadataInstance.MetadataTypeId))
                {
                    messages.Add("Access denied for Metadata instance");
                    codeResponse = HttpStatusCode.Forbidden;
                }
            }

            CheckMetadataResult result = new CheckMetadataResult()
            {
                CodeResponse = codeResponse,
                Messages = messages,
                Domain = domain,
                DomainId = domainId,
                MetadataInstance = metadataInstance,
                MetadataInstanceId = metadataId
            };
            return result;
        }

        /// <summary>
        /// Loads the association and gathers the metadata instances of its elements, then delegates
        /// the decision to CheckAssociationInstanceAccessFromMetadataInstances. With writeAction
        /// false, readability of every element is enough. With writeAction true, the user also
        /// needs an edit right on at least one element. On 403 the message starts with "Edition" or
        /// "Access" according to the mode. MetadataInstances stays an empty list when the
        /// association is not found.
        /// </summary>
        protected CheckAssociationResult CheckAssociationAccess(long associationId, long userId, bool writeAction)
        {
            HttpStatusCode codeResponse = HttpStatusCode.OK;
            List<string> messages = new List<string>();
            List<MetadataInstance> associatedMetadataInstances = new List<MetadataInstance>();

            AssociationInstance associationInstance = _associationInstanceService.GetById(associationId);
            if (associationInstance == null || associationInstance.IsDeleted)
            {
                messages.Add($"Association instance not found for Id {associationId}");
                codeResponse = HttpStatusCode.NotFound;
            }
            else
            {
                associatedMetadataInstances = associationInstance.InstanceElements.Select(ie => ie.Metadata).ToList();
                User user = _userService.GetById(userId);

                List<DomainRoleMetadataRights> allDomainMetadataRights = GetDomainRoleMetadataRightsForUser(user);
                List<long> allowedStatesIds = _workflowEngine.GetAllowedState(user).ToList();

                if (!CheckAssociationInstanceAccessFromMetadataInstances(associatedMetadataInstances, allDomainMetadataRights, allowedStatesIds, writeAction))
                {
                    string actionTag = writeAction ? "Edition" : "Access";
                    messages.Add($"{actionTag} denied for association instance with id {associationId}");
                    codeResponse = HttpStatusCode.Forbidden;
                }
            }

            CheckAssociationResult result = new CheckAssociationResult()
            {
                CodeResponse = codeResponse,
                Messages = messages,
                AssociationInstanceId = associationId,
                AssociationInstance = associationInstance,
                MetadataInstances = associatedMetadataInstances
            };
            return result;
        }

        /// <summary>
        /// typeId may be either a metadata type id or an association definition id, because a field
        /// matches when either of its owner ids equals it. Checks run in order: not found or
        /// deleted gives 404, a field of another type gives 400, and when forEdition is set a
        /// non-editable field gives 403.
        /// </summary>
        protected CheckFieldResult CheckFieldAccess(long fieldId, long typeId, bool forEdition)
        {
            Field field = _fieldService.GetById(fieldId);
            HttpStatusCode codeResponse = HttpStatusCode.OK;
            List<string> messages = new List<string>();

            if (field == null || field.IsDeleted)
            {
                messages.Add($"Field not found for id {fieldId}");
                codeResponse = HttpStatusCode.NotFound;
            }
            else
            {
                if (!(field.MetadataTypeId == typeId || field.AssociationDefinitionId == typeId))
                {
                    messages.Add("Unexpected field");
                    codeResponse = HttpStatusCode.BadRequest;
                }
                else if (forEdition && !field.IsEditable)
                {
                    messages.Add("Edition denied for this field");
                    codeResponse = HttpStatusCode.Forbidden;
                }
            }

            CheckFieldResult result = new CheckFieldResult()
            {
                CodeResponse = codeResponse,
                Messages = messages,
                Field = field,
                FieldId = fieldId
            };
            return result;
        }

        /// <summary>
        /// Validates mandatory fields for a create (isNew) or an update and answers 422 with the
        /// ids of the missing fields, or 200. Example for a create with mandatory {1, 2} and posted
        /// [{1,"a"}]: field 2 has no posted value, so the message lists 2. Example for an update
        /// with the same mandatory set and posted [{1,""}]: field 1 is posted empty, so the first
        /// test fails at once.
        /// </summary>
        protected CheckElementResult CheckPostedFields(List<long> mandatoryFieldIdsFromType, List<ApiPostFieldValueModel> fieldValuesPosted, FieldValueCollection fieldValueCollection, ILanguage language, bool isNew)
        {
            List<string> messages = new List<string> { };

            // Three views of the posted list: every posted id, ids posted with a non-empty value,
            // and mandatory ids posted with an empty value (an explicit attempt to clear a
            // mandatory field).
            List<long> fieldsPosted = fieldValuesPosted.Select(fv => (long)fv.FieldId).ToList();
            List<long> fieldsPostedWithValue = fieldValuesPosted.Where(fv => !string.IsNullOrEmpty(fv.Value)).Select(fv => (long)fv.FieldId).ToList();
            List<long> mandatoryFieldsEmpty = fieldValuesPosted.Where(fv => mandatoryFieldIdsFromType.Contains((long)fv.FieldId) && string.IsNullOrEmpty(fv.Value)).Select(fv => (long)fv.FieldId).ToList();

            // For an update, only explicitly emptied mandatory fields fail here, because omitted
            // fields may already be stored. For a create, every mandatory field must also be
            // posted with a value.
            if (mandatoryFieldsEmpty.Any() || (isNew && !mandatoryFieldIdsFromType.All(f => fieldsPostedWithValue.Contains(f))))
            {
                // This lists every mandatory field without a posted value, so on an update it can
                // also name omitted fields that already hold a stored value.
                List<long> missingFields = mandatoryFieldIdsFromType.Where(f => !fieldsPostedWithValue.Contains(f)).ToList();
                string message = $"Missing or empty mandatory field(s) - Fields : {string.Join<long>(',', missingFields)}";
                messages.Add(message);

                CheckElementResult result_ = new CheckElementResult()
                {
                    CodeResponse = HttpStatusCode.UnprocessableEntity,
                    Messages = messages
                };
                return result_;
            }

            if (!isNew)
            {
                // For an update, the stored values are read for the request language with the
                // default language as a second language id. Mandatory fields that already hold a
                // non-empty value count as present.
                long defaultLanguageId = _languageService.GetDefaultLanguageId();
                List<long?> mandatoryFieldsAlreadyExistsAndNotEmpty = fieldValueCollection.GetListForLanguage((long)language.Id, defaultLanguageId).Where(fv => fv.Field.IsMandatory && !string.IsNullOrEmpty(fv.Value))
                    .Select(fv => fv.FieldId).ToList();
                List<long> missingFields = mandatoryFieldIdsFromType.Where(f => !mandatoryFieldsAlreadyExistsAndNotEmpty.Contains(f)).ToList();

                // A mandatory field is missing only if it has no stored value and was not posted.
                // Example: mandatory {1, 2} with a stored value for 1 only, and posted [{2,"x"}],
                // leaves nothing missing. Fields posted empty were already rejected above.
                IEnumerable<long> finalMissingFields = missingFields.Where(f => !fieldsPosted.Contains(f));

                if (finalMissingFields.Any())
                {
                    string message = $"Missing or empty mandatory field(s) - Fields : {string.Join<long>(',', finalMissingFields)}";
                    messages.Add(message);

                    CheckElementResult result_ = new CheckElementResult()
                    {
                        CodeResponse = HttpStatusCode.UnprocessableEntity,
                        Messages = messages
                    };
                    return result_;
                }
            }

            CheckElementResult result = new CheckElementResult()
            {
                CodeResponse = HttpStatusCode.OK
            };
            return result;
        }

        /// <summary>
        /// Returns false at the first element that is deleted, in a workflow state the user may not
        /// see, outside the domain set, or unreadable in its domain. Otherwise it returns true for
        /// reads and, for writes, whether at least one element was editable. An empty list gives
        /// true for a read and false for a write.
        /// </summary>
        private bool CheckAssociationInstanceAccessFromMetadataInstances(List<MetadataInstance> metadataInstances, List<DomainRoleMetadataRights> allDomainMetadataRights, List<long> allowedStates, bool writeAction)
        {
            List<long> allDomainsIdAcrossDomainGroups = null;
            bool userHasAccessForEdition = false;
            foreach (MetadataInstance metadataInstance in metadataInstances)
            {
                if (metadataInstance.IsDeleted)
                {
                    return false;
                }

                if (metadataInstance.StateId != null && !allowedStates.Contains((long)metadataInstance.StateId))
                {
                    return false;
                }

                long domainId = metadataInstance.GetDomainId().Value;
                // The domain set is fetched once, from the first element's domain across its
                // domain groups. Every later element is tested against that same set, so an
                // element in an unrelated domain group makes the whole association inaccessible.
                if (allDomainsIdAcrossDomainGroups == null)
                {
                    allDomainsIdAcrossDomainGroups = _domainInDomainGroupService.GetAllDomainsAcrossDomainGroups(domainId);
                }

                if (!allDomainsIdAcrossDomainGroups.Contains(domainId) || !UserHasMetadataInstanceAccessForRead(allDomainMetadataRights, domainId, (long)metadataInstance.MetadataTypeId))
                {
                    return false;
                }

                if (writeAction)
                {
                    // Edit rights are not required on every element: one editable element is
                    // enough to allow the write, as long as all elements passed the read checks.
                    if (UserHasMetadataInstanceAccessForEdition(allDomainMetadataRights, domainId, (long)metadataInstance.MetadataTypeId))
                    {
                        userHasAccessForEdition = true;
                    }
                }
            }

            if (!writeAction)
            {
                return true;
            }
            return userHasAccessForEdition;
        }

        /// <summary>
        /// Needs a single rights entry that matches domain and type and allows read. Entries for
        /// the same domain and type are not merged, so a match on domain alone or on type alone
        /// does not grant access.
        /// </summary>
        private bool UserHasMetadataInstanceAccessForRead(List<DomainRoleMetadataRights> allDomainMetadataRights, long domainId, long metadataTypeId)
        {
            return allDomainMetadataRights.Any(drmr => drmr.AllowRead && drmr.DomainId == domainId && drmr.MetadataTypeId == metadataTypeId);
        }

        /// <summary>
        /// Same matching rule as the read check, but on AllowEdition. A read right is not implied,
        /// so callers test read separately.
        /// </summary>
        protected bool UserHasMetadataInstanceAccessForEdition(List<DomainRoleMetadataRights> allDomainMetadataRights, long domainId, long metadataTypeId)
        {
            bool hasRights = allDomainMetadataRights.Any(drmr => drmr.AllowEdition && drmr.DomainId == domainId && drmr.MetadataTypeId == metadataTypeId);
            return hasRights;
        }

        /// <summary>
        /// Filters a list of associations down to those the user can read, counts them, and turns
        /// one page of 50 into API models. The metadata instances of all associations are loaded in
        /// one query over their distinct ids, and each association then picks its own elements from
        /// that list in memory. Rights, allowed states, the default language, the "Internal" field
        /// category and the time-zone setting definition are each resolved once and shared across
        /// all models.
        /// </summary>
        protected ApiAssociationListModel GetAllowedAssociationInstancesForUserFromAssociationInstances(List<AssociationInstance> associationInstances, User user, ILanguage language, IFieldValueEvaluator fieldValueEvaluator, ApiSerializePropertyModeEnum apiSerializePropertyModeEnum, int pageIndex)
        {
            ApiAssociationListModel apiAssociationListModel = new ApiAssociationListModel();
            List<long> allowedStatesIds = _workflowEngine.GetAllowedState(user).ToList();
            List<long> allInstancesIfOfAssociationInstances = associationInstances.SelectMany(a => a.InstanceElements.Select(ie => (long)ie.MetadataId)).Distinct().ToList();
            List<MetadataInstance> allMetadataInstancesFromAssociationInstances = _metadataInstanceService.GetByIdsFromDataBase(allInstancesIfOfAssociationInstances);

            List<DomainRoleMetadataRights> allowedUserDomainRoleMetadataRights = GetDomainRoleMetadataRightsForUser(user);

            Language defaultLanguage = _languageService.GetDefaultLanguage();
            DataTypeConversionManager compareDataTypeToken = new DataTypeConversionManager();
            FieldCategory internalFieldCategory = _fieldCategoryService.GetByName("Internal");

            List<AssociationInstance> allowedAssociations = new List<AssociationInstance>();
            Dictionary<long, List<MetadataInstance>> allowedAssociationInstancesAssociatedMetadataInstances = new Dictionary<long, List<MetadataInstance>> { };
            foreach (AssociationInstance associationInstance in associationInstances)
            {
                List<long> metadataIdsAssociated = associationInstance.InstanceElements.Select(ie => (long)ie.MetadataId).ToList();
                // Only instances returned by the bulk load can be matched, so an element id that
                // the query did not return is simply absent from this association's list.
                List<MetadataInstance> metadataInstances = allMetadataInstancesFromAssociationInstances.Where(mi => metadataIdsAssociated.Contains((long)mi.Id)).ToList();

                // The dictionary is keyed by association id, so an association that appears twice
                // in the input is checked and listed once. Access is always checked here in read
                // mode.
                if (!allowedAssociationInstancesAssociatedMetadataInstances.ContainsKey((long)associationInstance.Id))
                {
                    if (CheckAssociationInstanceAccessFromMetadataInstances(metadataInstances, allowedUserDomainRoleMetadataRights, allowedStatesIds, false))
                    {
                        allowedAssociationInstancesAssociatedMetadataInstances[(long)associationInstance.Id] = metadataInstances;
                        allowedAssociations.Add(associationInstance);
                    }
                }
            }

            apiAssociationListModel.NumberOfAssociation = allowedAssociations.Count;
            // Both counts cover only the associations the user may read, not the whole input list.
            apiAssociationListModel.NumberOfPages = GetNumberOfPages(allowedAssociations.Count);

            const int pageSize = 50;
            // Page numbers start at 1. Example: page 3 skips 100 and takes up to 50, which gives
            // items 101 to 150 of the allowed list.
            int skipElementValue = pageSize * (pageIndex - 1);
            List<AssociationInstance> allowedAssociationsPage = allowedAssociations.Skip(skipElementValue).Take(pageSize).ToList();
            List<ApiAssociationInstanceModel> apiAssociationInstanceModels = new List<ApiAssociationInstanceModel>();
            foreach (AssociationInstance associationInstance in allowedAssociationsPage)
            {
                // Every association on the page came from the allowed list, so it always has an
                // entry here; the lookup provides the element instances stored during filtering.
                if (allowedAssociationInstancesAssociatedMetadataInstances.ContainsKey((long)associationInstance.Id))
                {
                    List<MetadataInstance> metadataInstances = allowedAssociationInstancesAssociatedMetadataInstances[(long)associationInstance.Id];
                    ApiAssociationInstanceModel apiAssociationInstanceModel = new ApiAssociationInstanceModel();
                    apiAssociationInstanceModel.Load(associationInstance, metadataInstances, (long)user.Id, language, defaultLanguage, apiSerializePropertyModeEnum, _userSettingService,
                        GetSettingDefinitionTimeZone(), fieldValueEvaluator, compareDataTypeToken, (long)internalFieldCategory.Id);
                    apiAssociationInstanceModels.Add(apiAssociationInstanceModel);
                }
            }


            apiAssociationListModel.AssociationInstances = apiAssociationInstanceModels;

            return apiAssociationListModel;
        }

        /// <summary>
        /// Divides by the fixed page size of 50 and rounds up, using decimal so no fraction is
        /// lost. Example: 101 items gives 2.02, which becomes 3 pages; 50 gives 1; 0 gives 0.
        /// </summary>
        protected long GetNumberOfPages(long numberItems)
        {
            decimal result = decimal.Divide(numberItems, 50);
            return (long)Math.Ceiling(result);
        }

        /// <summary>
        /// Finds the setting usage for user settings and, within it, the definition keyed
        /// "Usr_SelectedTimeZone". Association models receive this definition so they can format
        /// values in the user's time zone.
        /// </summary>
        protected ISettingDefinition GetSettingDefinitionTimeZone()
        {
            SettingUsage settingUsage = _settingUsageService.GetUserSettingsUsage();
            ISettingDefinition settingDefinitionTimeZone = _settingDefinitionService.GetByKey(
                "Usr_SelectedTimeZone", settingUsage);

            return settingDefinitionTimeZone;
        }

        /// <summary>
        /// Builds the role-level list of metadata type ids the user can read: the user's roles,
        /// then the metadata rights of those roles, keeping only read rights and removing duplicate
        /// type ids. Domains are ignored here, unlike the domain rights used for instances.
        /// </summary>
        protected List<long> GetMetadataTypeAllowReadForUser(long userId)
        {
            List<long> roleIds = _userRoleService.GetForUser((long)userId).Select(ur => (long)ur.RoleId)
                .ToList();
            List<long> allMetadataTypeIdsAllowRead = _userSecurityService.GetAllMetadataRightsForRoles(roleIds)
                .Where(rrm => rrm.AllowRead).Select(rrm => (long)rrm.MetadataTypeId).Distinct().ToList();
            return allMetadataTypeIdsAllowRead;
        }

        /// <summary>
        /// Resolves the roles the user holds together with their domains, then the metadata rights
        /// for those role and domain pairs. The instance and association checks use this list to
        /// match rights by domain and type.
        /// </summary>
        protected List<DomainRoleMetadataRights> GetDomainRoleMetadataRightsForUser(User user)
        {
            List<RoleAndDomain> roleAndDomains = _userSecurityService.GetOwnedRoleAndDomains(user).ToList();
            List<DomainRoleMetadataRights> allDomainMetadataRights =
                _userSecurityService.GetCurrentDomainRoleMetadataRights(roleAndDomains, user);
            return allDomainMetadataRights;
        }

        /// <summary>
        /// Builds the full-text value from the display value and strips script tags from it when it
        /// is not empty. The factory context is then set for this language and user before the
        /// field value is created. The collection adds the value or updates the existing one, and
        /// the user id is passed along. Language may be null, as it is for file attachments.
        /// </summary>
        private void AddOrUpdateFieldValueForCollection(FieldValueCollection fieldValueCollection, FieldAssociableElement associableElement,
           string value, object storableValue, Field field, long userId, ILanguage language)
        {
            string textComputedValue = FieldValueTransformation.GetFullTextComputedValue(value, field);
            if (!string.IsNullOrEmpty(textComputedValue))
            {
                textComputedValue = _tagTransformationManager.RemoveScriptTagsForValue(textComputedValue);
            }

            User user = _userService.GetById(userId);
            FieldValueFactory.SetContext(language, user);
            FieldValue fieldValue = FieldValueFactory.Create(associableElement, field, storableValue, textComputedValue, language, userId);
            fieldValueCollection.AddOrUpdate(fieldValue, userId);
        }

        /// <summary>
        /// Returns null on success, which tells the caller to go on; any non-null result is a
        /// response to return as is. The data type is checked before the file, so posting no file
        /// to a field that is not an attachment still gives the data type error. Both errors use
        /// 404 with a plain string body.
        /// </summary>
        protected ActionResult UploadAttachedFile(IFormFile file, Field field, FieldValueCollection fieldValueCollection,
            FieldAssociableElement fieldAssociableElement, long userId)
        {
            if (!field.DataType.Is("FileAttachment"))
            {
                string errorMessage = $"Field for id {field.Id} is not a file attachment data type";
                return StatusCode(404, errorMessage);
            }

            // The current attachment value is read before the upload so that re-posting the same
            // file can be detected.
            var fieldValueFileAttachment = fieldValueCollection.GetActiveFieldValue(field);

            if (file == null)
            {
                string errorMessage = $"File not found";
                return StatusCode(404, errorMessage);
            }

            string finalPhysicalName = "";
            using (MemoryStream stream = new MemoryStream())
            {
                // The upload is copied into memory, and the stream is handed to the MemoryFile for
                // the comparison and the update below.
                file.CopyTo(stream);
                // FileInfo.Name keeps only the last path segment of the posted file name; the MIME
                // type is guessed from the extension.
                FileInfo fi = new FileInfo(file.FileName);

                CalreVik.Framework.FileSystem.Types.MemoryFile memoryFile = new CalreVik.Framework.FileSystem.Types.MemoryFile(fi.Name, MimeHelper.GuessMimeType(file.FileName), stream);

                // An identical file leaves the collection untouched and answers 200 with "File not
                // change". In that case the method does not return null.
                if (fieldValueFileAttachment != null && _metadataFileAttachmentUpdateService.IsSameFile(fieldValueFileAttachment.Value, memoryFile))
                {
                    string message = "File not change";
                    return StatusCode(200, new List<string> { message });
                }

                FileAttachmentUpdateResult updateResult = _metadataFileAttachmentUpdateService.UpdateMetadataFileAttachment(memoryFile);

                if (updateResult.Result != FileAttachmentUpdateResultEnum.Success)
                {
                    return ManageNotSuccessFileUpload(updateResult);
                }

                // The stored physical name is captured inside the using block; the field value is
                // written only after the stream is released.
                finalPhysicalName = updateResult.PhysicalFileName;
            }

            // The field value keeps the original upload name as its display value and the physical
            // file name as its stored value, with no language.
            AddOrUpdateFieldValueForCollection(fieldValueCollection, fieldAssociableElement, file.FileName, finalPhysicalName, field, userId, null);

            return null;
        }

        /// <summary>
        /// Expects the result of CheckFieldAccess and passes a failed check through with its code
        /// and messages. The field must be a file attachment and must hold a non-empty active value
        /// that resolves to a stored file; each of these failures gives 404 with a message list.
        /// </summary>
        protected ActionResult GetAttachedFile(FieldValueCollection fieldValues, CheckFieldResult checkFieldAccess)
        {
            if (checkFieldAccess.CodeResponse != HttpStatusCode.OK)
            {
                return StatusCode((int)checkFieldAccess.CodeResponse, checkFieldAccess.Messages);
            }

            Field field = checkFieldAccess.Field;

            if (!field.DataType.Is("FileAttachment"))
            {
                string errorMessage = $"Field for id {field.Id} is not a file attachment data type";
                return StatusCode(404, new List<string> { errorMessage });
            }

            var fieldValueFileAttachment = fieldValues.GetActiveFieldValue(field);

            if (fieldValueFileAttachment == null || string.IsNullOrEmpty(fieldValueFileAttachment.Value))
            {
                string errorMessage = $"File not found";
                return StatusCode(404, new List<string> { errorMessage });
            }

            var file = _metadataFileAttachmentUpdateService.GetAttachedFile(fieldValueFileAttachment.Value);

            if (file == null)
            {
                string errorMessage = $"File not found";
                return StatusCode(404, new List<string> { errorMessage });
            }

            // The stored file is loaded with a generic binary MIME type.
            IMemoryFile memoryFile = file.GetAsMemoryFile("application/octet-stream");

            // The stream is rewound because File streams from the current position, and reading
            // the file may have left the position at the end.
            memoryFile.FileContent.Position = 0;
            // Drops everything up to and including the first underscore of the stored name.
            // Example: "a1b2_report.pdf" is downloaded as "report.pdf", while "a_b_c.txt" becomes
            // "b_c.txt".
            memoryFile.Filename = memoryFile.Filename.Split(new char[] { '_' }, 2)[1];

            return File(memoryFile.FileContent, memoryFile.FileMIMEType, memoryFile.Filename);
        }

        /// <summary>
        /// Maps a failed upload result to a response: an exception gives 500 with no body, a
        /// prohibited extension gives 415, and a file that is too large gives 413. Any other value
        /// falls through to 200 with "File not change".
        /// </summary>
        protected ActionResult ManageNotSuccessFileUpload(FileAttachmentUpdateResult updateResult)
        {
            if (updateResult.Result == FileAttachmentUpdateResultEnum.ExceptionError)
            {
                return StatusCode(500);
            }
            if (updateResult.Result == FileAttachmentUpdateResultEnum.FileExtensionProhibited)
            {
                string message = $"Prohibited File Extensions";
                return StatusCode(415, new List<string> { message });
            }
            if (updateResult.Result == FileAttachmentUpdateResultEnum.FileTooLarge)
            {
                string message = $"File too large";
                return StatusCode(413, new List<string> { message });
            }
            string noChangeMessage = $"File not change";
            return StatusCode(200, new List<string> { noChangeMessage });
        }

        /// <summary>
        /// Converts one posted value to its stored form and writes it into the collection. Any
        /// exception is caught and logged, and its message is appended to errorMessages, so callers
        /// collect errors over all fields and inspect the list instead of catching. An edit refusal
        /// from ManageFieldWithNoEditionPossibility also just adds a message and returns without
        /// writing.
        /// </summary>
        protected void FormatFieldValueForRegistration(FieldAssociableElement fieldAssociableElement, FieldValueCollection fieldValueCollection, ApiPostFieldValueModel apiFieldValue,
            Field field, User user, ILanguage language, long? domainId, bool forCreation, List<RoleAndDomain> rights,
            ref List<string> errorMessages)
        {
            try
            {
                // Predefined list fields skip the editability checks, so even a non-editable or
                // insert-only list field is converted and written.
                if (!field.DataType.Is("PredefinedList"))
                {
                    if (ManageFieldWithNoEditionPossibility(field, forCreation, ref errorMessages))
                    {
                        return;
                    }
                }

                string value = apiFieldValue.Value;
                // The field's initial value replaces an empty posted value only when initial
                // values are enabled and defined. This happens on creation, or on update when the
                // field refreshes on update and is not insert-only. The initial value is evaluated
                // for the field's data type before use.
                if (field.EnableInitialValueUsage && string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(field.InitialValue))
                {
                    if (forCreation || (field.RefreshInitialValueOnUpdate && !field.InsertOnly))
                    {
                        value = _fieldValueEvaluator.GetFieldValueForString(field.InitialValue, CalreVik.BLL.Services.Abstractions.TagTransformationManager.DataUsageEnum.FieldValue, field.DataType);
                    }
                }
                // A missing value becomes an empty string so the conversion and full-text steps
                // below always receive a string.
                if (value == null)
                {
                    value = string.Empty;
                }

                object serverValue;
                if (field.DataType.Is("PredefinedList"))
                {
                    // For a predefined list, the posted text is resolved to the value list choices
                    // valid for this field, domain, language and user. Only their ids are passed
                    // to the conversion.
                    List<ValueListChoice> valueListChoicesForField = _valueListChoicesManagementService.GetValueListChoicesForFieldAndDomain(value, field, domainId, language, user, forCreation);
                    List<long> choicesId = valueListChoicesForField.Select(vlc => (long)vlc.Id).ToList();
                    serverValue = _fieldValueTransformation.ClientToServer(field, choicesId, user, language.Id, rights);
                }
                else
                {
                    serverValue = _fieldValueTransformation.ClientToServer(field, value, user, language.Id, rights);
                }
                // A null conversion result is stored as an empty string rather than null.
                if (serverValue == null)
                {
                    serverValue = string.Empty;
                }

                AddOrUpdateFieldValueForCollection(fieldValueCollection, fieldAssociableElement, value, serverValue, field, (long)user.Id, language);
            }
            catch (Exception e)
            {
                string message = $"Error occurred while the formating field with id {field.Id} - Message : {e.Message}";
                Logger.Error(message);

                errorMessages.Add(message);
            }
        }

        /// <summary>
        /// Returns true and appends "reason - field id N" when the field cannot be written through
        /// this path, and false otherwise. Only the first matching reason is reported, in this
        /// order: parent reference field, file attachment (which has its own upload request),
        /// non-editable field, then insert-only field on an update.
        /// </summary>
        protected bool ManageFieldWithNoEditionPossibility(Field field, bool forCreation, ref List<string> errorMessages)
        {
            string noEditionMessage = "";
            if (field.DataType.IsParentReferenceField())
            {
                noEditionMessage = "Cannot edit a parent's field";
            }
            else if (field.DataType.Is("FileAttachment"))
            {
                noEditionMessage = "Cannot add file attachment. Use the appropriate request";
            }
            else if (!field.IsEditable)
            {
                noEditionMessage = "Field not editable";
            }
            else if (field.InsertOnly && !forCreation)
            {
                noEditionMessage = "Field cannot be updated";
            }

            if (!string.IsNullOrEmpty(noEditionMessage))
            {
                string message = $"{noEditionMessage} - field id {field.Id}";
                errorMessages.Add(message);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Answers 400 with a plain string body. The optional complement is appended to the message
        /// after "Out of range".
        /// </summary>
        protected ActionResult ManageOutOfRangePage(string complement = "")
        {
            string message = $"Unexpected value for page parameter - Out of range {complement}";
            HttpStatusCode codeResponse = HttpStatusCode.BadRequest;
            return StatusCode((int)codeResponse, message);
        }

    }
}
