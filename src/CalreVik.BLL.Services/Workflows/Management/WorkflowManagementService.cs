/*
 * Creates, updates and deletes workflows together with their default states and transitions, their
 * metadata-type/event-trigger associations and their French and English translations.
 * UpsertWorkflow settles the name first, then saves the workflow and its label. For a new workflow
 * it seeds a start and a final state with their transitions, and in every case it merges the
 * associations. A background task then applies or disapplies the workflow in the engine, refreshes
 * report tables and clears the workflow cache. DeleteWorkflow removes transitions, states,
 * associations and field-value updates before removing the workflow itself, physically or
 * logically. Most outcomes are reported through WorkflowResult's status enum rather than as
 * exceptions.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.DependencyInjection;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization;
using CalreVik.BLL.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Workflows.StatesManagement;
using CalreVik.BLL.Services.Workflows.TransitionsManagement;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Contracts;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.BLL.Services.Workflows.Management
{
    /// <summary>
    /// Orchestrates many narrower services and holds no state of its own beyond the injected
    /// references, so one instance can serve successive calls.
    /// </summary>
    public class WorkflowManagementService : IWorkflowManagementService
    {
        /// <summary>
        /// Shared by all instances; info lines trace add, update and delete paths, and error lines
        /// carry the caught exception.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IWorkflowService _workflowService;
        private readonly ITranslationUpdateService _translationUpdateService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly IStateService _stateService;
        private readonly ITransitionService _transitionService;
        private readonly IEventTriggerService _eventTriggerService;
        private readonly IMetadataTypesWorkflowService _metadataTypesWorkflowService;
        private readonly IUITranslationProvider _uiTranslationProvider;
        private readonly ITransitionsStartStateService _transitionsStartStateService;
        private readonly ITransitionsManagementService _transitionsManagementService;
        private readonly IStatesManagementService _statesManagementService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly ILanguageService _languageService;
        private readonly ITranslationService _translationService;
        private readonly ITranslationContext _translationContext;
        private readonly IUpdateWorkflowFieldValueService _updateWorkflowFieldValueService;
        private readonly IUncrossedTableUpdateService _uncrossedTableUpdateService;

        /// <summary>
        /// Only stores the injected services; no argument is checked here, so a missing dependency
        /// fails later at its first use.
        /// </summary>
        public WorkflowManagementService(IWorkflowService workflowService, IUITranslationProvider uiTranslationProvider, IStateService stateService,
            ITransitionService transitionService, ITransitionsStartStateService transitionsStartStateService, ITranslationUpdateService translationUpdateService, IEntityTranslationProvider entityTranslationProvider, IMetadataTypesWorkflowService metadataTypesWorkflowService,
            IEventTriggerService eventTriggerService, ITransitionsManagementService transitionsManagementService, IStatesManagementService statesManagementService,
            INavigationContextManager navigationContextManager, IMetadataTypeService metadataTypeService,
            IWorkflowEngine workflowEngine, IAssociationDefinitionService associationDefinitionService,
            ILanguageService languageService, ITranslationService translationService, ITranslationContext translationContext,
            IUpdateWorkflowFieldValueService updateWorkflowFieldValueService, IUncrossedTableUpdateService uncrossedTableUpdateService)
        {
            _workflowService = workflowService;
            _uiTranslationProvider = uiTranslationProvider;
            _stateService = stateService;
            _transitionService = transitionService;
            _transitionsStartStateService = transitionsStartStateService;
            _translationUpdateService = translationUpdateService;
            _entityTranslationProvider = entityTranslationProvider;
            _metadataTypesWorkflowService = metadataTypesWorkflowService;
            _eventTriggerService = eventTriggerService;
            _transitionsManagementService = transitionsManagementService;
            _statesManagementService = statesManagementService;
            _navigationContextManager = navigationContextManager;
            _metadataTypeService = metadataTypeService;
            _workflowEngine = workflowEngine;
            _associationDefinitionService = associationDefinitionService;
            _languageService = languageService;
            _translationService = translationService;
            _translationContext = translationContext;
            _updateWorkflowFieldValueService = updateWorkflowFieldValueService;
            _uncrossedTableUpdateService = uncrossedTableUpdateService;
        }

        /// <summary>
        /// A model without Id means add, one with Id means update. The return value carries the
        /// status, the saved workflow, any states and transitions created, and the association rows
        /// that were merged.
        /// </summary>
        public WorkflowResult UpsertWorkflow(IParameterElementModel workflowModel, TargetWorkflowEnum targetWorkflowEnum, bool enabled,
                                             IList<long> eventsTriggersIds, IList<long> metadataTypesIds, long userId, long? defaultTransitionId = null)
        {
            if (workflowModel == null)
            {
                // Thrown before the try block, so unlike every later failure this one reaches the
                // caller instead of becoming an error status.
                throw new ArgumentNullException();
            }

            // Starts with the requested name so early returns still report something; after saving
            // it is replaced by the translated label.
            var result = new WorkflowResult() { WorkflowName = workflowModel.InternalName };
            // Both flags are only computed on the update path, so a newly added workflow is never
            // applied or disapplied by the engine in this call.
            var needDesapplyWorkflow = false;
            var needApplyWorkflow = false;

            try
            {
                // Must run before the new workflow takes its internal name: when no active clash
                // exists it may rename the model with a numeric suffix.
                if (AlreadyExistsWorkflow(workflowModel))
                {
                    result.WorkflowManagementResultEnum = WorkflowManagementResultEnum.AlreadyExist;
                    return result;
                }

                Workflow workflow = null;

                if (!workflowModel.Id.HasValue)
                {
                    Logger.Info($"Add {targetWorkflowEnum} workflow : {workflowModel.InternalName}");

                    workflow = new Workflow(_entityTranslationProvider);

                    workflow.SetInternalFields(workflowModel.InternalName, workflowModel.InternalDescription);
                }
                else
                {
                    Logger.Info($"Update {targetWorkflowEnum} workflow : {workflowModel.InternalName}");

                    // Update requires at least one event trigger and one metadata type; returning
                    // here happens before anything is saved.
                    if (!eventsTriggersIds.Any() || !metadataTypesIds.Any())
                    {
                        result.WorkflowManagementResultEnum = WorkflowManagementResultEnum.AtLeastOneAffectationRequired;
                        return result;
                    }

                    workflow = _workflowService.GetById(workflowModel.Id.Value);

                    needDesapplyWorkflow = NeedDesapplyWorkflow(workflow, enabled);
                    needApplyWorkflow = !needDesapplyWorkflow && NeedApplyWorkflow(workflow, enabled, metadataTypesIds, eventsTriggersIds);
                }

                workflow.DefaultTransitionId = defaultTransitionId;
                workflow.Enabled = enabled;

                // Save is expected to give a new workflow its Id; the check below turns a missing
                // Id into a TechnicalException, which the catch block reports as an error status.
                _workflowService.Save(workflow);

                if (!workflow.Id.HasValue)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UpdateQueryFailed, "Workflow id is null");

                var labelHolder = new TranslationLabelValueHolder()
                {
                    Description = workflowModel.InternalDescription,
                    MainLabel = workflowModel.InternalName
                };

                // The translated label and description come from the model, whose name may have
                // been suffixed by AlreadyExistsWorkflow.
                _translationUpdateService.UpdateEntityTranslation(workflow, labelHolder);

                result.Workfow = workflow;
                result.WorkflowName = workflow.GetLabel();
                // Provisional status; UpdateMetadataTypesEventTriggers may overwrite it with
                // DuplicateEventTriggersMetadataTypes.
                result.WorkflowManagementResultEnum = workflowModel.Id.HasValue ? WorkflowManagementResultEnum.UpdateSuccess : WorkflowManagementResultEnum.AddSuccess;

                if (!workflowModel.Id.HasValue)
                {
                    // Only new workflows get the default start/final states and transitions; an
                    // updated workflow keeps its existing ones.
                    CreateDefaultStatesAndTransitions(workflow, result);
                }

                // Runs for both add and update; on add with empty lists it produces no association
                // rows.
                UpdateMetadataTypesEventTriggers(workflow, eventsTriggersIds, metadataTypesIds, result);

                // Not awaited: the method returns the result while this work is still running, and
                // exceptions thrown inside are not caught by the surrounding catch block.
                Task.Run(() =>
                {
                    if (needApplyWorkflow)
                    {
                        if (!defaultTransitionId.HasValue)
                            _transitionService.GetInitialTransitionOfWorkflow(workflow.Id.Value);
                        else
                            _transitionService.GetById(defaultTransitionId.Value);

                        // Applies the workflow under the calling user's id, only when the update
                        // enabled it or changed its metadata types or event triggers.
                        _workflowEngine.ApplyWorkflow(workflow.Id.Value, userId);
                    } else
                    { 
                        if (needDesapplyWorkflow)
                        {
                            _workflowEngine.DisapplyWorkflow(workflow.Id.Value);                        
                        }
                    }

                    // The status is read after associations were merged, so when duplicates were
                    // found the status is DuplicateEventTriggersMetadataTypes and no report
                    // refresh is started.
                    if (result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.AddSuccess 
                        || result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.UpdateSuccess)
                    {
                        RefreshReportTableAfterAddingOrDeletingWorkflow(metadataTypesIds.ToList());
                    }

                    // Runs last in the task, after apply or disapply, whichever branch was taken.
                    _workflowService.ClearCache();
                });
            }
            catch (Exception ex)
            {
                // Covers failures from the name check, saving, translation, default seeding and
                // association merging. The status depends only on whether the model had an Id,
                // which distinguishes an add from an update.
                Logger.Error(ex, "Error during saving of workflow " + workflowModel.InternalName + " - " + ex.Message);
                result.WorkflowManagementResultEnum = workflowModel.Id.HasValue ? WorkflowManagementResultEnum.UpdateError : WorkflowManagementResultEnum.AddError;
                return result;
            }

            return result;
        }

        /// <summary>
        /// Returns true when ExistsWithDeleted's sibling check, Exists, reports the name taken for
        /// another id; nothing is renamed then. Otherwise it looks for a name that
        /// ExistsWithDeleted reports free, trying base, base_1, base_2 and so on. For example, if
        /// "Review" and "Review_1" are reported taken, the model becomes "Review_2".
        /// </summary>
        private bool AlreadyExistsWorkflow(IParameterElementModel workflowModel)
        {
            var alreadyExist = _workflowService.Exists(workflowModel.InternalName, workflowModel.Id);

            if (!alreadyExist)
            {
                var currentWorkflowName = workflowModel.InternalName;
                var i = 0;
                var nextName = currentWorkflowName;

                while (_workflowService.ExistsWithDeleted(nextName, workflowModel.Id))
                {
                    i++;

                    // The suffix is always added to the original name, so candidates go Review_1,
                    // Review_2, not Review_1_2.
                    nextName = currentWorkflowName + "_" + i.ToString();
                }

                // Mutates the caller's model; the new name is what gets saved and translated later
                // in UpsertWorkflow.
                workflowModel.InternalName = nextName;
            }

            return alreadyExist;
        }

        /// <summary>
        /// Starts a separate task and does not wait for it, so temporary report tables are rebuilt
        /// after the caller has already moved on.
        /// </summary>
        private void RefreshReportTableAfterAddingOrDeletingWorkflow(List<long> metadataTypesIds)
        {
            Task task = new Task(new System.Action(delegate
            {
                // Wraps the affected metadata type ids into the parameter object the
                // uncrossed-table service expects.
                var metaInfos = new MetadataTypesParameters() { MetadataTypeIds = metadataTypesIds };
                _uncrossedTableUpdateService.UpdateTemporaryTablesAfterEventTriggerChanges(metaInfos);
            }));

            task.Start();
        }

        /// <summary>
        /// Deletes dependents before the workflow: transitions first, then states, then association
        /// rows and field-value updates. Any exception is logged and turned into DeleteError, with
        /// no rethrow.
        /// </summary>
        public WorkflowResult DeleteWorkflow(long workflowId, bool forcePhysicalDeletion = false)
        {
            Logger.Info($"Delete workflow {workflowId}");
            var result = new WorkflowResult();

            try
            {
                var transitions = _transitionService.GetByWorkflowId(workflowId).ToList();

                foreach (var transition in transitions)
                {
                    (_transitionsManagementService as TransitionsManagementService)?.DeleteTransitionWithDependencies(transition, workflowId);
                }

                // The same forcePhysicalDeletion flag is passed both when fetching the states and
                // when deleting each of them.
                var states = _stateService.GetByWorkflowId(workflowId, forcePhysicalDeletion).ToList();

                foreach (var state in states)
                {
                    (_statesManagementService as StatesManagementService)?.DeleteStateWithDependencies(state, forcePhysicalDeletion);
                }

                var metaDataTypesWorkflowForDeletion = _metadataTypesWorkflowService.GetByWorkflowId(workflowId).ToList();

                // Metadata type ids are captured before the rows are physically deleted, because
                // the report refresh at the end still needs them; rows with no metadata type id
                // are left out.
                var metadataTypesIds = metaDataTypesWorkflowForDeletion.Where(mtw => mtw.MetadataTypeId.HasValue).Select(mtw => mtw.MetadataTypeId.Value).ToList();

                _metadataTypesWorkflowService.DeleteListPhysical(metaDataTypesWorkflowForDeletion);

                var entity = _workflowService.GetById(workflowId, true);

                _updateWorkflowFieldValueService.DeleteListPhysical(_updateWorkflowFieldValueService.GetByWorkflow(workflowId).ToList());

                // If the state lookup no longer returns any state, the workflow row is deleted
                // physically. Otherwise it is only marked deleted by the current navigation user
                // and saved.
                if (!_stateService.GetByWorkflowId(workflowId, true).Any())
                {
                    Logger.Info($"Physical delete workflow {workflowId}");

                    _workflowService.DeletePhysical(entity);

                }
                else
                {
                    Logger.Info($"Logical delete workflow {workflowId}");

                    entity.MarkForDeletion(_navigationContextManager.UserId);

                    _workflowService.Save(entity);
                }

                // The refresh task is started even after a logical delete, using the ids gathered
                // before deletion.
                RefreshReportTableAfterAddingOrDeletingWorkflow(metadataTypesIds);

                result.WorkflowManagementResultEnum = WorkflowManagementResultEnum.DeleteSuccess;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error during deletion of workflow {workflowId}");
                result.WorkflowManagementResultEnum = WorkflowManagementResultEnum.DeleteError;
                return result;
            }

            return result;
        }

        #region MetaDataType.
        /// <summary>
        /// True only when enabling was requested and the workflow was disabled or its stored
        /// metadata types or triggers differ. Example: stored Enabled=true, same types and
        /// triggers, enabled=true gives false; stored Enabled=false with enabled=true gives true.
        /// </summary>
        bool NeedApplyWorkflow(Workflow workflow, bool enabled, IList<long> metadataTypesIds, IList<long> eventTriggersIds)
        {
            return enabled && (!workflow.Enabled || HasMetadataTypeChanged(workflow, metadataTypesIds) || HasEventTriggersChanged(workflow, eventTriggersIds));
        }

        /// <summary>
        /// True only for an enabled-to-disabled switch.
        /// </summary>
        bool NeedDesapplyWorkflow(Workflow workflow, bool enabled)
        {
            return workflow.Enabled && !enabled;
        }

        /// <summary>
        /// An empty or null request counts as unchanged. The comparison is order-sensitive: stored
        /// types [3,5] against a request of [5,3] reports a change.
        /// </summary>
        bool HasMetadataTypeChanged(Workflow workflow, IList<long> metadataTypesIds)
        {
            if (metadataTypesIds == null || !metadataTypesIds.Any())
            {
                return false;
            }

            // Stored rows are a cross product of types and triggers, so each type repeats once per
            // trigger. Example: rows 3/7, 3/8, 5/7, 5/8 give the distinct types 3, 5, kept in
            // first-occurrence order. Rows without a metadata type are skipped.
            var itemsMetadataTypes = _metadataTypesWorkflowService.GetByWorkflowId(workflow.Id.Value)?.Where(e => e.MetadataTypeId.HasValue).Select(e => e.MetadataTypeId.Value)?.Distinct();
            if (itemsMetadataTypes == null)
            {
                // A null result from the service is treated as a change.
                return true;
            }

            return !itemsMetadataTypes.SequenceEqual(metadataTypesIds);
        }

        bool HasEventTriggersChanged(Workflow workflow, IList<long> eventTriggersIds)
        {
            if (eventTriggersIds == null || !eventTriggersIds.Any())
            {
                return false;
            }

            // Same approach as for metadata types: rows 3/7, 3/8, 5/7, 5/8 reduce to triggers 7,
            // 8, and these are compared in order with the request.
            var itemsEventTriggers = _metadataTypesWorkflowService.GetByWorkflowId(workflow.Id.Value)?.Select(e => e.EventTriggerId.Value)?.Distinct();

            if (itemsEventTriggers == null)
            {
                return true;
            }

            return !itemsEventTriggers.SequenceEqual(eventTriggersIds);
        }

        /// <summary>
        /// Builds one row per metadata type and trigger pair for this workflow. Example: types
        /// [3,5] and triggers [7,8] yield 3/7, 3/8, 5/7, 5/8. If either list is empty, no rows are
        /// built. AssociationDefinitionId is left unset on every row.
        /// </summary>
        IList<MetadataTypesWorkflow> BuildMetadataTypesWorkflows(long workflowId, IList<long> eventTriggersIds, IList<long> metadataTypesIds)
        {
            var metadataTypesToAdd = metadataTypesIds.SelectMany(m => eventTriggersIds, (metadataType, eventTrigger) => new
            {
                metadataType,
                eventTrigger
            }).Select(meta => new MetadataTypesWorkflow(_eventTriggerService)
            {
                WorkflowId = workflowId,
                MetadataTypeId = meta.metadataType,
                EventTriggerId = meta.eventTrigger
            }).ToList();

            return metadataTypesToAdd;
        }

        /// <summary>
        /// Loads all associations and keeps those of other workflows whose trigger, metadata type
        /// and association definition match any row about to be added.
        /// </summary>
        IList<MetadataTypesWorkflow> GetExistingMetadataTypes(Workflow workflow, IList<MetadataTypesWorkflow> metadataTypesWorkflows)
        {
            // Récupère les associations déjà existantes qui doivent être ajoutées
            var existingMetadataTypes = _metadataTypesWorkflowService.GetAll().Where(m => metadataTypesWorkflows.Any(newMeta =>
                 newMeta.EventTriggerId == m.EventTriggerId &&
                 m.WorkflowId != workflow.Id &&
                 newMeta.MetadataTypeId == m.MetadataTypeId &&
                 newMeta.AssociationDefinitionId == m.AssociationDefinitionId)).ToList();

            return existingMetadataTypes;
        }

        /// <summary>
        /// Returns null when there are no duplicates, otherwise one message per group of workflow,
        /// metadata type and creation origin.
        /// </summary>
        List<string> BuildDuplicateMetadataTypesErrorMessages(IList<MetadataTypesWorkflow> duplicateMetadataTypesWorkflows)
        {
            if (duplicateMetadataTypesWorkflows == null || !duplicateMetadataTypesWorkflows.Any())
            {
                return null;
            }

            var duplicateEventMetadataTypesMessages = new List<string>();
            // All workflows are loaded once, so each duplicate's owner label is looked up in
            // memory; an owner that is not found leaves the name null.
            var workflows = _workflowService.GetAll().ToList();
            var duplicates = new List<(string, string, string, string)>();

            foreach (var duplicateMetadataType in duplicateMetadataTypesWorkflows)
            {
                var workflowName = workflows.FirstOrDefault(w => w.Id == duplicateMetadataType.WorkflowId)?.GetLabel();

                var metadataTypeName = "";

                // A metadata type name is preferred; the association definition label is used only
                // when no metadata type id is set, and the name stays empty if neither is set.
                if (duplicateMetadataType.MetadataTypeId != null)
                {
                    metadataTypeName = _metadataTypeService.GetById(duplicateMetadataType.MetadataTypeId.Value)?.GetLabel();
                }
                else if (duplicateMetadataType.AssociationDefinitionId != null)
                {
                    metadataTypeName = _associationDefinitionService.GetById(duplicateMetadataType.AssociationDefinitionId.Value)?.GetLabel();
                }

                duplicates.Add((
                    workflowName,
                    metadataTypeName,
                    duplicateMetadataType.EventTrigger.MetadataCreationOrigin.GetLabel(),
                    duplicateMetadataType.EventTrigger.MetadataOperation.GetLabel())
                );
            }

            // Translated format template; the arguments below fill it as 0 = metadata type name, 1
            // = origin, 2 = joined operations, 3 = workflow name.
            var messageModel = _uiTranslationProvider.GetLabel("Enum.EnumWorkflowManagementResult", "duplicateEventTriggersMetadataTypes");

            // Regroupe les doublons par workflow/metadatatype/origine
            var groupedMetaDataTypes = duplicates
                .GroupBy(e => (e.Item1, e.Item2, e.Item3))
                .ToList();

            // Example: workflow A holds type Invoice with origin X for the operations Create and
            // Update. That forms one group, which yields one message containing "Create / Update".
            foreach (var group in groupedMetaDataTypes)
            {
                // Concatène les opérations du groupe
                string originsList = string.Join(" / ", group.Select(e => e.Item4));

                duplicateEventMetadataTypesMessages.Add(string
                    .Format(messageModel, group.Key.Item2, group.Key.Item3, originsList, group.Key.Item1));
            }

            return duplicateEventMetadataTypesMessages;
        }

        /// <summary>
        /// A null workflow throws, while null lists or an unsaved workflow make this a no-op.
        /// Conflicting pairs are reported in the result, and the rest are merged; any exception is
        /// logged and rethrown to UpsertWorkflow's catch.
        /// </summary>
        void UpdateMetadataTypesEventTriggers(Workflow workflow, IList<long> eventTriggersToAdd,
                                            IList<long> metadataTypesToAdd, WorkflowResult result)
        {
            if (workflow == null)
            {
                throw new ArgumentNullException(nameof(workflow));
            }

            if (eventTriggersToAdd == null || metadataTypesToAdd == null || !workflow.Id.HasValue)
            {
                return;
            }

            Logger.Info($"Update MetadataTypes/EventTriggers Associated To Workflow");

            try
            {
                var metadataTypesWorkflows = BuildMetadataTypesWorkflows(workflow.Id.Value, eventTriggersToAdd, metadataTypesToAdd);
                var existingMetadataTypesWorkflows = GetExistingMetadataTypes(workflow, metadataTypesWorkflows);

                if (existingMetadataTypesWorkflows.Any())
                {
                    // Recording duplicates replaces the success status, which also stops the
                    // background report refresh in UpsertWorkflow.
                    result.DuplicateMetadataTypesWorkflowMessages = BuildDuplicateMetadataTypesErrorMessages(existingMetadataTypesWorkflows);
                    result.DuplicateMetadataTypesWorkflows = existingMetadataTypesWorkflows.ToList();
                    result.WorkflowManagementResultEnum = WorkflowManagementResultEnum.DuplicateEventTriggersMetadataTypes;

                    // on vas supprimé toutes les associations déjà existantes qui doivent être ajoutées
                    metadataTypesWorkflows = metadataTypesWorkflows.Where(m => !existingMetadataTypesWorkflows.Any(d => d.EventTriggerId == m.EventTriggerId &&
                                                                                                        d.MetadataTypeId == m.MetadataTypeId &&
                                                                                                        d.AssociationDefinitionId == m.AssociationDefinitionId)).ToList();
                }

                _metadataTypesWorkflowService.MergeListMetadataTypesWorkflow(workflow.Id.Value, metadataTypesWorkflows);

                // The result lists the rows that were submitted to the merge, not the ones that
                // were removed as duplicates.
                result.MetadataTypesWorkflow = metadataTypesWorkflows.ToList();
            }
            catch (Exception c)
            {
                Logger.Error(c, $"Error during updating  MetadataTypes/EventTriggers of worflow {workflow.Id} - {c.Message}");
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Writes the same text as both label and description, once for French and once for
        /// English, looking each language up by ISO code.
        /// </summary>
        private void SaveDefaultTranslation(ITranslatableEntity entity, string frenchValue, string englishValue)
        {
            var labelFrenchHolder = new TranslationLabelValueHolder()
            {
                Description = frenchValue,
                MainLabel = frenchValue
            };

            _translationUpdateService.UpdateEntityTranslation(entity, labelFrenchHolder, null, _languageService.GetByISO("fr"), true);

            var labelEnglishHolder = new TranslationLabelValueHolder()
            {
                Description = englishValue,
                MainLabel = englishValue
            };

            _translationUpdateService.UpdateEntityTranslation(entity, labelEnglishHolder, null, _languageService.GetByISO("en"), true);
        }

        /// <summary>
        /// Seeds a new workflow with a start state, its entry transition, a final state and the
        /// transition into it. It then links that final transition to the start state, so the final
        /// transition can be taken from the initial state.
        /// </summary>
        private void CreateDefaultStatesAndTransitions(Workflow workflow, WorkflowResult result)
        {
            var englishLanguage = _languageService.GetByISO("en");
            var frenchLanguage = _languageService.GetByISO("fr");

            var frenchInitialState = _translationService.GetTranslationForKey("Workflow.DefaultValues", "defaultInitialStateName", frenchLanguage, true);
            var frenchInitialTransitionName = _translationService.GetTranslationForKey("Workflow.DefaultValues", "defaultInitialTransitionName", frenchLanguage, true);
            var frenchFinalState = _translationService.GetTranslationForKey("Workflow.DefaultValues", "defaultFinalStateName", frenchLanguage, true);
            var frenchFinalTransitionName = _translationService.GetTranslationForKey("Workflow.DefaultValues", "defaultFinalTransitionName", frenchLanguage, true);

            var englishInitialState = _translationService.GetTranslationForKey("Workflow.DefaultValues", "defaultInitialStateName", englishLanguage, true);
            var englishInitialTransitionName = _translationService.GetTranslationForKey("Workflow.DefaultValues", "defaultInitialTransitionName", englishLanguage, true);
            var englishFinalState = _translationService.GetTranslationForKey("Workflow.DefaultValues", "defaultFinalStateName", englishLanguage, true);
            var englishFinalTransitionName = _translationService.GetTranslationForKey("Workflow.DefaultValues", "defaultFinalTransitionName", englishLanguage, true);

            // The internal names use French when the current translation language is French and
            // English otherwise, while both translations are always saved below.
            ILanguage currentLanguage = _translationContext.GetTranslationLanguage();

            string stateName = englishInitialState.MainLabel;
            string transitionName = englishInitialTransitionName.MainLabel;
            string finalStateName = englishFinalState.MainLabel;
            string finalTransitionName = englishFinalTransitionName.MainLabel;

            if (currentLanguage.Id == frenchLanguage.Id)
            {
                stateName = frenchInitialState.MainLabel;
                transitionName = frenchInitialTransitionName.MainLabel;
                finalStateName = frenchFinalState.MainLabel;
                finalTransitionName = frenchFinalTransitionName.MainLabel;
            }

            try
            {
                // etat initial par défaut.
                var initialState = new State(_entityTranslationProvider)
                {
                    InternalName = stateName,
                    InternalDescription = stateName,
                    IsStart = true,
                    IsFinal = false,
                    DisplayColor = "#850606",
                    WorkflowId = workflow.Id.GetValueOrThrow(new TechnicalException(TechnicalExceptionCodesEnum.UpdateQueryFailed, "DefaultInitialState : Workflow id is null"))
                };

                // Each entity must be saved before the next one references its Id; GetValueOrThrow
                // raises a TechnicalException if a save left the Id empty.
                _stateService.Save(initialState);
                SaveDefaultTranslation(initialState, frenchInitialState.MainLabel, englishInitialState.MainLabel);


                // transition initial par défaut
                var initialTransition = new Transition(_entityTranslationProvider, _stateService)
                {
                    InternalName = transitionName,
                    InternalDescription = transitionName,
                    ArrivalStateId = initialState.Id.GetValueOrThrow(new TechnicalException(TechnicalExceptionCodesEnum.UpdateQueryFailed, "DefaultInitialTransition : Arrival state id is null")),
                    IsStart = true
                };

                _transitionService.Save(initialTransition);
                SaveDefaultTranslation(initialTransition, frenchInitialTransitionName.MainLabel, englishInitialTransitionName.MainLabel);

                // etat final par défaut.
                var finalState = new State(_entityTranslationProvider)
                {
                    InternalName = finalStateName,
                    InternalDescription = finalStateName,
                    IsStart = false,
                    IsFinal = true,
                    DisplayColor = "#096a09",
                    WorkflowId = workflow.Id.GetValueOrThrow(new TechnicalException(TechnicalExceptionCodesEnum.UpdateQueryFailed, "DefaultFinalState : Workflow id is null"))
                };

                _stateService.Save(finalState);
                SaveDefaultTranslation(finalState, frenchFinalState.MainLabel, englishFinalState.MainLabel);

                // transition finale par défaut
                var finalTransition = new Transition(_entityTranslationProvider, _stateService)
                {
                    InternalName = finalTransitionName,
                    InternalDescription = finalTransitionName,
                    ArrivalStateId = finalState.Id.GetValueOrThrow(new TechnicalException(TechnicalExceptionCodesEnum.UpdateQueryFailed, "DefaultFinalTransition : Arrival state id is null")),
                    IsStart = false
                };

                _transitionService.Save(finalTransition);
                SaveDefaultTranslation(finalTransition, frenchFinalTransitionName.MainLabel, englishFinalTransitionName.MainLabel);

                // States and transitions are added to the result only after all four have been
                // saved.
                result.States.Add(initialState);
                result.States.Add(finalState);
                result.Transitions.Add(initialTransition);
                result.Transitions.Add(finalTransition);

                // on crée le transitions startstate.
                var transitionsStartState = new TransitionsStartState()
                {
                    TransitionId = finalTransition.Id.GetValueOrThrow(new TechnicalException(TechnicalExceptionCodesEnum.UpdateQueryFailed, "DefaultTransitionsStartState : Transition id is null")),
                    StateId = initialState.Id.GetValueOrThrow(new TechnicalException(TechnicalExceptionCodesEnum.UpdateQueryFailed, "DefaultTransitionsStartState : State id is null"))
                };

                _transitionsStartStateService.Save(transitionsStartState);
            }
            catch (Exception ex)
            {
                // Logged and rethrown, so UpsertWorkflow's catch turns it into AddError, even
                // though the workflow itself was already saved.
                Logger.Error(ex, "Error during creation of worflow " + workflow.InternalName + " - " + ex.Message);
                throw;
            }
        }
    }
}
