/*
 * Saves, bulk-saves, logically deletes and restores metadata instances, and runs the side effects
 * each change needs: composite keys, workflow states, tags, association instances, user comments,
 * portal menus and uncrossed tables. Update handles one instance and takes a create path or an
 * update path depending on IsNew. SaveList handles many instances and can run default workflows
 * and auto-complete associations. Deletion builds a map from instance id to Deletion record, and
 * the tags, associations, comments and instances removed in one call carry those deletion ids.
 * Restoring reads that id back from each instance. Update, the delete wrappers, DeleteForDomain
 * and the list RestoreMetadata turn caught exceptions into result enum values, while SaveList and
 * LogicalDelete let them propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.AutoComplete;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.BLL.Services.Meta.UncrossedTable;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.RecycleBin;
using CalreVik.BLL.Services.Tags;
using CalreVik.BLL.Services.UserComments;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Entities.Abstractions;
using MoreLinq;
using NLog;

namespace CalreVik.BLL.Services.Meta.MetadataInstances
{
    public class MetadataInstanceManagementService : IMetadataInstanceManagementService
    {
        /// <summary>
        /// A single logger is shared by all instances of the service and records the exceptions
        /// that the catch blocks turn into error results.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        private readonly IMetadataTypesWorkflowService _metadataTypesWorkflowService;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IEventTriggerService _eventTriggerService;
        private readonly IAssociationInstanceManagementService _associationInstanceManagementService;
        private readonly FieldValueFactory _fieldValueFactory;
        private readonly IUpdateWorkflowService _updateWorkflowService;
        private readonly IAutoCompleteAssociationManager _autoCompleteAssociationManager;
        private readonly IPortalMenuCalculationService _portalMenuCalculationService;
        private readonly IUserCommentService _userCommentService;
        private readonly ILanguageService _languageService;
        private readonly ICompositeKeyComputationService _compositeKeyComputationService;
        private readonly IAssociationLinkTerminationService _associationLinkTerminationService;
        private readonly IFieldValueSearchService _fieldValueSearchService;
        private readonly ITagAssignmentManagementService _tagAssignmentManagementService;
        private readonly IUserService _userService;
        private readonly ILicenceManagementService _licenceManagementService;
        private readonly IDeletionManagementService _deletionManagementService;
        private readonly IUserCommentsManagementService _userCommentsManagementService;
        private readonly IUncrossedTableManagementService _uncrossedTableManagementService;

        /// <summary>
        /// Stores every collaborator without null checks, so a missing dependency only fails when a
        /// method that uses it runs.
        /// </summary>
        public MetadataInstanceManagementService(IMetadataInstanceService metadataInstanceService,
            IAssociationInstanceSearchService associationInstanceSearchService,
            IMetadataTypesWorkflowService metadataTypesWorkflowService, IWorkflowEngine workflowEngine,
            IEventTriggerService eventTriggerService,
            IAssociationInstanceManagementService associationInstanceManagementService, FieldValueFactory fieldValueFactory,IUpdateWorkflowService updateWorkflowService, IAutoCompleteAssociationManager autoCompleteAssociationManager,
            IPortalMenuCalculationService portalMenuCalculationService, IUserCommentService userCommentService, ILanguageService languageService, ICompositeKeyComputationService compositeKeyComputationService, IAssociationLinkTerminationService associationLinkTerminationService, IFieldValueSearchService fieldValueSearchService, ITagAssignmentManagementService tagAssignmentManagementService, IUserService userService, ILicenceManagementService licenceManagementService, IDeletionManagementService deletionManagementService, IUserCommentsManagementService userCommentsManagementService, IUncrossedTableManagementService uncrossedTableManagementService)
        {
            _metadataInstanceService = metadataInstanceService;
            _associationInstanceSearchService = associationInstanceSearchService;
            _metadataTypesWorkflowService = metadataTypesWorkflowService;
            _workflowEngine = workflowEngine;
            _eventTriggerService = eventTriggerService;
            _associationInstanceManagementService = associationInstanceManagementService;
            _fieldValueFactory = fieldValueFactory;
            _updateWorkflowService = updateWorkflowService;
            _autoCompleteAssociationManager = autoCompleteAssociationManager;
            _portalMenuCalculationService = portalMenuCalculationService;
            _userCommentService = userCommentService;
            _languageService = languageService;
            _compositeKeyComputationService = compositeKeyComputationService;
            _associationLinkTerminationService = associationLinkTerminationService;
            _fieldValueSearchService = fieldValueSearchService;
            _tagAssignmentManagementService = tagAssignmentManagementService;
            _userService = userService;
            _licenceManagementService = licenceManagementService;
            _deletionManagementService = deletionManagementService;
            _userCommentsManagementService = userCommentsManagementService;
            _uncrossedTableManagementService = uncrossedTableManagementService;
        }

        /// <summary>
        /// Returns a status instead of throwing. Every exception, including the null-argument one
        /// below, is caught and mapped to AddError, UpdateError or Error.
        /// </summary>
        public MetadataInstanceResult Update(MetadataInstance metadataInstance, long currentLanguageId, string metadataOriginKey, long userId, bool forceSave = false)
        {
            var result = new MetadataInstanceResult();

            try
            {
                // This throw happens inside the try, so a null instance gives a result of Error
                // rather than an exception to the caller.
                if (metadataInstance == null)
                {
                    throw new ArgumentNullException(nameof(metadataInstance));
                }

                // Default-language copies are added only on creation, and before the composite key
                // is computed, so the key covers the copied values too.
                if (metadataInstance.IsNew)
                {
                    DuplicateFieldValuesInDefaultLanguage(metadataInstance, userId);
                }

                // The key is recomputed from the current field values on every call, so any edit
                // to a value changes the stored hash.
                metadataInstance.CompositeKey = _compositeKeyComputationService
                    .ComputeKey(metadataInstance.FieldValues).HashedKey;

                //Check if the AI search licence module is enabled
                var AiSearchModuleIsActivate = _licenceManagementService.AiSearchModuleIsActivate();
                // Tracking properties are set before the branch, so both the create and the update
                // save use them.
                metadataInstance.ManageTrackingProperties(userId);
                if (metadataInstance.IsNew)
                {
                    // Result is set to the error value before the risky steps and moved to success
                    // only after the save returns. The catch block below then reassigns it from
                    // IsNew.
                    result.Result = MetadataInstanceResultEnum.AddError;
                    // The trigger is looked up by the "Create" operation and the origin key. The
                    // null-conditional leaves EventTriggerId null when no trigger matches.
                    metadataInstance.EventTriggerId = _eventTriggerService.GetByOperationCreationOrigin("Create", metadataOriginKey)?.Id;
                    // A null initial state means no workflow applies, and it also decides whether
                    // InitWorkflow runs after the save.
                    metadataInstance.StateId = _workflowEngine.GetInitialStateToApply(metadataInstance)?.Id;
                    

                    // The instance is saved before the workflow is initialised, so InitWorkflow
                    // receives an instance that has already been persisted.
                    _metadataInstanceService.Save(metadataInstance, AiSearchModuleIsActivate);
                    result.Result = MetadataInstanceResultEnum.AddSuccess;

                    // The user is loaded only when a workflow actually has to start.
                    if (metadataInstance.StateId != null)
                    {
                        var user = _userService.GetById(userId);
                        _workflowEngine.InitWorkflow(metadataInstance.State.WorkflowId, metadataInstance, user);
                    }
                }
                else
                {
                    result.Result = MetadataInstanceResultEnum.UpdateError;
                    var userUpdatingWorkflows = _userService.GetById(userId, false);
                    // The workflow update runs before the save, so it sees the edited instance as
                    // the caller passed it.
                    _workflowEngine.UpdateWorkFlowIfNeccessary(userUpdatingWorkflows, metadataInstance, metadataOriginKey);
                    // When the instance has no field values at all, nothing is saved here, yet
                    // UpdateSuccess is still reported and portal menus are still recalculated.
                    if (metadataInstance.FieldValues.GetList(FieldValuesFilterEnum.All).Any()) {
                        // The new field values are collected before the save, so the list holds
                        // the values added in this edit.
                        var newFieldValues = metadataInstance.FieldValues?.GetList(FieldValuesFilterEnum.All)
                            .Where(e => e.IsNew).ToList();

                        //Force the field value to have the update user id of the metadata instance
                        metadataInstance.UpdateUserId = userId;

                        _metadataInstanceService.Save(metadataInstance, AiSearchModuleIsActivate);
                        
                        // Only a non-empty list of new values is passed to the update-workflow
                        // service.
                        if (newFieldValues != null && newFieldValues.Any()) {
                            _updateWorkflowService.AddUpdatedFieldValuesOfMetadata(newFieldValues);
                        } 
                        
                        // Uncrossed tables are recomputed whenever a save happened in this branch,
                        // even when the list of new values is empty.
                        _uncrossedTableManagementService.RecomputeOfMetadataReferencing(new List<MetadataInstance>{metadataInstance}, newFieldValues);
                    }
                    result.Result = MetadataInstanceResultEnum.UpdateSuccess;
                }
                // This runs for both paths. It needs MetadataTypeId to have a value, otherwise
                // Value throws and the catch reports an error.
                ApplyPortalMenuChanges(new List<MetadataInstance> { metadataInstance });

                // The id is read after the save, which is where a new instance is expected to have
                // received one.
                result.MetadataInstanceId = metadataInstance.Id.Value;
                result.MetadataInstanceName = metadataInstance.GetMainLabel();
                result.MetadataInstance = metadataInstance;

            }
            catch (Exception e)
            {
                // A failure is reported by the kind of operation: AddError for a new instance,
                // UpdateError for an existing one, Error when no instance was given.
                Logger.Error(e, "No possible save metadata");
                if (metadataInstance != null)
                {
                    if (metadataInstance.IsNew)
                    {
                        result.Result = MetadataInstanceResultEnum.AddError;
                    }
                    else
                    {
                        result.Result = MetadataInstanceResultEnum.UpdateError;
                    }
                }
                else
                {
                    result.Result = MetadataInstanceResultEnum.Error;
                }
            }

            return result;
        }

        /// <summary>
        /// Duplicate all field values in the default language if the language chosen differs from the default language
        /// </summary>
        /// <param name="metadataInstance">Metadata instance being created</param>
        /// <param name="userId">User who owns the object</param>
        private void DuplicateFieldValuesInDefaultLanguage(MetadataInstance metadataInstance, long userId)
        {
            // Only the first translatable value's language is compared with the default. For
            // example, values in language 3 with default language 1 are each copied into language
            // 1. If there are no translatable values, lastUsedLanguageId is null and the copy loop
            // has nothing to do.
            var defaultLanguage = _languageService.GetDefaultLanguage();
            long? defaultLanguageId = defaultLanguage.Id;
            // ToList materialises the selection, so the values added by AddOrUpdate below do not
            // change the collection being looped over.
            var translatableFields = metadataInstance.FieldValues.GetList().Where(f => f.Field.IsDataTypeTranslatable() && f.LanguageId.HasValue).ToList();
            long? lastUsedLanguageId = translatableFields.Select(fv => fv.LanguageId).FirstOrDefault(fv => fv.HasValue);

            // If last used language id if different of default language then create new field value in the good language
            if (lastUsedLanguageId != defaultLanguageId)
            {
                var user = _userService.GetById(userId);
                // The factory keeps this language and user as context, so SetContext has to come
                // before the Create calls.
                _fieldValueFactory.SetContext(defaultLanguage, user);
                translatableFields.ForEach(item => {
                    // Each copy keeps the original value and its creation user, and is added or
                    // updated with the default language.
                    metadataInstance.FieldValues.AddOrUpdate(_fieldValueFactory.Create(item.Metadata.MetadataType, item.Field,
                        item.Value, null, defaultLanguage, item.CreationUserId));
                });
            }

        }

        /// <summary>
        /// Method allows to save a list of metadata.
        /// If Metadata's type has default workflow effectively apply it
        /// </summary>
        /// <param name="metadataInstances">List of metadata instances to save. If a metadata type has default workflow and restorDefaultWorkflow is true they will be applied</param>
        /// <param name="userId">User id</param>
        public void SaveList(IList<MetadataInstance> metadataInstances, long userId, bool enableAutocomplete = false, bool restoreDefaultWorkflowState = true, bool isUpdateAction = true)
        {
            // Both save paths return the field values they created, and those values feed the
            // uncrossed-table recomputation below.
            if (metadataInstances == null)
            {
                throw new ArgumentNullException(nameof(metadataInstances));
            }
            List<FieldValue> newFieldValues;
            // Apply workflow default if specified and save the list of metadata instances
            if (restoreDefaultWorkflowState) {
                // The workflow engine applies default workflow states and bulk-saves the list in
                // one call.
                newFieldValues = _workflowEngine
                .ApplyWorkflowsForMetadataInstancesAndBulkSaveListMetadataInstances(metadataInstances.ToList(), userId);
                
            }
            else
            { 
                
                // Without workflow restoration, the list is bulk-saved directly and current
                // workflow states are left as they are.
                newFieldValues = _metadataInstanceService.BulkSaveList(metadataInstances, _licenceManagementService.AiSearchModuleIsActivate(), false, true, null);
                
            }
            // Portal menus are recalculated after saving, for the distinct metadata types in the
            // list.
            ApplyPortalMenuChanges(metadataInstances);

            if (isUpdateAction)
            {
                // Uncrossed tables are recomputed only for update actions.
                _uncrossedTableManagementService.RecomputeOfMetadataReferencing(metadataInstances.ToList(), newFieldValues);
            }

            //Auto create association instances
            if (enableAutocomplete)
            {
                // Association instances are auto-created last, once the instances are persisted.
                _autoCompleteAssociationManager.AutoCreateAssociationInstancesForMetadataList(metadataInstances, userId, false);
            }
        }

        /// <summary>
        /// Every instance must have an Id, because the dictionary and the MarkForDeletion lookup
        /// below call Id.Value. The dependants (tags, associations, comments) are marked before the
        /// instances themselves, and all of them use the same deletion ids.
        /// </summary>
        public void LogicalDelete(IList<MetadataInstance> metadataInstances, long? userId, string metadataDeleteTypeKey, Deletion deletion=null)
        {
            if (metadataInstances == null)
            {
                throw new ArgumentNullException(nameof(metadataInstances));
            }
            //Regenerate all deletions (for now regenerate all deletions for associations)
            var metadataIds = metadataInstances.Where(mi => mi.Id.HasValue).Select(mi => mi.Id.Value).ToList();

            Dictionary<long, Deletion> deletions;
            // Without a given Deletion, the deletion service builds the per-id map. With one,
            // every instance maps to that same record, as DeleteForDomain does. Duplicate
            // instances in the list make ToDictionary throw.
            if(deletion==null){
                deletions = _deletionManagementService.GenerateDeletionsForMetadataInstances(metadataIds, metadataDeleteTypeKey);
            }
            else{
                deletions = metadataInstances.ToDictionary(mi => mi.Id.Value, mi => deletion);
            }
            
            _tagAssignmentManagementService.LogicalDeleteForMetadataIds(metadataIds, userId, deletions);
            var associationInstancesToDelete =
                _associationInstanceSearchService.GetForMetadataIdsToDelete(metadataIds);
            _associationInstanceManagementService.LogicalDelete(associationInstancesToDelete, userId, deletions);
            DeleteUserCommentsForMetadataIds(userId, metadataIds, deletions);
            metadataInstances.ForEach((m) => {
                // Each instance takes the deletion id mapped to its own id. An id missing from a
                // generated map throws KeyNotFoundException.
                m.MarkForDeletion(userId, deletions[m.Id.Value].Id);
            });
            
            // The flagged instances are persisted in one bulk save, with the deleting user passed
            // along.
            _metadataInstanceService.BulkSaveList(metadataInstances, _licenceManagementService.AiSearchModuleIsActivate(), true, true, userId);
            ApplyPortalMenuChanges(metadataInstances);
        }

        /// <summary>
        /// Collapses the instances to distinct type ids. For example, instances of types 5, 5 and 8
        /// give [5, 8]. Every instance needs a MetadataTypeId.
        /// </summary>
        private void ApplyPortalMenuChanges(IList<MetadataInstance> metadataInstances)
        {
            var affectedMetadataTypeIds = metadataInstances.Select(m => m.MetadataTypeId.Value).Distinct().ToList();
            _portalMenuCalculationService.ApplyChangeForTypes(affectedMetadataTypeIds);
        }

        /// <summary>
        /// Groups the comments by their metadata id and marks each group with that metadata's
        /// deletion id. The keys always exist in the map, because the comments were fetched by the
        /// same ids. All marked comments are then saved in one bulk call.
        /// </summary>
        private void DeleteUserCommentsForMetadataIds(long? userId, List<long> metadataIds, Dictionary<long, Deletion> deletions)
        {
            var groupedUserComments = _userCommentService.GetByMetadataIds(metadataIds).GroupBy(uc => uc.MetadataId.Value).ToList();
            foreach (var metadataUserComments in groupedUserComments)
            {
                var deletionId = deletions[metadataUserComments.Key].Id;
                metadataUserComments.ForEach(uc => {
                    uc.MarkForDeletion(userId, deletionId);
                });
            }
            var userCommentsToDelete = groupedUserComments.SelectMany(u => u).ToList();
            _userCommentService.BulkSaveList(userCommentsToDelete);
        }
        
        /// <summary>
        /// Delete metadata
        /// </summary>
        /// <param name="id">Metadata instance id</param>
        /// <param name="user">User extended informations</param>
        /// <returns>Integer and keywords referencing object modification made</returns>
        public MetadataInstanceResult MetadataInstanceDeleteOnWorkflowTransitionAction(long id, IUserExtendedInfos user, string metadataDeleteTypeKey)
        {
            var result = new MetadataInstanceResult();
            result.Result = MetadataInstanceResultEnum.DeletionRequestSuccess;
            result.MetadataInstanceId = id;
            try
            {
                if (metadataDeleteTypeKey != "Workflow")
                {
                    throw new InvalidOperationException("This method is allowed only for workflow deletion");
                }
                var metadataInstance = _metadataInstanceService.GetById(id, false, false);
                if (metadataInstance == null)
                {
                    throw new Exception("Metadata instance no exist");
                }
                result.MetadataInstanceName = metadataInstance.GetMainLabel();
                // The inner delete swallows failures in its own catch, so its result is checked
                // and such a failure reports DeleteError here.
                var deleteResult = MetadataInstanceDelete(metadataInstance, user, metadataDeleteTypeKey);
                if (deleteResult.Result == MetadataInstanceResultEnum.DeleteError)
                {
                    result.Result = MetadataInstanceResultEnum.DeleteError;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Not possible delete metadata Instance");
                result.Result = MetadataInstanceResultEnum.DeleteError;
            }

            return result;
        }
        /// <summary>
        /// Wraps LogicalDelete for a single instance. A null user makes user.Id throw, and the
        /// catch reports DeleteError.
        /// </summary>
        private MetadataInstanceResult MetadataInstanceDelete(MetadataInstance metadataInstance, IUserExtendedInfos user, string metadataDeleteTypeKey)
        {
            var result = new MetadataInstanceResult();
            try
            {
                if (metadataInstance == null)
                {
                    throw new ArgumentNullException(nameof(metadataInstance));
                }
                
                LogicalDelete(new List<MetadataInstance> { metadataInstance }, user.Id, metadataDeleteTypeKey);
                result.Result = MetadataInstanceResultEnum.DeleteSuccess;
                result.MetadataInstanceName = metadataInstance.GetMainLabel();
                result.MetadataInstanceId = metadataInstance.Id.Value;
                result.MetadataInstance = metadataInstance;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Not possible delete metadata Instance");
                result.Result = MetadataInstanceResultEnum.DeleteError;
            }

            return result;
        }

        /// <summary>
        /// Method allows to delete all the metadata instances linked to the given domainId.
        /// </summary>
        /// <param name="domainId">The domain's identifier</param>
        public MetadataInstanceResultEnum DeleteForDomain(long? domainId, long userId)
        {
            var allDomainMetadataIds = GetAllMetadataForDomain(domainId).Select(mi => mi.Id.Value).ToList();
            if (!allDomainMetadataIds.Any())
            {
                return MetadataInstanceResultEnum.NoMetadataToDelete;
            }

            try
            {
                // One Deletion record of type "Domain" is created and shared by every instance, so
                // the whole domain is tagged with the same deletion id.
                var deletion = _deletionManagementService.GenerateDeletion("Domain", null);
                var allMetadataToDelete = _metadataInstanceService.GetByIdsFromDataBase(allDomainMetadataIds);
                LogicalDelete(allMetadataToDelete, userId, "Domain", deletion);
                return MetadataInstanceResultEnum.DeleteListSuccess;
            }
            catch (Exception e)
            {
                Logger.Warn(e, "An error occurred while deleting the metadata ");
                return MetadataInstanceResultEnum.DeleteListError;
            }
        }

        /// <summary>
        /// Method allows to return all the metadata from the given domainId.
        /// </summary>
        /// <param name="domainId">The given domain id.</param>
        /// <returns>All the metadata instances from the given domain id.</returns>
        private IEnumerable<MetadataInstance> GetAllMetadataForDomain(long? domainId)
        {
            // Finds the domain's non-deleted field values, takes their metadata ids and loads
            // those instances from the database.
            var domainChildMetadataIds = _fieldValueSearchService.GetAllNonDeletedDomainFieldValueOptimized(domainId.Value).Select(fv => fv.MetadataId.Value).ToList();
            var metadataObjects = _metadataInstanceService.GetByIdsFromDataBase(domainChildMetadataIds);
            return metadataObjects;
        }

        /// <summary>
        /// Looks for association instances of this definition in which the given metadata sits on
        /// the "Child" termination. Any of them without a DeleteTime counts as an existing parent.
        /// </summary>
        public bool MetadataAlreadyHasParent(MetadataInstance metadataChild, AssociationDefinition associationDefinition)
        {
            var linkChild = _associationLinkTerminationService.GetByName("Child");

            var association = _associationInstanceSearchService.GetAllForCriteria(
                                new AssociationInstanceSearchCriteria
                                {
                                    MetadataInstances = new List<MetadataInstance> { metadataChild },
                                    AssociationDefinitions = new List<AssociationDefinition> { associationDefinition },
                                    AssociationLinkTerminations = new List<AssociationLinkTermination> { linkChild },
                                    ExcludeDeletedInstances = true
                                });
            return association.Where(a => !a.DeleteTime.HasValue).Any();
        }

        /// <summary>
        /// Method allows to restore metadata
        /// </summary>
        /// <param name="metadataInstances">List of metadata to restore</param>
        public List<MetadataInstanceResult> RestoreMetadata(List<MetadataInstance> metadataInstances, long userId)
        {
            var results = new List<MetadataInstanceResult>();
            var metadataInstancesToBulkSave = new List<MetadataInstance>();
            try
            {
                var aiSearchModuleIsActive = _licenceManagementService.AiSearchModuleIsActivate();
                foreach (var metadataInstance in metadataInstances)
                {
                    var result = RestoreMetadata(metadataInstance, userId);
                    metadataInstancesToBulkSave.Add(metadataInstance);
                    results.Add(result);
                }
                _metadataInstanceService.BulkSaveList(metadataInstancesToBulkSave, aiSearchModuleIsActive, false,true,null);
                ApplyPortalMenuChanges(metadataInstances);
                // No new field values are passed, since restoring creates none.
                _uncrossedTableManagementService.RecomputeOfMetadataReferencing(metadataInstancesToBulkSave, null);
            }
            catch (Exception e)
            {
                var result = new MetadataInstanceResult();
                Logger.Error(e, "An error occured on restoring metadata instances");
                result.Result = MetadataInstanceResultEnum.RestoreError;
                results.Add(result);
            }
            
            return results;
            
        }


        /// <summary>
        /// Method allows to restore metadata
        /// </summary>
        /// <param name="metadata">Metadata to restore</param>
        private MetadataInstanceResult RestoreMetadata(MetadataInstance metadata, long userId)
        {
            var result = new MetadataInstanceResult();
            if (!metadata.Id.HasValue)
            {
                Logger.Error("Impossible to restore metadata with null ID");
                result.Result = MetadataInstanceResultEnum.RestoreError;
                return result;
            }

            try
            {
                result.MetadataInstance = metadata;
                result.MetadataInstanceId = metadata.Id;
                result.MetadataInstanceName = metadata.GetMainLabel();

                if (!metadata.DeletionId.HasValue)
                {
                    Logger.Error($"Impossible to restore metadata with ID {metadata.Id }, no deletionId found");
                    result.Result = MetadataInstanceResultEnum.RestoreError;
                    return result;
                }
                //Restore all UserComment
                _userCommentsManagementService.RestoreCommentsForMetadata(metadata, userId);
                // Comments, tags and associations are restored from the instance's id and deletion
                // id, before the field values.
                _tagAssignmentManagementService.RestoreTagsForMetadata(metadata, userId);
                //Restore all AssociationInstances
                _associationInstanceManagementService.RestoreAssociationsForMetadataInstances(new Dictionary<long, long?>()
                { {metadata.Id.Value, metadata.DeletionId }}, userId);
                // Restore all FiedlValues
                metadata.FieldValues.RestoreFieldValues(metadata.DeletionId.Value);
                // Undelete comes after every step that reads DeletionId, so moving it earlier
                // could change what those steps receive.
                metadata.Undelete(userId);
                result.Result = MetadataInstanceResultEnum.RestoreSuccess;
            }
            catch (Exception e)
            {
                
                // This catch covers every restore step above, not only tags, and turns any failure
                // into RestoreError.
                Logger.Error(e, $"An error occured on restoring tags for metadata with ID : {metadata.Id}");
                result.Result = MetadataInstanceResultEnum.RestoreError;
            }

            return result;

        }
    }
}
