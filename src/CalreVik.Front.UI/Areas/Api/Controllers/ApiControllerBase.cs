/*
 * Shared base for the API controllers. It turns request headers, ids and posted field values into
 * check results that carry an HTTP status code and messages, so a derived action can stop with
 * that code or go on with the entities the check loaded. The token check comes first, and only an
 * OK token result supplies the user id that the access checks on metadata types, association
 * definitions, metadata instances, associations and fields need. Read and edit rights are decided
 * against the user's domain-role metadata rights and the workflow states the user may see, which
 * are loaded once per call and reused for every instance examined. Field writes go through
 * CheckPostedFields and then FormatFieldValueForRegistration or UploadAttachedFile, which convert
 * the client value and add or replace it in a FieldValueCollection through the shared field value
 * factory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using CalreVik.BLL.Core.Collections.Fields;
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
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.API;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Net;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.BLL.Api.Result;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Api.Models.AssociationDefinition;
using CalreVik.Front.UI.Areas.Api.Models.AssociationInstance;
using CalreVik.Front.UI.Areas.Api.Models.Field;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Primitives;
using NLog;

namespace CalreVik.Front.UI.Areas.Api.Controllers
{
    public class ApiControllerBase : CalreVikControllerTracking
    {
        
        /// <summary>
        /// Validates the ApiTokenName/ApiToken header pair in CheckAccessToken and reports the user
        /// id the token belongs to.
        /// </summary>
        private readonly IApiTokenManagementService _apiTokenManagementService;
        
        /// <summary>
        /// Used only by GetMetadataInstanceParents to list the role ids of a user.
        /// </summary>
        private readonly IUserRoleService _userRoleService;
        
        /// <summary>
        /// Handed to each ApiAssociationInstanceModel.Load so the model can read the user's own
        /// settings, such as the selected time zone.
        /// </summary>
        private readonly IUserSettingService _userSettingService;
        
        /// <summary>
        /// One factory instance serves every field write of this controller;
        /// AddOrUpdateFieldValueForCollection sets its language and user context right before each
        /// Create, so the two calls must stay together.
        /// </summary>
        private readonly FieldValueFactory _fieldValueFactory;

        /// <summary>
        /// Evaluates a field's InitialValue expression when a posted value is empty in
        /// FormatFieldValueForRegistration.
        /// </summary>
        private readonly IFieldValueEvaluator _fieldValueEvaluator;

        /// <summary>
        /// Static, so one logger is shared by all derived controllers; it records only the
        /// exceptions caught while formatting posted field values.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();


       
        public ApiControllerBase(IApiTokenManagementService apiTokenManagementService, IUserRoleService userRoleService, IUserSettingService userSettingService,FieldValueFactory fieldValueFactory, IFieldValueEvaluator fieldValueEvaluator)
        {
            // Only these five services are kept in fields; every other service this class uses
            // comes through members of the base controller.
            _apiTokenManagementService = apiTokenManagementService;
            _userRoleService = userRoleService;
            _userSettingService = userSettingService;
            _fieldValueFactory = fieldValueFactory;
            _fieldValueEvaluator = fieldValueEvaluator;
        }

        /// <summary>
        /// Form the older API controllers call; the other services are the ones the base resolves on first use.
        /// </summary>
        public ApiControllerBase(IApiTokenManagementService apiTokenManagementService,
            CalreVik.BLL.Core.Services.Globalization.Abstractions.ILanguageService languageService,
            IMetadataTypeService metadataTypeService,
            CalreVik.BLL.Services.Security.IUserSecurityService userSecurityService,
            IUserRoleService userRoleService,
            CalreVik.BLL.Services.Statistic.ISessionManagementService sessionManagementService,
            CalreVik.BLL.Services.Statistic.IActionTrackingManagementService actionTrackingManagementService,
            CalreVik.BLL.Services.Statistic.IContextManagementService contextManagementService,
            IMetadataInstanceService metadataInstanceService,
            CalreVik.BLL.Core.Services.Abstractions.Statistic.IContextService contextService,
            CalreVik.BLL.Core.Services.Abstractions.Statistic.ISessionService sessionService,
            IUserService userService,
            CalreVik.BLL.Services.Workflows.WorkflowsEngine.IWorkflowEngine workflowEngine,
            IFieldService fieldService,
            CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationDefinitionService associationDefinitionService,
            IDomainInDomainGroupService domainInDomainGroupService,
            IUserSettingService userSettingService,
            ISettingUsageService settingUsageService,
            ISettingDefinitionService settingDefinitionService,
            CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationInstanceService associationInstanceService,
            IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService,
            CalreVik.BLL.Services.Abstractions.TagTransformationManager.ITagTransformationManager tagTransformationManager,
            FieldValueFactory fieldValueFactory,
            CalreVik.BLL.Services.ValueLists.Choices.IValueListChoicesManagementService valueListChoicesManagementService,
            IFieldValueTransformation fieldValueTransformation,
            IFieldValueEvaluator fieldValueEvaluator,
            IFieldCategoryService fieldCategoryService)
            : this(apiTokenManagementService, userRoleService, userSettingService, fieldValueFactory, fieldValueEvaluator)
        {
        }

        /// <summary>
        /// Check if the access token has the correct access for an api call
        /// </summary>
        protected CheckTokenResult CheckAccessToken(ApiAction apiAction, ApiContextAction apiContextAction, long? metadataInstanceId = null, string searchContent = null, bool fromExtension = false)
        {
            // Fills the result step by step: missing headers give 400 with one message per header,
            // a rejected token gives 401, and only a valid token gives 200 with UserId set.
            var result = new CheckTokenResult();

            // Calls from an extension skip the ApiTokenName header and pass an empty name, so only
            // the ApiToken header is required for them.
            var apiTokenName = fromExtension ? StringValues.Empty : Request.Headers["ApiTokenName"];
            
            if (!fromExtension && string.IsNullOrEmpty(apiTokenName))
            {
                result.CodeResponse = HttpStatusCode.BadRequest;
                result.Messages.Add("Missing ApiTokenName value");
            }
            // Both headers are checked before returning, so a request lacking both gets two
            // messages in one 400 response.
            var apiToken = Request.Headers["ApiToken"];
            if (string.IsNullOrEmpty(apiToken))
            {
                result.CodeResponse = HttpStatusCode.BadRequest;
                result.Messages.Add("Missing ApiToken value");
            }

            // The token service is never consulted when a header is missing, which keeps a 400
            // from being turned into 401.
            if (result.CodeResponse != HttpStatusCode.BadRequest)
            {
                var tokenAccessResult =  _apiTokenManagementService.IsValid(apiTokenName, apiToken, apiAction, fromExtension);
               
                
                // A result must be both authorized and not flagged as an invalid token; either
                // failing gives 401 with no message added.
                if (tokenAccessResult.Authorized && !tokenAccessResult.InvalidToken)
                {
                    result.UserId = tokenAccessResult.UserId;
                    result.CodeResponse = HttpStatusCode.OK;

                    // Session tracking runs only for an accepted token, using the token's user id
                    // together with the context action, instance id and search text given by the
                    // caller.
                    ManageSessionTrackingForApi(result.UserId.Value, apiContextAction, fromExtension, metadataInstanceId,
                        searchContent);
                }
                else
                {
                    result.CodeResponse = HttpStatusCode.Unauthorized;
                }
                
            }

            return result;
        }

        protected CheckLanguageResult CheckLanguageParameter(string languageIso)
        {
            // Maps the ISO code to a 400 when absent, a 404 when unknown or hidden, or a 200
            // carrying both the language and its id.
            var result = new CheckLanguageResult();

            if (string.IsNullOrEmpty(languageIso))
            {
                result.CodeResponse = HttpStatusCode.BadRequest;
                result.Messages.Add("Missing Language value");
            }
            else
            {
                var language = LanguageService.GetByISO(languageIso);
                // A language that exists but is not visible is reported exactly like one that does
                // not exist.
                if (language == null || !language.IsVisible)
                {
                    result.CodeResponse = HttpStatusCode.NotFound;
                    result.Messages.Add("Language not found for ISO " + languageIso);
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

        protected CheckMetadataTypeResult CheckMetadataTypeAccess(long metadataTypeId, long userId)
        {
            // The readable type ids ignore domains: a type counts as readable if any role the user
            // holds allows reading it in any domain.
            var allMetadataTypeIdsAllowRead = GetMetadataTypeAllowReadForUser(userId);

            var metadataType = MetadataTypeService.GetById(metadataTypeId);
            var codeResponse = HttpStatusCode.OK;
            var messages = new List<string>();
            // Existence is checked before rights, so a hidden or missing type gives 404 even for a
            // user who could not read it anyway.
            if (metadataType == null || !metadataType.IsVisible)
            {
                messages.Add($"Metadata type not found for Id {metadataTypeId}");
                codeResponse = HttpStatusCode.NotFound;
            }
            else if (!allMetadataTypeIdsAllowRead.Any(id => id == metadataType.Id.Value))
            {
                messages.Add($"Access Denied for metadata type with Id {metadataTypeId}");
                codeResponse = HttpStatusCode.Forbidden;
            }

            return new CheckMetadataTypeResult()
            {
                CodeResponse = codeResponse,
                Messages = messages,
                MetadataTypeId = metadataTypeId,
                MetadataType = metadataType
            };
        }

        protected CheckAssociationDefinitionResult CheckAssociationDefinitionAccess(long associationDefinitionId, long userId)
        {
            // Uses the same domain-independent list of readable metadata type ids as
            // CheckMetadataTypeAccess.
            var allMetadataTypeIdsAllowRead = GetMetadataTypeAllowReadForUser(userId);

            var associationDefinition = AssociationDefinitionService.GetById(associationDefinitionId);
            var codeResponse = HttpStatusCode.OK;
            var messages = new List<string>();
            // Deleted definitions are reported as not found, the same as missing ones.
            if (associationDefinition == null || associationDefinition.IsDeleted)
            {
                messages.Add($"Association definition not found for Id {associationDefinitionId}");
                codeResponse = HttpStatusCode.NotFound;
            }else if (!associationDefinition.ElementDefinitions.All(ed => allMetadataTypeIdsAllowRead.Any(id => id == ed.MetadataTypeId.Value)))
            {
                messages.Add($"Access Denied for association definition with Id {associationDefinitionId}");
                codeResponse = HttpStatusCode.Forbidden;
            }

            return new CheckAssociationDefinitionResult()
            {
                CodeResponse = codeResponse,
                Messages = messages,
                AssociationDefinition = associationDefinition,
                AssociationDefinitionId = associationDefinitionId
            };
        }

        protected CheckMetadataResult CheckMetadataAccess(long metadataId, long userId)
        {
            // Loads the user, the user's allowed workflow states and domain-role rights, then
            // delegates; callers checking many instances can call the overload directly and load
            // these lists once.
            var user = UserService.GetById(userId);

            var allowedStates = WorkflowEngine.GetAllowedState(user).ToList();
            var allDomainMetadataRights = GetDomainRoleMetadataRightsForUser(user);

            return CheckMetadataAccess(metadataId, allowedStates, allDomainMetadataRights);
        }

        protected CheckMetadataResult CheckMetadataAccess(long metadataId, List<long> allowedStates, List<DomainRoleMetadataRights> allDomainMetadataRights)
        {
            
            // Checks run in order existence, workflow state, then domain read right, and the first
            // failure decides the status code.
            var metadataInstance = MetadataInstanceService.GetById(metadataId);

            var codeResponse = HttpStatusCode.OK;
            var messages = new List<string>();

            Domain domain = null;
            long? domainId = null;

            if (metadataInstance == null || metadataInstance.IsDeleted)
            {
                messages.Add($"Metadata instance not found for Id {metadataId}");
                codeResponse = HttpStatusCode.NotFound;
            }
            else if (metadataInstance.StateId.HasValue && !allowedStates.Contains(metadataInstance.StateId.Value))
            {
                messages.Add("Access denied for Metadata instance");
                codeResponse = HttpStatusCode.Forbidden;
            }
            else
            {
                // Domain and DomainId are filled once the instance passes the state check, so a
                // 403 from the rights check still reports the domain while earlier failures leave
                // both null.
                domain = metadataInstance.GetDomain();
                domainId = domain.Id.Value;
                
                // Read access needs a rights entry matching both this domain and this instance's
                // metadata type with AllowRead set.
                if (!UserHasMetadataInstanceAccessForRead(allDomainMetadataRights, domainId.Value, metadataInstance.MetadataTypeId.Value))
                {
                    messages.Add("Access denied for Metadata instance");
                    codeResponse = HttpStatusCode.Forbidden;
                }
            }

            return new CheckMetadataResult()
            {
                CodeResponse = codeResponse,
                Messages = messages,
                Domain = domain,
                DomainId = domainId,
                MetadataInstance = metadataInstance,
                MetadataInstanceId = metadataId
            };
        }

        protected CheckAssociationResult CheckAssociationAccess(long associationId, long userId, bool writeAction)
        {
            var codeResponse = HttpStatusCode.OK;
            var messages = new List<string>();
            // Stays an empty list when the association is missing or deleted, so the result never
            // carries a null list.
            var metadataInstances = new List<MetadataInstance>();
            
            var associationInstance = AssociationInstanceService.GetById(associationId);

            if (associationInstance == null || associationInstance.IsDeleted)
            {
                messages.Add($"Association instance not found for Id {associationId}");
                codeResponse = HttpStatusCode.NotFound;
            }
            else
            {
                // The metadata instances come from the association's own elements, not from a
                // fresh database read.
                metadataInstances = associationInstance.InstanceElements.Select(ie => ie.Metadata).ToList();
                var user = UserService.GetById(userId);
                var allDomainMetadataRights = GetDomainRoleMetadataRightsForUser(user);
                var allowedStates = WorkflowEngine.GetAllowedState(user).ToList();
                // For a write action, at least one element must also be editable; for a read,
                // every element must be readable.
                var checkMetadataAccessFromInstances =
                    CheckAssociationInstanceAccessFromMetadataInstances(metadataInstances, allDomainMetadataRights,
                        allowedStates, writeAction);

                if (!checkMetadataAccessFromInstances)
                {
                    // The message word follows the action, giving for example "Edition denied for
                    // association instance with id 12".
                    var textAccess = writeAction ? "Edition" : "Access";
                    messages.Add($"{textAccess} denied for association instance with id {associationId}");
                    codeResponse = HttpStatusCode.Forbidden;
                }
            }

            return new CheckAssociationResult()
            {
                CodeResponse = codeResponse,
                Messages = messages,
                AssociationInstanceId = associationId,
                AssociationInstance = associationInstance,
                MetadataInstances = metadataInstances
            };
        }

        /// <summary>
        /// CheckFieldAccess
        /// </summary>
        protected CheckFieldResult CheckFieldAccess(long fieldId, long typeId, bool forEdition)
        {
            // Returns 404 for a missing or deleted field, 400 for a field not attached to the
            // given type, 403 for editing a non-editable field, otherwise 200.
            var field = FieldService.GetById(fieldId);
            var codeResponse = HttpStatusCode.OK;
            var messages = new List<string>();

            if (field == null || field.IsDeleted)
            {
                messages.Add($"Field not found for id {fieldId}");
                codeResponse = HttpStatusCode.NotFound;
            }
            else
            {
                // typeId is compared against both the field's metadata type id and its association
                // definition id, so one method serves fields of both kinds.
                if (field.MetadataTypeId != typeId && field.AssociationDefinitionId != typeId)
                {
                    messages.Add($"Unexpected field");
                    codeResponse = HttpStatusCode.BadRequest;
                }else if (forEdition && !field.IsEditable)
                {
                    messages.Add("Edition denied for this field");
                    codeResponse = HttpStatusCode.Forbidden;
                }
                
            }

            return new CheckFieldResult()
            {
                CodeResponse = codeResponse,
                Messages = messages, Field = field,
                FieldId = fieldId
            };
        }
        
        protected CheckElementResult CheckPostedFields(List<long> mandatoryFieldIdsFromType, List<ApiPostFieldValueModel> fieldValuesPosted, FieldValueCollection fieldValueCollection, ILanguage language, bool isNew)
        {
            var messages = new List<string>();
            
            // Every posted entry must carry a FieldId, since each one is unwrapped with .Value.
            var fieldsPosted = fieldValuesPosted.Select(fv => fv.FieldId.Value).ToList();
            
            // Only entries with a non-empty value count as having supplied a field.
            var fieldsPostedWithValue = fieldValuesPosted.Where(fv => !string.IsNullOrEmpty(fv.Value)).Select(fv => fv.FieldId.Value).ToList();
            
            //check mandatories for each fields
            var mandatoryIdsNotPosted = fieldValuesPosted.Where(fv => mandatoryFieldIdsFromType.Contains(fv.FieldId.Value) && string.IsNullOrEmpty(fv.Value)).Select(fv => fv.FieldId.Value).ToList();
            
            // Fails when a mandatory field is posted empty, or, on creation, when any mandatory
            // field lacks a non-empty posted value. Example: mandatory {1,2,3}, posted 1="a", 2=""
            // gives mandatoryIdsNotPosted [2] and fails.
            if (mandatoryIdsNotPosted.Any() || (isNew && !mandatoryFieldIdsFromType.All(f => fieldsPostedWithValue.Contains(f))))
            {
                // Lists every mandatory id without a non-empty posted value; in the example above
                // the message reads "Fields : 2,3" because field 3 was never posted.
                var fieldIdsInError = mandatoryFieldIdsFromType.Where(f => !fieldsPostedWithValue.Contains(f)).ToList();
                var textFields = "Fields : " + string.Join(',', fieldIdsInError);
                var textError = $"Missing or empty mandatory field(s) - {textFields}";
                messages.Add(textError);
                return new CheckElementResult()
                {
                    CodeResponse = HttpStatusCode.UnprocessableEntity,
                    Messages = messages
                };
            }

            //check mandatories for save  - for update, we check missing mandatories
            if (!isNew)
            {
                // Updates may omit a mandatory field as long as the stored value for it is already
                // non-empty, so the existing values are consulted here.
                var defaultLanguageId = LanguageService.GetDefaultLanguageId();
                // Collects ids of fields marked mandatory whose current value in the collection,
                // read for the request language and default language id, is non-empty.
                var mandatoryFieldsAlreadyExistsAndNotEmpty = fieldValueCollection.GetListForLanguage(language.Id.Value, defaultLanguageId)
                    .Where(fv => fv.Field.IsMandatory && !string.IsNullOrEmpty(fv.Value)).Select(fv => fv.FieldId).ToList();
                var mandatoriesIdsFromTypeMissingNow = mandatoryFieldIdsFromType.Where(f => !mandatoryFieldsAlreadyExistsAndNotEmpty.Contains(f)).ToList();
                // A mandatory field still fails only when it is empty now and absent from the
                // post. Example: mandatory {1,2,3}, stored non-empty {1,2}, posted {4} leaves 3
                // and returns 422.
                var mandatoriesIdMissingAfterPost = mandatoriesIdsFromTypeMissingNow.Where(f => !fieldsPosted.Contains(f));
               
                if (mandatoriesIdMissingAfterPost.Any())
                {
                    var textFields = "Fields : " + string.Join(',', mandatoriesIdMissingAfterPost);
                    var textError = $"Missing or empty mandatory field(s) - {textFields}";
                    messages.Add(textError);
                    return new CheckElementResult()
                    {
                        CodeResponse = HttpStatusCode.UnprocessableEntity,
                        Messages = messages
                    };   
                }
                
            }
            
            // The success result sets only the status code and no messages.
            return new CheckElementResult()
            {
                CodeResponse = HttpStatusCode.OK,
            };
        }
        
        protected bool CheckAssociationInstanceAccessFromMetadataInstances(List<MetadataInstance> metadataInstances, List<DomainRoleMetadataRights> allDomainMetadataRights, List<long> allowedStates, bool writeAction)
        {
            // Built lazily from the first instance's domain, so every later instance must lie in a
            // domain grouped with that first one.
            List<long> allDomainsAcrossDomainGroups = null;
            var hasAccess = false;
            // Any deleted, state-blocked, out-of-group or unreadable instance ends the loop at
            // once with false.
            foreach (var metadataInstance in metadataInstances)
            {
                if (metadataInstance.IsDeleted)
                {
                    return false;
                }
                // Instances without a state id are not filtered by workflow state.
                if (metadataInstance.StateId.HasValue)
                {
                    if (!allowedStates.Contains(metadataInstance.StateId.Value))
                    {
                        return false;
                    }
                }
                // Every instance is expected to resolve to a domain, since the id is unwrapped
                // with .Value.
                var domainId = metadataInstance.GetDomainId().Value;

                if (allDomainsAcrossDomainGroups == null)
                {
                    allDomainsAcrossDomainGroups = DomainInDomainGroupService.GetAllDomainsAcrossDomainGroups(domainId);
                }

                if (!allDomainsAcrossDomainGroups.Contains(domainId) || !UserHasMetadataInstanceAccessForRead(allDomainMetadataRights, domainId, metadataInstance.MetadataTypeId.Value))
                {
                    return false;
                }

                // For writes, one instance with edit rights is enough to set hasAccess, but the
                // loop continues so the remaining instances still pass the read checks.
                if (writeAction)
                {
                    if (UserHasMetadataInstanceAccessForEdition(allDomainMetadataRights, domainId, metadataInstance.MetadataTypeId.Value))
                    {
                        hasAccess = true;
                    }
                }
            }

            // Reads succeed when all instances passed, including an empty list; writes on an empty
            // list return false because hasAccess was never set.
            if (!writeAction)
            {
                return true;
            }

            return hasAccess;
        }
        
        private bool UserHasMetadataInstanceAccessForRead(List<DomainRoleMetadataRights> allDomainMetadataRights, long domainId, long metadataTypeId)
        {
            // True when any rights entry has AllowRead for exactly this domain and metadata type
            // pair; rights for the same type in another domain do not count.
            return allDomainMetadataRights.Any(drmr =>
                drmr.AllowRead && drmr.DomainId == domainId &&
                drmr.MetadataTypeId == metadataTypeId);
        }

        /// <summary>
        /// Check if the user has the rights to edit metadata for the given domain and metadata type 
        /// </summary>
        protected bool UserHasMetadataInstanceAccessForEdition(List<DomainRoleMetadataRights> allDomainMetadataRights, long domainId, long metadataTypeId)
        {
            // Same matching as the read check but on AllowEdition; edition rights do not imply
            // read rights here, so callers test both.
            return allDomainMetadataRights.Any(drmr =>
                drmr.AllowEdition && drmr.DomainId == domainId &&
                drmr.MetadataTypeId == metadataTypeId);
        }
        
        /// <summary>
        /// GetAllowedAssociationInstancesForUserFromAssociationInstances
        /// </summary>
        protected ApiAssociationListModel GetAllowedAssociationInstancesForUserFromAssociationInstances(List<AssociationInstance> associationInstances, User user, ILanguage language, IFieldValueEvaluator fieldValueEvaluator, ApiSerializePropertyModeEnum apiSerializePropertyModeEnum, int pageIndex)
        {
            var apiAssociationListModel = new ApiAssociationListModel();

            // States, instances, rights, default language, converter and internal category are
            // loaded once here and reused for every association in the list.
            var allowedStateIds = WorkflowEngine.GetAllowedState(user).ToList();
            
            // Gathers the distinct metadata ids of all associations so they can be fetched in one
            // database call.
            var metadataIdsInAssociations = associationInstances.SelectMany(a => a.InstanceElements.Select(ie => ie.MetadataId.Value)).Distinct().ToList();

            var metadataInstances = MetadataInstanceService.GetByIdsFromDataBase(metadataIdsInAssociations);

            var userDomainRoleMetadataRights = GetDomainRoleMetadataRightsForUser(user);

            var defaultLanguage = LanguageService.GetDefaultLanguage();
                        
            var dataTypeConversionManager = new DataTypeConversionManager();
            
            // The category named "Internal" must exist, since its id is unwrapped with .Value when
            // each model is loaded.
            var internalCategory = FieldCategoryService.GetByName("Internal");
            
            var associationInstancesAllowed = new List<AssociationInstance>();
            
            var associationIdToMetadataInstanceHashMap = new Dictionary<long, List<MetadataInstance>>();
            
            foreach (var associationInstance in associationInstances)
            {
                var metadataIdsAssociated = associationInstance.InstanceElements.Select(ie => ie.MetadataId.Value).ToList();

                // Matches the bulk-loaded instances back to this association's elements; an id
                // absent from the bulk result is simply not in the list.
                var metadataInstancesFromAssociation = metadataInstances.Where(mi => metadataIdsAssociated.Contains(mi.Id.Value)).ToList();

                // check if user has access to each metadata instance            
                if (associationIdToMetadataInstanceHashMap.ContainsKey(associationInstance.Id.Value)) continue;
                
                // List views check read access only, passing false for the write flag.
                var checkMetadataAccess = CheckAssociationInstanceAccessFromMetadataInstances(metadataInstancesFromAssociation, userDomainRoleMetadataRights, allowedStateIds, false);

                if (!checkMetadataAccess) continue;
                
                associationIdToMetadataInstanceHashMap[associationInstance.Id.Value] = metadataInstancesFromAssociation;
                associationInstancesAllowed.Add(associationInstance);
            }
            
            // The total and page count reflect only the associations the user may read, not the
            // input list.
            apiAssociationListModel.NumberOfAssociation = associationInstancesAllowed.Count;
            apiAssociationListModel.NumberOfPages = GetNumberOfPages(associationInstancesAllowed.Count);
            // pageIndex is one-based: page 1 skips 0 items and page 3 skips twice the page size. A
            // page past the end yields an empty list, and LINQ Skip treats a negative count from
            // page 0 as zero.
            var numberIgnore = ApiConstants.NumberItemsPerPage * (pageIndex - 1);
            var associations = associationInstancesAllowed.Skip(numberIgnore).Take(ApiConstants.NumberItemsPerPage).ToList();
            
            var apiAssociationInstanceModels = new List<ApiAssociationInstanceModel>();
            foreach (var associationInstance in associations)
            {
                // Every association on the page was added to the map in the first loop, so this
                // lookup finds its metadata instances.
                if (associationIdToMetadataInstanceHashMap.ContainsKey(associationInstance.Id.Value))
                {
                    var metadataInstanceAssociated = associationIdToMetadataInstanceHashMap[associationInstance.Id.Value];

                    var apiAssociationInstanceModel = new ApiAssociationInstanceModel();
                    
                    // GetSettingDefinitionTimeZone is called once for each association model
                    // loaded on the page.
                    apiAssociationInstanceModel.Load(associationInstance, metadataInstanceAssociated, user.Id.Value, language, defaultLanguage, apiSerializePropertyModeEnum, _userSettingService, GetSettingDefinitionTimeZone(), fieldValueEvaluator, dataTypeConversionManager, internalCategory.Id.Value);
                    
                    apiAssociationInstanceModels.Add(apiAssociationInstanceModel);
                }
            }
            
            apiAssociationListModel.AssociationInstances  = apiAssociationInstanceModels;

            return apiAssociationListModel;
        }
        
        protected Dictionary<int, List<MetadataInstance>> GetMetadataInstanceParents(MetadataInstance metadataInstance, List<DomainRoleMetadataRights> userDomainRoleMetadataRights, User user, long domainId)
        {
            Dictionary<int, List<MetadataInstance>> instancesToNotInclude = new Dictionary<int, List<MetadataInstance>>();
            
            // Builds a top-to-bottom search limited to the user's domain-role rights and allowed
            // workflow states before asking for the instance's hierarchy.
            var criteria = new MetadataInstanceHierarchyCriteria()
            {
                SearchDirection = CalreVik.BLL.Services.Associations.AssociationHierarchy.AssociationHierarchySearchDirection.TopToBottom,
                DomainRoleMetadataRights = userDomainRoleMetadataRights
            };
            
            // Parent-to-child traversal is switched on before the allowed states are set and the
            // hierarchy is built.
            criteria.ActivateParentToChild();
            criteria.AllowedStateIds = WorkflowEngine.GetAllowedState(user);
            
            // Role ids come straight from the user's role assignments, made distinct, and are
            // passed on with the rights to filter the parents.
            var roleIds = _userRoleService.GetForUser(user.Id).Select(ur => ur.RoleId.Value).Distinct().ToList();
           
            var node = MetadataInstanceHierarchyService.GetHierarchyForMetadataInstance(criteria, metadataInstance);

            // Returns parent instances grouped under an int key as produced by
            // GetMetadataInstanceParentsWithLevel for the hierarchy node.
            instancesToNotInclude =  MetadataInstanceHierarchyService.GetMetadataInstanceParentsWithLevel(node, userDomainRoleMetadataRights, roleIds);

            return instancesToNotInclude;
        }
        
        protected long GetNumberOfPages(long numberItems)
        {
            // Decimal division keeps the fraction for Ceiling: 101 items gives 3 pages, 100 gives
            // 2, 0 gives 0. ApiConstants.NumberItemsPerPage is also the page size used in
            // GetAllowedAssociationInstancesForUserFromAssociationInstances.
            var givenValue = Decimal.Divide(numberItems, ApiConstants.NumberItemsPerPage);
            
            // The ceiling turns any remainder into one more page before the cast to long.
            return (long)Math.Ceiling(givenValue);
        }
        
        /// <summary>
        /// GetSettingDefinitionTimeZone
        /// </summary>
        protected ISettingDefinition GetSettingDefinitionTimeZone()
        {
            // Looks the definition up under the user-settings usage with the key
            // "Usr_SelectedTimeZone"; it returns the setting's definition, not a user's chosen
            // value.
            var usage = SettingUsageService.GetUserSettingsUsage();
            var settingDefinition= SettingDefinitionService.GetByKey("Usr_SelectedTimeZone", usage);
            return settingDefinition;
        }

        /// <summary>
        /// GetMetadataTypeAllowReadForUser
        /// </summary>
        protected List<long> GetMetadataTypeAllowReadForUser(long userId)
        {
            var user = UserService.GetById(userId);
            
            //get metadata rights - select distinct
            var userDomainRoleMetadataRights = GetDomainRoleMetadataRightsForUser(user);

            // Only the role ids are kept from the domain-role rights, so the domain dimension is
            // dropped from here on.
            var roleIds = userDomainRoleMetadataRights.Select(ur => ur.RoleId.Value).Distinct().ToList();

            // Fetches every metadata right of those roles, whatever domain it applies in.
            var allRoleMetadataRights =  UserSecurityService.GetAllMetadataRightsForRoles(roleIds);

            // A type readable through any of the user's roles appears once in the result.
            var allMetadataTypeIdsAccessibleForAllAllDomains = allRoleMetadataRights
                .Where(rrm => rrm.AllowRead)
                .Select(rrm => rrm.MetadataTypeId.Value)
                .Distinct()
                .ToList();
            return allMetadataTypeIdsAccessibleForAllAllDomains;
        }

        protected List<DomainRoleMetadataRights> GetDomainRoleMetadataRightsForUser(User user)
        {
            // Resolves the user's owned role and domain pairs first, then turns them into the
            // per-domain, per-type rights entries that the access checks search.
            var roleAndDomains =  UserSecurityService.GetOwnedRoleAndDomains(user).ToList();

            var userDomainRoleMetadataRights = UserSecurityService.GetCurrentDomainRoleMetadataRights(roleAndDomains, user);

            return userDomainRoleMetadataRights;
        }

        /// <summary>
        /// Update or add field value posted to FieldValueCollection
        /// </summary>
        private void AddOrUpdateFieldValueForCollection(FieldValueCollection fieldValueCollection, FieldAssociableElement associableElement, string value, object storableValue, Field field, long userId, ILanguage language)
        {
            // The full-text value is computed from the raw client value and stripped of script
            // tags only when non-empty.
            var fullTextValue = FieldValueTransformation.GetFullTextComputedValue(value, field);
            if (!string.IsNullOrEmpty(fullTextValue))
            {
                fullTextValue = TagTransformationManager.RemoveScriptTagsForValue(fullTextValue);
            }
            // The factory's context is set on every call, so a value created here uses this call's
            // language and user rather than those of an earlier field; UploadAttachedFile passes a
            // null language.
            _fieldValueFactory.SetContext(language, UserService.GetById(userId));
            var fieldValue = _fieldValueFactory.Create(associableElement, field, storableValue, fullTextValue, language, userId);
            // AddOrUpdate lets one method serve both new and existing field values in the
            // collection.
            fieldValueCollection.AddOrUpdate(fieldValue, userId);
        }

        /// <summary>
        /// UploadAttachedFile
        /// </summary>
        protected ActionResult UploadAttachedFile(IFormFile file, Field field, FieldValueCollection fieldValueCollection, FieldAssociableElement fieldAssociableElement, long userId)
        {
            // Only fields of the FileAttachment data type accept uploads; any other field gives
            // 404 with a plain text body.
            if (!field.DataType.Is("FileAttachment"))
            {
                string text = $"Field for id {field.Id} is not a file attachment data type";
                return StatusCode(404, text);
            }
            // Reads the current active value so an identical re-upload can be detected below.
            var fieldValue = fieldValueCollection.GetActiveFieldValue(field);
            if (file == null)
            {
                string text = "File not found";
                return StatusCode(404, text);
            }

            var physicalFilename = "";

            using (MemoryStream memoryStream = new MemoryStream())
            {
                file.CopyTo(memoryStream);
                // FileInfo is used only to take the name part of the uploaded file name, dropping
                // any directory part.
                FileInfo fileInfo = new FileInfo(file.FileName);
                var memoryFile = new MemoryFile(fileInfo.Name, MimeHelper.GuessMimeType(file.FileName), memoryStream as Stream);
                // An upload identical to the stored file gives 200 "File not change" and neither
                // the storage nor the collection is updated.
                if (fieldValue != null &&(MetadataFileAttachmentUpdateService.IsSameFile(fieldValue.Value, memoryFile)))
                {
                    var text = "File not change";
                    return StatusCode(200, new List<string>{text});
                }

                // The file is stored first; the field value is written only after a successful
                // update, using the physical file name it returns.
                var updateResult = MetadataFileAttachmentUpdateService.UpdateMetadataFileAttachment(memoryFile);
                if (updateResult.Result != FileAttachmentUpdateResultEnum.Success)
                {
                    // Maps the failure to 500, 415, 413 or a 200 "File not change" response.
                    return ManageNotSuccessFileUpload(updateResult);
                }
                physicalFilename = updateResult.PhysicalFileName;
            }

            // The uploaded file name becomes the display value and the physical file name becomes
            // the stored value.
            AddOrUpdateFieldValueForCollection(fieldValueCollection, fieldAssociableElement, file.FileName, physicalFilename, field, userId, null);
            // null signals success to the caller; any non-null result is the response to return.
            return null;
        }

        protected ActionResult GetAttachedFile(FieldValueCollection fieldValues, CheckFieldResult checkFieldAccess)
        {
            // A failed field check is returned unchanged with its own status code and messages.
            if (checkFieldAccess.CodeResponse != HttpStatusCode.OK)
            {
                return StatusCode((int)checkFieldAccess.CodeResponse, checkFieldAccess.Messages);
            }

            var field = checkFieldAccess.Field;
            if (!field.DataType.Is("FileAttachment"))
            {
                string textField = $"Field for id {field.Id} is not a file attachment data type";
                return StatusCode(404, new List<string> { textField });
            }
                
            var fieldValue = fieldValues.GetActiveFieldValue(field);
                
            // No active value or an empty one means no file is attached, giving 404.
            if (fieldValue == null || string.IsNullOrEmpty(fieldValue.Value))
            {
                string textField = "File not found";
                return StatusCode(404, new List<string> { textField });
            }
                
            var fileRetrieve = MetadataFileAttachmentUpdateService.GetAttachedFile(fieldValue.Value);

            if (fileRetrieve == null)
            {
                string textField = "File not found";
                return StatusCode(404, new List<string> { textField });
            }

            // The file is read as a memory file typed application/octet-stream.
            var memoryFile = fileRetrieve.GetAsMemoryFile("application/octet-stream", false);
            // Rewinds the stream so the response sends the file from its first byte.
            memoryFile.FileContent.Position = 0;
            // Keeps only the text after the first underscore of the stored name, so
            // "x_report_v2.pdf" is sent as "report_v2.pdf"; later underscores stay because the
            // split is limited to two parts.
            memoryFile.Filename = memoryFile.Filename.Split('_', 2)[1];
            
            return File(memoryFile.FileContent, memoryFile.FileMIMEType, memoryFile.Filename);
        }

        protected ActionResult ManageNotSuccessFileUpload(FileAttachmentUpdateResult updateResult)
        {
            // InternalError gives a bare 500 with no body, while the other failures carry a
            // one-message list.
            if (updateResult.Result == FileAttachmentUpdateResultEnum.InternalError)
            {
                return StatusCode( 500);
            }
            if (updateResult.Result == FileAttachmentUpdateResultEnum.InvalidExtension)
            {

                var textProhibited = "Prohibited File Extensions";
                return StatusCode(415, new List<string> { textProhibited });
            }
            if (updateResult.Result == FileAttachmentUpdateResultEnum.InvalidSize)
            {
                var textTooLarge = "File too large";
                return StatusCode(413, new List<string>{textTooLarge});
            }

            // Any other result, including Success, falls through to 200 "File not change".
            var text = "File not change";
            return StatusCode(200, new List<string>{text});
        }
        
        protected void FormatFieldValueForRegistration(FieldAssociableElement fieldAssociableElement, FieldValueCollection fieldValueCollection, ApiPostFieldValueModel apiFieldValue, Field field, User user, ILanguage language, long? domainId, bool forCreation, List<RoleAndDomain> rights, ref List<string> errorMessages)
        {
            // Any exception while converting or storing the value is caught, logged and added to
            // errorMessages, so callers must inspect errorMessages rather than rely on an
            // exception.
            try
            {
                // PredefinedList fields skip the no-edition checks entirely and always reach
                // conversion.
                if (!field.DataType.Is("PredefinedList"))
                {
                    if (ManageFieldWithNoEditionPossibility(field, forCreation, ref errorMessages))
                    {
                        return;
                    }
                }
                
                // ManageInitialValueIfValueEmpty
                var value = apiFieldValue.Value;
                // The initial value replaces an empty posted value only when the field enables it,
                // has one, and this is a creation or a refresh-on-update field that is not
                // insert-only.
                if (field.EnableInitialValueUsage && string.IsNullOrEmpty(value) &&
                    !string.IsNullOrEmpty(field.InitialValue) && (forCreation || (field.RefreshInitialValueOnUpdate && !field.InsertOnly)))
                {
                    // We evaluate the initial value with context informations
                    value = _fieldValueEvaluator.GetFieldValueForString(field.InitialValue, CalreVik.BLL.Services.Abstractions.TagTransformationManager.DataUsageEnum.RemoveTag, field.DataType, language.Id);
                }
                
                // A null value is normalised to an empty string before conversion.
                if (value == null)
                {
                    value = string.Empty;
                }

                object objectToStore = null;
                if (field.DataType.Is("PredefinedList"))
                {
                    // For a PredefinedList the posted text is resolved to value list choices
                    // allowed for this field, domain, language and user, and their ids are
                    // converted instead of the text.
                    var predefinedListItems =
                        ValueListChoicesManagementService.GetValueListChoicesForFieldAndDomain(value, field, domainId,
                            language, user, forCreation);
                    var ids = predefinedListItems.Select(vlc => vlc.Id.Value).ToList();
                    objectToStore = FieldValueTransformation.ClientToServer(field, ids, user, language.Id, rights);
                }
                else
                {
                    objectToStore = FieldValueTransformation.ClientToServer(field, value, user, language.Id, rights);
                }
                
                // ClientToServer
                if (objectToStore == null)
                {
                    objectToStore = string.Empty;
                }
                
                // The original text value, after any initial-value substitution, is kept for
                // full-text computation next to the converted stored object.
                AddOrUpdateFieldValueForCollection(fieldValueCollection, fieldAssociableElement, value, objectToStore, field, user.Id.Value, language);
                
            }catch (Exception e)
            {
                var messageWithExact = $"Error occurred while the formating field with id {field.Id} - Message : {e.Message}";
                Logger.Error(messageWithExact);
                errorMessages.Add(messageWithExact);
            }
        }

        /// <summary>
        /// ManageFieldWithNoEditionPossibility
        /// </summary>
        protected bool ManageFieldWithNoEditionPossibility(Field field, bool forCreation, ref List<string> errorMessages)
        {
            // The first matching rule wins, so a non-editable file attachment is reported only as
            // a file attachment.
            var message = "";
            
            // cannot edit a parent's field
            if (field.DataType.IsParentReferenceField())
            {
                message = "Cannot edit a parent's field";
            }
            else if (field.DataType.Is("FileAttachment")) // can't edit a FileAttachment
            {
                message = "Cannot add file attachment. Use the appropriate request";
            }
            else if (!field.IsEditable) // check editable settings
            {
                message = "Field not editable";
            }
            else if (field.InsertOnly && !forCreation) // check if the field is insert only
            {
                message = "Field cannot be updated";
            }

            // Each refusal is appended as "message - field id N" and true tells the caller to skip
            // the field.
            if (!string.IsNullOrEmpty(message))
            {
                string textWithField = $"{message} - field id {field.Id}";
                errorMessages.Add(textWithField);
                return true;
            }
            return false;
        }

        /// <summary>
        /// ManageOutOfRangePage
        /// </summary>
        protected ActionResult ManageOutOfRangePage(string complement = "")
        {
            // Returns 400 with a single string body, unlike the message lists built by the file
            // helpers; complement is appended to the text.
            var text = $"Unexpected value for page parameter - Out of range {complement}";
            var codeResponse = HttpStatusCode.BadRequest;
            return StatusCode((int)codeResponse, text);
        }
    }
}
