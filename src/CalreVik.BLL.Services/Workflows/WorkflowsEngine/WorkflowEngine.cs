/*
 * Moves metadata and association instances through workflow states: it attaches workflows to
 * existing instances, executes transitions after role checks, and clears states when a workflow is
 * cancelled or removed. The bulk paths (ApplyWorkflow, ApplyWorkflows) gather each workflow's
 * instance changes and history rows into an ApplyWorkflowResult, persist them once through
 * SaveChanges, and then run the default transition's actions. Single transitions go through the
 * private ExecuteTransition, which sets the arrival state, saves, writes history rows, runs the
 * transition's actions, deletes instances created by Delete triggers when a final state is
 * reached, and starts a background report refresh. The visibility queries combine final states,
 * per-state visibility options and the user's role rights on transitions to return the state ids a
 * user may see.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsValidation;
using CalreVik.Contracts.Constants;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.DAL.Criteria;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Autofac;
using Autofac.Core;
using MoreLinq;
using Action = CalreVik.BLL.Core.Entities.Workflows.Action;


namespace CalreVik.BLL.Services.Workflows.WorkflowsEngine
{
    /// <summary>
    /// Workflow engine service
    /// It execute transitions of workflow 
    /// </summary>
    public class WorkflowEngine : IWorkflowEngine
    {
        /// <summary>
        /// A static logger shared by all engine instances; the transition and apply paths record
        /// their failures here instead of rethrowing them.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Sentinel id given to the synthetic cancel transition built by BuildCancelTransition. The
        /// public ExecuteTransition treats this id as a request to clear states rather than as a
        /// transition to load.
        /// </summary>
        private const long CancelTransitionId = -1L;

        // BLL services
        private readonly IWorkflowService _workflowService;
        private readonly IMetadataStatesHistoryService _metadataStatesHistoryService;
        private readonly ITransitionService _transitionService;
        private readonly IRoleRightWorkflowTransitionService _rightWorkflowTransitionService;
        private readonly ITransitionActionService _transitionActionService;
        private readonly IActionCategoryService _actionCategoryService;
        private readonly IWorkflowApplicableFactory _workflowApplicableFactory;
        private readonly IStateService _stateService;
        private readonly IStatesMetadataVisibilityOptionService _metadataVisibilityOptionService;
        private readonly IMetadataTypesWorkflowService _metadataTypesWorkflowService;
        private readonly IEventTriggerService _eventTriggerService;
        private readonly ITransitionsStartStateService _transitionsStartStateService;
        private readonly IActionService _actionService;
        private readonly IWorkflowValidation _workflowValidation;
        private readonly IUpdateWorkflowService _updateWorkflowService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IUserSecurityService _userSecurityService;
        private readonly IAssociationInstanceService _associationInstanceService;
        private readonly IUncrossedTableUpdateService _uncrossedTableUpdateService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IUpdateWorkflowFieldValueService _updateWorkflowFieldValueService;
        private readonly ILicenceManagementService _licenceManagementService;
        private readonly IMetadataOperationService _metadataOperationService;
        private readonly ILanguageService _languageService;

        /// <summary>
        /// Every collaborator is injected and kept in a readonly field. The engine holds no other
        /// instance state, so calls never affect one another through the object itself.
        /// </summary>
        public WorkflowEngine(IWorkflowService workflowService, IMetadataStatesHistoryService metadataStatesHistoryService, ITransitionService transitionService, IRoleRightWorkflowTransitionService rightWorkflowTransitionService, ITransitionActionService transitionActionService, IActionCategoryService actionCategoryService, IWorkflowApplicableFactory workflowApplicableFactory, IStateService stateService, IStatesMetadataVisibilityOptionService metadataVisibilityOptionService, IMetadataTypesWorkflowService metadataTypesWorkflowService, IEventTriggerService eventTriggerService, ITransitionsStartStateService transitionsStartStateService, IActionService actionService, IWorkflowValidation workflowValidation, IUpdateWorkflowService updateWorkflowService, INavigationContextManager navigationContextManager, IUserSecurityService userSecurityService, IAssociationInstanceService associationInstanceService, IUncrossedTableUpdateService uncrossedTableUpdateService, IMetadataInstanceService metadataInstanceService, IUpdateWorkflowFieldValueService updateWorkflowFieldValueService, ILicenceManagementService licenceManagementService, IMetadataOperationService metadataOperationService, ILanguageService languageService)
        {
            _workflowService = workflowService;
            _metadataStatesHistoryService = metadataStatesHistoryService;
            _transitionService = transitionService;
            _rightWorkflowTransitionService = rightWorkflowTransitionService;
            _transitionActionService = transitionActionService;
            _actionCategoryService = actionCategoryService;
            _workflowApplicableFactory = workflowApplicableFactory;
            _stateService = stateService;
            _metadataVisibilityOptionService = metadataVisibilityOptionService;
            _metadataTypesWorkflowService = metadataTypesWorkflowService;
            _eventTriggerService = eventTriggerService;
            _transitionsStartStateService = transitionsStartStateService;
            _actionService = actionService;
            _workflowValidation = workflowValidation;
            _updateWorkflowService = updateWorkflowService;
            _navigationContextManager = navigationContextManager;
            _userSecurityService = userSecurityService;
            _associationInstanceService = associationInstanceService;
            _uncrossedTableUpdateService = uncrossedTableUpdateService;
            _metadataInstanceService = metadataInstanceService;
            _updateWorkflowFieldValueService = updateWorkflowFieldValueService;
            _licenceManagementService = licenceManagementService;
            _metadataOperationService = metadataOperationService;
            _languageService = languageService;
        }

        /// <summary>
        /// Apply all workflow with disable type
        /// </summary>
        public void ApplyWorkflows(long targetTypeId, TargetWorkflowEnum targetWorkflowEnum, long userId)
        {
            // Several type links can point at the same workflow, so the workflow ids are
            // de-duplicated. GetValueOrThrow makes any link without a workflow id fail the whole
            // call.
            var workflowsIdsOfMetadataType = _metadataTypesWorkflowService.GetByTargetType(targetTypeId, targetWorkflowEnum)
                .Select(e => e.WorkflowId.GetValueOrThrow()).Distinct().ToList();
            ApplyWorkflows(workflowsIdsOfMetadataType, targetWorkflowEnum, userId);
        }

        /// <summary>
        /// Apply all workflow with disable type
        /// </summary>
        public void ApplyWorkflowsForTargetTypes(IList<long> targetTypeIdList, TargetWorkflowEnum targetWorkflowEnum, long userId)
        {
            // A null list is rejected at once, before any lookup or save is done.
            if (targetTypeIdList == null)
            {
                throw new ArgumentNullException(nameof(targetTypeIdList));
            }

            // This overload does not de-duplicate the ids itself. The list overload of
            // ApplyWorkflows applies Distinct, so each workflow is still applied only once.
            var workflowsIdsOfMetadataType = _metadataTypesWorkflowService.GetByTargetTypes(targetTypeIdList.ToList(), targetWorkflowEnum).ToList()
                .Select(e => e.WorkflowId.GetValueOrThrow()).ToList();
            ApplyWorkflows(workflowsIdsOfMetadataType, targetWorkflowEnum, userId);
        }

        public List<FieldValue> ApplyWorkflowsForMetadataInstancesAndBulkSaveListMetadataInstances(List<MetadataInstance> metadataInstances, long userId)
        {
            if (metadataInstances.Select(m => m.MetadataTypeId.GetValueOrThrow()).Distinct().ToList() == null)
            {
                throw new ArgumentNullException("metadataTypesIds");
            }

            bool applyTransition = false;
            var metadataStateHistories = new List<MetadataStatesHistory>();
            // Instances are grouped by metadata type so that workflow links are fetched once per
            // type. Inside the loop, each link's workflow is loaded with its related entities to
            // find its default transition.
            foreach (var metadataGroup in metadataInstances.GroupBy(x => x.MetadataTypeId))
            {
                long metadataTypeId = metadataGroup.Key.GetValueOrThrow();
                var workflows = _metadataTypesWorkflowService.GetByMetadataTypeId(metadataTypeId);
                foreach (var metadataTypeWorflow in workflows)
                {
                    var workflow = _workflowService.GetById(metadataTypeWorflow.WorkflowId.Value, withRelatedEntities: true);
                    // GetDefaultTransition uses the workflow's DefaultTransitionId when it
                    // resolves and otherwise falls back to the initial transition. The arrival
                    // state of that transition becomes the state given to the matching instances.
                    var initialTransition = GetDefaultTransition(workflow);
                    var defaultState = initialTransition.ArrivalState;

                    // Only instances raised by this link's event trigger and not already in a
                    // final state are moved; an instance with no loaded State counts as eligible.
                    // The query is deferred, so Any below and the ForEach each enumerate it again.
                    var metadataToUpdate = metadataGroup.ToList().Where(x => x.EventTriggerId == metadataTypeWorflow.EventTriggerId && (x.State == null || !x.State.IsFinal));

                    // applyTransition switches to true as soon as any link matches any instance,
                    // and later links that match nothing cannot set it back to false.
                    if (!applyTransition)
                    {
                        applyTransition = metadataToUpdate.Any();
                    }

                    // set default workflow state to metadataInstance
                    metadataToUpdate.ForEach(metadataInstance =>
                        metadataInstance.StateId = defaultState.Id);
                }
            }

            // The bulk save covers every instance, whether or not a workflow state was assigned to
            // it. Its result is what the method returns.
            var newIds = _metadataInstanceService.BulkSaveList(metadataInstances, saveInAiSearch: _licenceManagementService.AiSearchModuleIsActivate());

            if (applyTransition)
            {

                // History rows need the instance ids, so they are built only after the bulk save.
                // Example: three instances are saved and two of them have a State set, which gives
                // two history rows linked to those ids through SetRelatedId.
                foreach (MetadataInstance metadataInstance in metadataInstances)
                {
                    // The test is on the State reference, while the history row takes
                    // StateId.Value, so a row is built only for instances whose State is present.
                    if (metadataInstance.State != null)
                    {
                        var metadataStateHistory = new MetadataStatesHistory()
                        {
                            StateId = metadataInstance.StateId.Value,
                            EventTriggerId = metadataInstance.EventTriggerId,
                            CreationUserId = userId
                        };

                        metadataStateHistory.SetRelatedId(TargetWorkflowEnum.MetadataInstance, metadataInstance.Id.GetValueOrThrow());
                        metadataStateHistories.Add(metadataStateHistory);
                    }
                }

                if (metadataStateHistories.Any())
                {
                    SaveHistories(metadataStateHistories);
                }
            }

            return newIds; ;
        }

        /// <summary>
        /// Apply a workflow
        /// </summary>
        public void ApplyWorkflow(long workflowId, long userId)
        {
            // retrieve workflow with default transitions and states
            Workflow workflow = _workflowService.GetById(workflowId, withRelatedEntities: true);

            // The same workflow is applied once to metadata instances and once to association
            // instances, and each call returns its own pending changes.
            ApplyWorkflowResult metaApplyWorkflowResult = ApplyWorkflow(workflow, TargetWorkflowEnum.MetadataInstance, userId);
            ApplyWorkflowResult assoApplyWorkflowResult = ApplyWorkflow(workflow, TargetWorkflowEnum.AssociationInstance, userId);

            // The association result is merged into the metadata result so that one SaveChanges
            // call persists both sets of instances, histories and disapplied instances.
            metaApplyWorkflowResult.TargetInstanceToSave.AddRange(assoApplyWorkflowResult.TargetInstanceToSave);
            metaApplyWorkflowResult.MetadataStatesHistories.AddRange(assoApplyWorkflowResult.MetadataStatesHistories);
            metaApplyWorkflowResult.TargetInstanceToDesapply.AddRange(assoApplyWorkflowResult.TargetInstanceToDesapply);

            // Changes are persisted before ApplyDefaultTransitions runs the initial transition's
            // actions on the instances to save.
            SaveChanges(metaApplyWorkflowResult);

            // change state to all instances => state now become the default state of workflow
            ApplyDefaultTransitions(workflow.SingleItemAsEnumerable(), metaApplyWorkflowResult.TargetInstanceToSave);
        }

        /// <summary>
        /// Apply all Workflow with disable type
        /// </summary>
        public void ApplyWorkflows(IList<long> workflowIdList, TargetWorkflowEnum targetWorkflowEnum, long userId)
        {
            // workflows keeps every loaded workflow so that its default transition can be replayed
            // after all results have been saved together.
            var workflows = new List<Workflow>();
            var applyWorkflowResult = new ApplyWorkflowResult();

            // apply all workflow with disable type
            foreach (long workflowId in workflowIdList.Distinct())
            {
                // retrieve workflow with default transitions and states
                Workflow workflow = _workflowService.GetById(workflowId, withRelatedEntities: true);
                // Each workflow is applied to the given target kind only. Its pending instances,
                // histories and disapplied instances are appended to one combined result.
                ApplyWorkflowResult workflowApplyWorkflowResult = ApplyWorkflow(workflow, targetWorkflowEnum, userId);
                workflows.Add(workflow);

                applyWorkflowResult.TargetInstanceToSave.AddRange(workflowApplyWorkflowResult.TargetInstanceToSave);
                applyWorkflowResult.MetadataStatesHistories.AddRange(workflowApplyWorkflowResult.MetadataStatesHistories);
                applyWorkflowResult.TargetInstanceToDesapply.AddRange(workflowApplyWorkflowResult.TargetInstanceToDesapply);
            }

            // A single save covers every workflow in the list. Example: ids {4, 4, 7} load
            // workflows 4 and 7 once each, and both results are saved together.
            SaveChanges(applyWorkflowResult);

            // change state to all instances => state now become the default state of workflow
            ApplyDefaultTransitions(workflows, applyWorkflowResult.TargetInstanceToSave);
        }

        public State GetInitialStateToApply(IWorkflowApplicable workflowApplicable)
        {
            // Returns null when the applicable is null or lacks an event trigger or a related type
            // id, so callers can treat every such case as "no initial state".
            if (workflowApplicable?.EventTriggerId == null || workflowApplicable?.WorkflowRelatedTypeId == null)
            {
                return null;
            }

            // WorkflowHelper.GetTargetWorkflow derives the metadata or association target from the
            // applicable, and that target decides which kind of type link is searched.
            Workflow workflow = GetWorkflowByEventTriggerMetadataType(workflowApplicable.EventTriggerId.Value, workflowApplicable.WorkflowRelatedTypeId.Value, WorkflowHelper.GetTargetWorkflow(workflowApplicable));

            // Only an enabled workflow yields an initial state; a disabled or missing workflow
            // gives null.
            if (workflow != null && workflow.Enabled == true)
            {
                return _stateService.GetInitialState(workflow.Id.Value);
            }

            return null;
        }

        /// <summary>
        /// Init the associate workflow with a given Workflow Applicable instance. 
        /// This methods puts the initial entity to the applicable instance
        /// </summary>
        /// <param name="workflowId"> workflow id</param>
        /// <param name="workflowApplicable"></param>
        public void InitWorkflow(long workflowId, IWorkflowApplicable workflowApplicable, IUserExtendedInfos user)
        {
            // Pending updated field values of this applicable are removed before the initial
            // transition runs.
            _updateWorkflowService.RemoveUpdatedFieldValues(workflowApplicable);
            Transition transition = _transitionService.GetInitialTransitionOfWorkflow(workflowId);
            // stateAlreadySaved is true here, so ExecuteTransition sets StateId, writes history
            // and runs actions but does not save the applicable itself in this call.
            // scheduleExecution is false, so the role check applies.
            ExecuteTransition(transition, new List<IWorkflowApplicable>() { workflowApplicable }, user, true, false);
        }

        /// <summary>
        /// Disapply a workflow and utmost clean metadata instances
        /// </summary>
        public void DisapplyWorkflow(long workflowId)
        {
            // Disapplying first removes the updated field values tied to the workflow, then clears
            // the state of every instance sitting in one of its states.
            Logger.Info($"Disapply workflow '{workflowId}' ");

            // delete update field to free updated field for all
            _updateWorkflowService.RemoveUpdatedFieldValues(workflowId);

            // Each state is handled for both metadata and association instances. Instances in any
            // of the states end with no state, and no history rows are written.
            IList<State> states = _stateService.GetByWorkflowId(workflowId).ToList();

            foreach (State state in states)
            {
                UnassignState(state, TargetWorkflowEnum.MetadataInstance);
                UnassignState(state, TargetWorkflowEnum.AssociationInstance);

            }
        }

        /// <summary>
        /// Retrieve next transitions of current state and check if user has right to execute
        /// </summary>
        public IList<Transition> GetNextTransitions(long stateId, IUserExtendedInfos user, bool includeCancelTransition = false, bool onlySelectedRoles = false)
        {
            // The state is loaded only to reach its workflow. The workflow is loaded with related
            // entities because the path-to-final-state check below needs them.
            var state = _stateService.GetById(stateId);
            var workflow = _workflowService.GetById(state.WorkflowId, withRelatedEntities: true);
            Logger.Debug($"Get next transition of '{stateId}' ");
            List<Transition> transitions = _transitionService.GetNextTransitionsOfState(stateId).ToList();

            // A state with no outgoing transitions returns an empty list, so no cancel entry is
            // added either.
            if (!transitions.Any())
            {
                return new List<Transition>();
            }

            // Rights for all candidate transitions are fetched in one call, including disallowed
            // rows, and IsTransitionAllowed then filters them on AllowExecution.
            List<RoleRightWorkflowTransition> roleRightWorkflowTransitions =
                _rightWorkflowTransitionService.GetByTransitionsIds(transitions.Select(e => e.Id.Value).ToList(), onlyAllowed: false).ToList();

            List<Transition> transitionsAllowed = new List<Transition>();

            foreach (Transition transition in transitions)
            {
                // A transition whose arrival state cannot reach a final state is hidden, whatever
                // the user's rights are.
                if (_workflowValidation.CheckExistingPathToFinalState(workflow, transition.ArrivalState) == false)
                {
                    continue;
                }

                // With onlySelectedRoles set, only the roles active in the navigation context
                // count, when that context is available.
                if (IsTransitionAllowed(transition.Id.Value, user, roleRightWorkflowTransitions, onlySelectedRoles))
                {
                    transitionsAllowed.Add(transition);
                }
            }

            // add cancel transition
            if (transitionsAllowed.Any() & includeCancelTransition)
            {
                transitionsAllowed.Add(BuildCancelTransition());
            }

            return transitionsAllowed;
        }

        /// <summary>
        /// Execute a Transition according to current state of metadata and the next state given by the transition.
        /// Execute transition actions which can delete metadataInstance, send an email or notification to others users.
        /// </summary>
        /// <returns>State arrivalState</returns>
        public State ExecuteTransition(long transitionId, List<IWorkflowApplicable> workflowApplicables, IUserExtendedInfos user, bool scheduleExecution = false)
        {
            // Verify if user wants to cancel the current workflow
            if (transitionId == CancelTransitionId)
            {
                // Cancelling clears the state of each applicable and saves them, then returns
                // null. No history row is written and no action runs.
                CancelWorkflow(workflowApplicables);
                return null;
            }
            // retrieve transition with arrival state, transition actions and actions
            Transition transition = _transitionService.GetById(transitionId);
            // Delegates with stateAlreadySaved false, so the arrival state is saved as part of the
            // execution.
            return ExecuteTransition(transition, workflowApplicables, user, scheduleExecution: scheduleExecution);
        }

        private Transition BuildCancelTransition()
        {
            // The translation providers are resolved from a new lifetime scope of the global
            // container rather than injected. The cancel label comes from the "Generic.Labels"
            // resource under the key "cancelButton".
            using (var lifetimeScope = DependencyLocator.Container.BeginLifetimeScope())
            {
                var entityTranslationService = lifetimeScope.Resolve<IEntityTranslationProvider>();
                var UiTranslationProvider = lifetimeScope.Resolve<IUITranslationProvider>();
                string cancelInternalName = UiTranslationProvider.GetLabel("Generic.Labels", "cancelButton");

                // This transition is never stored. Only its id and its display name are used, and
                // the id sends a later ExecuteTransition call to CancelWorkflow.
                return new Transition(entityTranslationService, _stateService)
                {
                    Id = CancelTransitionId,
                    InternalName = cancelInternalName
                };
            }
        }

        /// <summary>
        /// Just Disable instances linked to metadata with current workflow and their associated states
        /// </summary>
        /// <param name="workflowApplicables"></param>
        private void CancelWorkflow(List<IWorkflowApplicable> workflowApplicables)
        {
            // StateId is cleared in memory on every applicable, then the whole list is persisted
            // in one save through the factory's save action.
            workflowApplicables.ForEach(wa => wa.StateId = null);
            _workflowApplicableFactory.GetSaveListAction().Invoke(workflowApplicables);
        }

        /// <summary>
        /// Execute all actions according to transition's action order and roleToExecute
        /// </summary>
        private State ExecuteTransition(Transition transition, List<IWorkflowApplicable> workflowApplicables, IUserExtendedInfos user, bool stateAlreadySaved = false, bool scheduleExecution = false)
        {
            // The argument checks run before the try block, so these two exceptions do reach the
            // caller, unlike failures inside the try.
            if (workflowApplicables == null)
            {
                throw new ArgumentNullException(nameof(workflowApplicables));
            }

            if (transition == null)
            {
                throw new ArgumentNullException(nameof(transition));
            }

            Logger.Info($"Execute transition '{transition.Id}' ");

            try
            {
                // The target kind is read from the first applicable and used for every history
                // row, so each row gets that kind.
                TargetWorkflowEnum targetWorkflow = WorkflowHelper.GetTargetWorkflow(workflowApplicables.FirstOrDefault());

                // Interactive execution checks the user's rights, limited to the selected
                // navigation roles when that context is available. A scheduled run skips the check
                // and does not dereference user anywhere in this method.
                if (!scheduleExecution)
                {
                    // get role rights of the transition
                    List<RoleRightWorkflowTransition> roleRightWorkflowTransitions = _rightWorkflowTransitionService.GetByTransitionsIds(transition.Id.GetValueOrThrow($"Impossible to retrieve transition ID for transition : {transition.InternalName}").SingleItemAsList().ToList(), onlyAllowed: false).ToList();

                    // check current role have the right to execute this transition
                    if (IsTransitionAllowed(transition.Id.Value, user, roleRightWorkflowTransitions, true))
                    {
                        // update workflowApplicable's state
                        workflowApplicables.ForEach(wa => wa.StateId = transition.ArrivalStateId);
                    }
                    else
                    {
                        // This exception is thrown inside the try block, so it is caught below:
                        // the method logs it and returns null instead of passing it on.
                        throw new FunctionalException(FunctionalExceptionCodesEnum.TransitionNotAllowed, "Unallowed execution of transition " + transition.InternalName);
                    }
                }
                else
                {
                    // A scheduled run moves every applicable to the arrival state without any role
                    // check.
                    workflowApplicables.ForEach(wa => wa.StateId = transition.ArrivalStateId);
                }

                // When the caller has already saved the applicable, as InitWorkflow arranges, this
                // save is skipped.
                if (!stateAlreadySaved)
                {
                    _workflowApplicableFactory.GetSaveListAction().Invoke(workflowApplicables);
                }

                // Create states history
                long? UserId = scheduleExecution ? null : user.Id;

                // One history row per applicable records the new state. A scheduled run stores no
                // creating user and sets AutomaticTransition.
                List<MetadataStatesHistory> metadataStatesHistories = new List<MetadataStatesHistory>();

                foreach (IWorkflowApplicable workflowApplicable in workflowApplicables)
                {
                    var metdataHistory = new MetadataStatesHistory()
                    {
                        StateId = workflowApplicable.StateId,
                        EventTriggerId = workflowApplicable.EventTriggerId,
                        CreationUserId = UserId,
                        AutomaticTransition = scheduleExecution
                    };

                    // SetRelatedId fills either the metadata or the association reference,
                    // depending on the target kind, and reads each applicable's Id.Value, so every
                    // applicable needs an id by this point.
                    metdataHistory.SetRelatedId(targetWorkflow, workflowApplicable.Id.Value);
                    metadataStatesHistories.Add(metdataHistory);
                }

                // Histories are saved after the states, so each row describes a state that is
                // already persisted when stateAlreadySaved is false.
                _metadataStatesHistoryService.SaveList(metadataStatesHistories);

                // destroy unused UpdateWorkflowFieldValues
                if (transition.ArrivalState.IsFinal)
                {
                    // Reaching a final state removes the UpdateWorkflowFieldValue rows of every
                    // field value of the applicables. This reads each field value's Id.Value, so
                    // every field value needs an id.
                    DeleteUpdateWorkflowFieldValue(workflowApplicables);
                }

                // execute actions on metadataInstances
                List<TransitionAction> transitionActions = _transitionActionService.GetByTransitionId(transition.Id.GetValueOrThrow("Transition id null")).ToList();
                // The transition's own actions run after the state and history saves, ordered by
                // ExecutionOrder inside ExecuteActions.
                ExecuteActions(transitionActions, workflowApplicables);

                // The delete step runs after the configured actions and acts only when the arrival
                // state is final.
                ExecuteDeleteMetadataWorkflow(transition, workflowApplicables);

                // The report refresh applies to metadata instances only; association targets skip
                // it.
                if (targetWorkflow == TargetWorkflowEnum.MetadataInstance)
                {
                    var metadataIds = workflowApplicables.Select(wa => wa.Id.Value).ToList();
                    RefreshReportTableAfterExecutingTransition(metadataIds);
                }

                // The arrival state is returned only when every step succeeded; otherwise control
                // reaches the catch block and the method returns null.
                return transition.ArrivalState;
            }
            catch (Exception ex)
            {
                // Any failure after the argument checks, including a refused transition, is logged
                // and produces a null result. Steps already done before the failure, such as the
                // state save, are not undone here.
                Logger.Error(ex, $"Error during execution of transition '{transition?.Id}'");
            }

            return null;
        }

        /// <summary>
        /// Delete UpdateWorkflowFieldValue if needed
        /// </summary>
        /// <param name="workflowApplicables"></param>
        private void DeleteUpdateWorkflowFieldValue(List<IWorkflowApplicable> workflowApplicables)
        {
            // The UpdateWorkflowFieldValue rows are collected across all field values of all
            // applicables and then deleted physically in one list call.
            var fielValueIds = workflowApplicables.SelectMany(wa => wa.FieldValues.GetList().Select(fv => fv.Id.Value)).ToList();

            var uwfvList = _updateWorkflowFieldValueService.GetAllByFieldValuesIds(fielValueIds);

            _updateWorkflowFieldValueService.DeleteListPhysical(uwfvList);
        }

        /// <summary>
        /// Refresh the report table of the given metadata in background
        /// </summary>
        /// <param name="metadataIds"></param>
        private void RefreshReportTableAfterExecutingTransition(List<long> metadataIds)
        {
            // The task is created and started without being awaited. The refresh therefore runs on
            // the thread pool after this method returns, and its exceptions do not reach the
            // caller.
            Task task = new Task(() => _uncrossedTableUpdateService.RefreshTemporaryTableAfterFieldValuesUpdate(new FieldValuesChangesParameters() { MetadataIds = metadataIds }));

            task.Start();
        }

        private void ExecuteDeleteMetadataWorkflow(Transition transition, List<IWorkflowApplicable> workflowApplicables)
        {
            // Only a final arrival state leads to deletion; a missing ArrivalState counts as not
            // final.
            if (transition.ArrivalState?.IsFinal ?? false)
            {
                // The "Delete" metadata operation identifies which event triggers stand for a
                // deletion request.
                var deleteOperation = _metadataOperationService.GetByName("Delete");

                // Applicables without an event trigger are skipped, and each trigger id is looked
                // up once.
                var eventTriggerIds = workflowApplicables.Where(wa => wa.EventTriggerId.HasValue).Select(wa => wa.EventTriggerId.Value).Distinct().ToList();
                var deleteOperationEventTriggers = _eventTriggerService.GetByIds(eventTriggerIds).
                    Where(et => et.MetadataOperationId == deleteOperation.Id).Select(et => et.Id);

                // Only applicables whose event trigger belongs to the Delete operation are
                // selected. Example: triggers 5 (Delete) and 6 (Update) on two applicables leave
                // just the first applicable.
                var workflowApplicablesToDelete = workflowApplicables
                    .Where(wa => wa.EventTriggerId.HasValue && deleteOperationEventTriggers.Contains(wa.EventTriggerId)).ToList();

                // The "DeleteMetadata" action is wrapped in an in-memory TransitionAction with
                // ExecutionOrder 999. ExecuteActions then deletes the selected applicables when
                // that action's category is "Delete".
                var deleteMetadataWorkflowApplicableAction = _actionService.GetByName("DeleteMetadata");

                var deleteActionTransition = new TransitionAction(_actionService)
                {
                    ActionId = deleteMetadataWorkflowApplicableAction.Id,
                    ExecutionOrder = 999,
                    TransitionId = transition.Id
                };

                ExecuteActions(deleteActionTransition.SingleItemAsEnumerable(), workflowApplicablesToDelete);
            }
        }

        /// <summary>
        /// Clears the given state from both metadata and association instances and saves each kind
        /// separately.
        /// </summary>
        public void UnassignState(State state)
        {
            UnassignState(state, TargetWorkflowEnum.MetadataInstance);
            UnassignState(state, TargetWorkflowEnum.AssociationInstance);
        }

        public IEnumerable<long> GetAllowedState(IUserExtendedInfos user)
        {
            // All workflows that are not disabled contribute their states to the visibility
            // calculation.
            var workflowIds = _workflowService.GetAllWithoutDisabled().Select(e => e.Id.Value);
            return GetAllowedStateByWorkflow(workflowIds, user);
        }
        public IEnumerable<long> GetAllowedStateForMetadataType(long metadataTypeId, IUserExtendedInfos user)
        {
            // Only workflows linked to this metadata type are considered; WorkflowId.Value
            // requires each link to carry an id.
            var workflowIds = _metadataTypesWorkflowService.GetByMetadataTypeId(metadataTypeId).Select(mtw => mtw.WorkflowId.Value);
            return GetAllowedStateByWorkflow(workflowIds, user);
        }

        public IEnumerable<long> GetAllowedStatesOfCreationWorkflow(IUserExtendedInfos user)
        {
            // Only workflows returned for the "Create" operation are considered.
            var workflowIds = _workflowService.GetByOperation("Create").Select(e => e.Id.Value);
            return GetAllowedStateByWorkflow(workflowIds, user);

        }

        /// <summary>
        /// Retrieve every state which are final or used in viewmode and can be updated
        /// </summary>
        private IEnumerable<long> GetAllowedStateByWorkflow(IEnumerable<long> workflowIds, IUserExtendedInfos user)
        {
            // States are restricted to the given workflows; this list also serves as the lookup
            // table for the workflow-wide rule below.
            var allState = _stateService.GetAll().Where(s => workflowIds.Contains(s.WorkflowId)).ToList();

            // Final states of the given workflows are always visible, and a HashSet keeps the ids
            // unique as later rules add more.
            var allowedStates = new HashSet<long>(allState
                .Where(e => e.IsFinal == true)
                .Select(s => s.Id.Value)
                .ToList());

            // Visibility options are read for all states. The "ForAll" rule below adds each
            // option's state without checking that it belongs to workflowIds.
            var stateMetadataViewOption = _metadataVisibilityOptionService.GetAll().ToList();

            stateMetadataViewOption.Where(e => e.MetadataVisibilityOption.InternalName == "ForAll")
                .ForEach(m => {
                    allowedStates.Add(m.StateId.Value);
                });

            // Options whose state is already allowed are dropped, so the later rules only look at
            // states not yet decided.
            stateMetadataViewOption.RemoveAll(m => allowedStates.Contains(m.StateId.Value));

            // The transitions the user's roles give access to are computed once and shared by both
            // role-based rules.
            var allAllowedTransitions = GetAllAllowedTransitionsOfCurrentUser(user);

            // With "ForRolesCanDoWorkflowTransition", a state becomes visible if the user can
            // execute any transition arriving anywhere in that state's workflow. Options for
            // states outside workflowIds are skipped, because currentState is looked up in
            // allState.
            stateMetadataViewOption.Where(e => e.MetadataVisibilityOption.InternalName == "ForRolesCanDoWorkflowTransition")
                .ForEach(m => {
                    var currentState = allState.FirstOrDefault(s => s.Id == m.StateId);
                    if (currentState != null)
                    {
                        var statesOfWorkflow = allState.Where(s => s.WorkflowId == currentState.WorkflowId);
                        //Add if current user has at least 1 transition with destination in the current workflow
                        if (allAllowedTransitions.Any(a => statesOfWorkflow.Any(s => s.Id.Value == a.ArrivalStateId)))
                        {
                            allowedStates.Add(m.StateId.Value);
                        }
                    }
                });

            // Options allowed by the workflow-wide rule are removed before the narrower per-state
            // rule is tried.
            stateMetadataViewOption.RemoveAll(m => allowedStates.Contains(m.StateId.Value));

            // search ForRolesCanDoTransition option
            if (stateMetadataViewOption.Any(e => e.MetadataVisibilityOption.InternalName == "ForRolesCanDoTransition"))
            {

                // search respective transitions which can be executed by user
                var transitionsStartState = this._transitionsStartStateService
                    .GetByStatesIds(stateMetadataViewOption
                    .Select(e => e.StateId.Value)
                    .ToList());

                // These are the ids of the transitions linked to the user's roles. With
                // "ForRolesCanDoTransition", a remaining state becomes visible only when one of
                // these transitions starts from it.
                var allAllowedTransitionsIds = allAllowedTransitions.Select(a => a.Id).ToList();

                var allowedTransitionsStartStates = transitionsStartState.Where(e => allAllowedTransitionsIds.Contains(e.TransitionId));

                // add visibility metadata option
                stateMetadataViewOption.Where(e => e.MetadataVisibilityOption.InternalName == "ForRolesCanDoTransition")
                    .ForEach(m =>
                    {
                        // Example: state 12 has the option and transition 40 starts from 12. If 40
                        // is among the user's transitions, state 12 is added; otherwise it stays
                        // hidden.
                        if (allowedTransitionsStartStates.Any(a => a.StateId == m.StateId))
                        {
                            allowedStates.Add(m.StateId.Value);
                        }
                    });
            }

            // The result holds unique state ids and has no defined order.
            return allowedStates;
        }

        /// <summary>
        /// Unlike GetAllowedStateByWorkflow, a state counts only if the user can execute a
        /// transition starting from it, even a final state. Duplicate candidate ids are harmless
        /// because the result is a HashSet.
        /// </summary>
        public IEnumerable<long> GetAllowedStatesWithExecutableTransition(IUserExtendedInfos user, bool ignoreFinalStates = false)
        {
            // allowed states
            var allowedStates = new HashSet<long>();

            // search all metadata states options
            var stateMetadataViewOption = _metadataVisibilityOptionService.GetAll().Select(m => m.StateId.Value).ToList();

            // get transitions ids allowed for current user
            var allAllowedTransitionsIds = GetAllAllowedTransitionsOfCurrentUser(user).Select(a => a.Id).ToList();

            //add statesIds
            if (!ignoreFinalStates)
            {
                // Final states of every workflow are added as candidates unless ignoreFinalStates
                // is set.
                stateMetadataViewOption.AddRange(_stateService.GetAll().Where(e => e.IsFinal == true)
                    .Select(s => s.Id.Value).ToList());
            }

            // transitions start's state
            var transitionStartState = _transitionsStartStateService.GetByStatesIds(stateMetadataViewOption);
            // Start-state rows are kept only when their transition is one the user's roles are
            // linked to.
            var allowedTransitionsStartStates = transitionStartState.Where(e => allAllowedTransitionsIds.Contains(e.TransitionId));

            // Example: candidates {3, 8}, where only state 8 is the start of an allowed
            // transition, give the result {8}.
            stateMetadataViewOption.ForEach(stateId =>
            {
                if (allowedTransitionsStartStates.Any(a => a.StateId == stateId))
                {
                    allowedStates.Add(stateId);
                }
            });

            return allowedStates;
        }


        /// <summary>
        /// An instance with no state counts as an update and returns true. A state that is not
        /// final, or not loaded, returns false. A final state with no trigger or a Create trigger
        /// returns true; any other trigger returns whether it is an Update trigger.
        /// </summary>
        public bool IsEventOnMetadataAnUpdate(IWorkflowApplicable workflowApplicable)
        {
            if (workflowApplicable.StateId != null)
            {
                if (workflowApplicable.State?.IsFinal ?? false)
                {
                    if (workflowApplicable.EventTriggerId != null)
                    {
                        if (!_eventTriggerService.IsOperationOfEventTrigger("Create", workflowApplicable.EventTriggerId.Value))
                        {
                            return _eventTriggerService.IsOperationOfEventTrigger("Update", workflowApplicable.EventTriggerId.Value);
                        }
                    }

                    return true;
                }

                return false;
            }
            return true;
        }

        public string GetTargetOperationOfEventTrigger(long? eventTriggerId)
        {
            // A null trigger id gives "Create". Otherwise the result is the trigger's operation
            // name, which is null when the trigger or its operation is not found.
            string targetOperation = "Create";
            if (eventTriggerId != null)
            {
                targetOperation = _eventTriggerService.GetById(eventTriggerId.Value)?.MetadataOperation?.InternalName;
            }

            return targetOperation;
        }

        public bool CheckIfWorkflowMustBeApplied(long eventTriggerId, long targetTypeId, TargetWorkflowEnum targetWorkflowEnum)
        {
            // True only for an existing, enabled workflow linked to this trigger, target type and
            // target kind.
            Workflow workflow = GetWorkflowByEventTriggerMetadataType(eventTriggerId, targetTypeId, targetWorkflowEnum);

            return (workflow != null && workflow.Enabled == true);
        }

        public State ApplyDefaultTransitionOnMetadataInstance(MetadataInstance metadataInstance, IUserExtendedInfos user)
        {
            // EventTriggerId.Value and MetadataTypeId.Value are read directly, so both must be
            // set. Unlike GetInitialStateToApply, this method does not check whether the workflow
            // is enabled.
            Workflow workflow = GetWorkflowByEventTriggerMetadataType(metadataInstance.EventTriggerId.Value, metadataInstance.MetadataTypeId.Value, TargetWorkflowEnum.MetadataInstance);

            if (workflow == null)
            {
                return null;
            }

            // Get Initial Transition of workflow
            Transition initialTransition = GetDefaultTransition(workflow);

            // Get MetadataInstance from BddTransaction and put workflow state in
            var workflowApplicable = _workflowApplicableFactory.GetService(TargetWorkflowEnum.MetadataInstance).GetById(metadataInstance.Id.Value);
            // The instance is reloaded through the factory's metadata service, and this reloaded
            // copy receives the updating user and the transition.
            workflowApplicable.UpdateUserId = user.Id;

            // Execute the default transition
            return ExecuteTransition(initialTransition.Id.Value, new List<IWorkflowApplicable>() { workflowApplicable }, user);
        }

        public void UpdateWorkFlowIfNeccessary(IUserExtendedInfos user, MetadataInstance metadataInstance, string metadataOriginKeys)
        {
            var fvManaged = metadataInstance.FieldValues.GetList(FieldValuesFilterEnum.NotReadOnly);
            // All three conditions must hold: the type has an enabled Update workflow, the event
            // counts as an update, and at least one editable field value is either untranslated or
            // in the default language.
            if (_metadataTypesWorkflowService.DoesMetadataTypeHaveEnabledWorkflow(metadataInstance.MetadataTypeId.Value, "Update") &&
                IsEventOnMetadataAnUpdate(metadataInstance) && fvManaged.Any(fv => !fv.Field.IsTranslated || (fv.LanguageId == _languageService.GetDefaultLanguageId())))
            {
                // The Update trigger is chosen by the origin keys; when none matches,
                // EventTriggerId becomes null and GetInitialStateToApply then returns null.
                metadataInstance.EventTriggerId = _eventTriggerService
                    .GetByOperationCreationOrigin("Update", metadataOriginKeys)?.Id;
                // StateId stays null unless an enabled workflow supplies an initial state, and in
                // that case no workflow is initialised.
                metadataInstance.StateId = GetInitialStateToApply(metadataInstance)?.Id; // set initial state if necessary
                if (metadataInstance.StateId != null)
                {
                    // InitWorkflow does not save the instance, so persisting the updated instance
                    // is left outside this method.
                    InitWorkflow(metadataInstance.State.WorkflowId, metadataInstance, user);
                }
            }
        }
        #region Initialisation of necessary workflow entities

        /// <summary>
        /// Get workflow by metadatatype and event trigger
        /// </summary>
        /// <param name="eventTriggerId"></param>
        /// <param name="targetTypeId"></param>
        /// <returns></returns>
        private Workflow GetWorkflowByEventTriggerMetadataType(long eventTriggerId, long targetTypeId, TargetWorkflowEnum targetWorkflowEnum)
        {
            // retrieve event trigger
            EventTrigger eventTrigger = _eventTriggerService.GetById(eventTriggerId);

            // An unknown trigger id means no workflow applies.
            if (eventTrigger == null)
            {
                return null;
            }

            // retrieve metadatTypeWorkflow with workflowOperation
            MetadataTypesWorkflow metadataTypeWorkflow = _metadataTypesWorkflowService.GetByTargetType(targetTypeId, eventTrigger.Id.Value, targetWorkflowEnum);

            // Returns null when no link matches or the matching link has no workflow id.
            if (metadataTypeWorkflow?.WorkflowId == null)
            {
                return null;
            }

            // The workflow is loaded without related entities. The callers here read only Id,
            // Enabled and DefaultTransitionId from it.
            return _workflowService.GetById(metadataTypeWorkflow.WorkflowId.Value);
        }

        private Transition GetDefaultTransition(Workflow workflow)
        {
            Transition transition = null;

            // A configured default transition takes priority over the workflow's initial
            // transition.
            if (workflow.DefaultTransitionId != null)
            {
                transition = _transitionService.GetById(workflow.DefaultTransitionId.Value);
            }

            // The fallback also covers a DefaultTransitionId that is set but no longer resolves to
            // a transition.
            if (transition == null)
            {
                transition = _transitionService.GetInitialTransitionOfWorkflow(workflow.Id.GetValueOrThrow("Unable to resolve workflow id"));
            }

            return transition;
        }

        /// <summary>
        /// Returns true when any role-right row of the workflow's transitions names one of the
        /// user's roles, using the service's default for onlyAllowed.
        /// </summary>
        private bool CanCurrentUserExecuteAnyTransition(Workflow workflow, IUserExtendedInfos user)
        {
            // list of current user roles
            var currentUserRoles = GetCurrentUserRolesIds(user);

            return _rightWorkflowTransitionService.GetByTransitionsIds(workflow.Transitions.Select(t => t.Id.Value).ToList())
                .Any(t => currentUserRoles.Contains(t.RoleId.Value));
        }

        private List<Transition> GetAllAllowedTransitionsOfCurrentUser(IUserExtendedInfos user)
        {
            // target roles ids of current user
            var targetRolesIds = GetCurrentUserRolesIds(user);

            // Transition ids are taken from the rights rows of all the user's roles.
            var transitionsIds = _rightWorkflowTransitionService.GetByRoleIds(targetRolesIds).Select(e => e.TransitionId);

            // All transitions are loaded and filtered in memory by those ids.
            return _transitionService.GetAll().Where(t => transitionsIds.Contains(t.Id.Value)).ToList();
        }

        #endregion

        private ApplyWorkflowResult ApplyWorkflow(Workflow workflow, TargetWorkflowEnum targetWorkflowEnum, long userId)
        {
            ApplyWorkflowResult applyWorkflowResult = new ApplyWorkflowResult();
            try
            {
                // The default transition's arrival state is the state given to every instance that
                // has none yet.
                Transition initialTransition = GetDefaultTransition(workflow);
                State defaultState = initialTransition.ArrivalState;

                // get all workflowApplicable for current workflow
                IList<IWorkflowApplicable> targetInstanceOfWorkflow = GetTargetInstanceOfWorkflow(workflow, targetWorkflowEnum);

                // retrieve workflowApplicable for state history
                List<IWorkflowApplicable> workflowApplicableWithStates = targetInstanceOfWorkflow.Where(m => !m.StateId.HasValue).ToList();

                // The latest histories of these instances are fetched so that a history row is not
                // duplicated when one for the same state already exists.
                IList<MetadataStatesHistory> lastStateHistories = _metadataStatesHistoryService.GetLatestByIWorkflowApplicableList(workflowApplicableWithStates);

                var historiesToUpdate = new List<MetadataStatesHistory>();

                // set default workflow state to all metadata of current workflow
                workflowApplicableWithStates.ForEach(m =>
                {
                    Logger.Debug($"Set state {defaultState.Id.Value} to metadata {m.Id}");

                    // if common metadata, put defaultstate to state column
                    m.StateId = defaultState.Id.Value;

                    // New instances record the creating user and existing instances record the
                    // updating user.
                    if (!m.IsNew)
                    {
                        m.UpdateUserId = userId;
                    }
                    else
                    {
                        m.CreationUserId = userId;
                    }

                    //if history are not present => need to create it
                    if (!lastStateHistories.Any(l => l.StateId == m.StateId && l.GetRelatedId(targetWorkflowEnum) == m.Id))
                    {
                        var metdataHistory = new MetadataStatesHistory()
                        {
                            StateId = defaultState.Id.Value,
                            EventTriggerId = m.EventTriggerId,
                            CreationUserId = userId
                        };

                        metdataHistory.SetRelatedId(targetWorkflowEnum, m.Id.Value);
                        historiesToUpdate.Add(metdataHistory);
                    }
                });

                var workflowApplicableInstanceToDisapply = new List<IWorkflowApplicable>();

                // All state ids of the workflow define which stored instances currently sit in it.
                var workflowStateIds = workflow.States.Select(s => s.Id.Value).ToList();

                // The list built here is replaced by the method's result and is only passed in as
                // its starting value.
                workflowApplicableInstanceToDisapply = WorkflowApplicableInstanceToDisapply(
                    targetWorkflowEnum,
                    workflowStateIds,
                    workflowApplicableInstanceToDisapply,
                    targetInstanceOfWorkflow);

                // Just disapply workflow which are not in given transitions
                workflowApplicableInstanceToDisapply.ForEach(m =>
                {
                    // Disapplied instances lose their state and are stamped with the updating
                    // user; no history row is created for them.
                    Logger.Debug($"Set state null to metadata {m.Id}");
                    m.StateId = null;
                    m.UpdateUserId = userId;
                });

                // Disapplied instances are appended so that the single save in SaveChanges writes
                // both the newly assigned states and the cleared ones.
                workflowApplicableWithStates.AddRange(workflowApplicableInstanceToDisapply);


                // The lists are assigned only on success. On an exception, the result is returned
                // as ApplyWorkflowResult constructed it.
                applyWorkflowResult.TargetInstanceToDesapply = workflowApplicableInstanceToDisapply;
                applyWorkflowResult.TargetInstanceToSave = workflowApplicableWithStates;
                applyWorkflowResult.MetadataStatesHistories = historiesToUpdate;


            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so one failing workflow does not stop the
                // others in ApplyWorkflows.
                Logger.Error(ex, $"Error during application of workflow '{workflow?.Id}' on {targetWorkflowEnum}");
            }

            return applyWorkflowResult;
        }

        private List<IWorkflowApplicable> WorkflowApplicableInstanceToDisapply(
            TargetWorkflowEnum targetWorkflowEnum,
            List<long> workflowStateIds,
            List<IWorkflowApplicable> workflowApplicableInstanceToDisapply,
            IList<IWorkflowApplicable> targetInstancesOfMetadataTypeWorkflow)
        {
            // For a target kind other than these two, the list that was passed in is returned
            // unchanged.
            switch (targetWorkflowEnum)
            {
                case TargetWorkflowEnum.MetadataInstance:

                    var metadataWorkflowCriteria = new MetadataWorkflowCriteria()
                    {
                        StateIds = workflowStateIds
                    };

                    // Instances in any of the workflow's states whose Id is not among the current
                    // targets are disapplied. Example: workflow states {10, 11}, targets {1, 2},
                    // and instance 3 in state 11 means instance 3 is disapplied.
                    workflowApplicableInstanceToDisapply = _metadataInstanceService.GetAllForWorkflow(metadataWorkflowCriteria).ToList()
                        .ExceptBy(targetInstancesOfMetadataTypeWorkflow.ToList(), key => key.Id)
                        .ToList();

                    break;

                case TargetWorkflowEnum.AssociationInstance:
                    var associationWorkflowCriteria = new AssociationWorkflowCriteria()
                    {
                        StateIds = workflowStateIds
                    };

                    workflowApplicableInstanceToDisapply = _associationInstanceService.GetAllForWorkflow(associationWorkflowCriteria).ToList()
                        .ExceptBy(targetInstancesOfMetadataTypeWorkflow.ToList(), key => key.Id)
                        .ToList();
                    break;
            }

            return workflowApplicableInstanceToDisapply;
        }

        private void SaveChanges(ApplyWorkflowResult applyWorkflowResult)
        {
            // The state changes are saved first, then the histories, then the updated field values
            // are removed.
            _workflowApplicableFactory.GetSaveListAction().Invoke(applyWorkflowResult.TargetInstanceToSave);

            // save histories

            SaveHistories(applyWorkflowResult.MetadataStatesHistories);

            // A copy of TargetInstanceToSave, so the caller's result is left as it is; the
            // disapplied instances already in it are not added a second time.
            var instances = applyWorkflowResult.TargetInstanceToSave.ToList();
            // Except compares the instances by reference equality unless the type overrides
            // equality.
            instances.AddRange(applyWorkflowResult.TargetInstanceToDesapply.Except(instances));
            _updateWorkflowService.RemoveUpdatedFieldValues(instances);
        }

        private void SaveHistories(List<MetadataStatesHistory> metadataStatesHistories)
        {
            _metadataStatesHistoryService.SaveList(metadataStatesHistories);
        }

        /// <summary>
        /// Auto execute transition actions on the first workflow state
        /// </summary>
        private void ApplyDefaultTransitions(IEnumerable<Workflow> workflows, List<IWorkflowApplicable> metadataInstancesToUpdate)
        {
            // Each workflow's initial transition actions are replayed after the bulk save.
            foreach (Workflow workflow in workflows)
            {
                // Get Initial Transition and work on it
                Transition initialTransition = GetDefaultTransition(workflow);
                var transitionActions = _transitionActionService.GetByTransitionId(initialTransition.Id.Value).ToList();

                // Only instances whose current StateId equals the arrival state of that workflow's
                // initial transition are passed to its actions.
                ExecuteActions(transitionActions, metadataInstancesToUpdate.Where(m => m.StateId == initialTransition.ArrivalStateId));
            }
        }

        /// <summary>
        /// Retrieve all metadata instance of a given workflow
        /// </summary>
        /// <param name="workflow"></param>
        /// <returns></returns>
        private IList<IWorkflowApplicable> GetTargetInstanceOfWorkflow(
            Workflow workflow,
            TargetWorkflowEnum targetWorkflowEnum)
        {
            var targetInstances = new List<IWorkflowApplicable>();

            // One flag covers every event trigger linked to the workflow and is passed to both
            // metadata and association criteria.
            bool isWorkflowCreation = _eventTriggerService.IsOperationOfEventTriggers("Create", workflow.MetadataTypesWorkflows
                .Select(m => m.EventTriggerId.Value).ToHashSet().ToList());

            switch (targetWorkflowEnum)
            {
                case TargetWorkflowEnum.MetadataInstance:

                    // Only links with a metadata type count for metadata instances. With no such
                    // link, the result stays an empty list.
                    var metadataTypesWorkflows = workflow.MetadataTypesWorkflows.Where(mtw => mtw.MetadataTypeId.HasValue).ToList();

                    if (metadataTypesWorkflows.Any())
                    {
                        var metadataTypeIds = metadataTypesWorkflows.Select(mtw => mtw.MetadataTypeId.Value).Distinct().ToList();
                        // add metadata who has associated eventTrigger id with workflow's metadatatypesWorkflow

                        var metadataEventTriggerIds = metadataTypesWorkflows.Select(m => m.EventTriggerId.Value).Distinct().ToList();

                        MetadataWorkflowCriteria metadataWorkflowCriteria = new MetadataWorkflowCriteria()
                        {
                            MetadataTypeIds = metadataTypeIds,
                            EventTriggerIds = metadataEventTriggerIds,
                            IsWorkflowCreation = isWorkflowCreation
                        };

                        // Instances are matched on these type ids and trigger ids together with
                        // the creation flag, all in one query.
                        targetInstances = _metadataInstanceService.GetAllForWorkflow(metadataWorkflowCriteria).ToList();
                    }
                    break;

                case TargetWorkflowEnum.AssociationInstance:

                    // Only links with an association definition count for association instances;
                    // the rest mirrors the metadata branch.
                    var associationTypesWorkflows = workflow.MetadataTypesWorkflows.Where(mtw => mtw.AssociationDefinitionId.HasValue).ToList();

                    if (associationTypesWorkflows.Any())
                    {

                        var associationTypeIds = associationTypesWorkflows.Select(mtw => mtw.AssociationDefinitionId.Value).ToList();


                        // add association who has associated eventTrigger id with workflow's metadatatypesWorkflow
                        var associationEventTriggerIds = associationTypesWorkflows.Select(m => m.EventTriggerId.Value).Distinct().ToList();

                        AssociationWorkflowCriteria associationWorkflowCriteria = new AssociationWorkflowCriteria()
                        {
                            AssociationDefinitionIds = associationTypeIds,
                            EventTriggerIds = associationEventTriggerIds,
                            IsWorkflowCreation = isWorkflowCreation
                        };

                        targetInstances = _associationInstanceService.GetAllForWorkflow(associationWorkflowCriteria).ToList();
                    }
                    break;
            }

            return targetInstances;
        }

        private List<long> GetCurrentUserRolesIds(IUserExtendedInfos user)
        {
            // A role-and-domain entry without a RoleId throws, and the same role can appear once
            // per domain.
            return _userSecurityService.GetOwnedRoleAndDomains(user)
                .Select(e => e.RoleId.GetValueOrThrow("Impossible to retrieve RoleId from RoleAndDomain")).ToList();
        }

        /// <summary>
        /// Check role and user right on transition
        /// </summary>
        private bool IsTransitionAllowed(long transitionId, IUserExtendedInfos user, List<RoleRightWorkflowTransition> roleRightWorkflowTransitions = null, bool onlySelectedRoles = false)
        {
            // A start transition is always allowed, before any rights lookup. The transition is
            // loaded on every call to check this.
            if (_transitionService.GetById(transitionId)?.IsStart == true)
            {
                return true;
            }

            // When the caller did not pass rights rows, they are loaded for this single
            // transition.
            if (roleRightWorkflowTransitions == null)
            {
                roleRightWorkflowTransitions = _rightWorkflowTransitionService.GetByTransitionId(transitionId, onlyAllowed: false).ToList();
            }

            List<long> rolesIds;
            // The selected-role mode applies only when a navigation context is available;
            // otherwise all roles owned by the user are used.
            if (onlySelectedRoles && _navigationContextManager.IsAvailable)
            {
                rolesIds = _navigationContextManager.ActiveRoleIdsForCurrentDomain.ToList();
            }
            else
            {
                rolesIds = GetCurrentUserRolesIds(user);
            }
            // Allowed only when a rights row for this exact transition has AllowExecution set and
            // names one of the chosen roles.
            return roleRightWorkflowTransitions.Any(r => transitionId == r.TransitionId && r.AllowExecution && rolesIds.Contains(r.RoleId.Value));
        }

        /// <summary>
        /// Execute transition actions
        /// </summary>
        private void ExecuteActions(IEnumerable<TransitionAction> transitionActions, IEnumerable<IWorkflowApplicable> workflowApplicables)
        {
            // Actions run in ExecutionOrder, with a null order treated as 999. OrderBy is stable,
            // so actions with equal order keep their input order.
            foreach (TransitionAction transitionAction in transitionActions.OrderBy(e => e.ExecutionOrder ?? 999))
            {
                // Each action's category is looked up by id, and the dispatch below uses its
                // InternalName.
                var actionCategoryName = _actionCategoryService.GetById(transitionAction.Action.ActionCategoryId, false, false).InternalName;

                switch (actionCategoryName)
                {
                    case "Delete":
                        // delete a workflow instance and his all dependencies
                        foreach (IWorkflowApplicable workflowApplicable in workflowApplicables)
                        {
                            // Each applicable is deleted through the factory's delete action, with
                            // the target kind derived from that applicable.
                            _workflowApplicableFactory.GetDeleteAction().Invoke(workflowApplicable.Id.Value, WorkflowHelper.GetTargetWorkflow(workflowApplicable));
                        }
                        break;

                    case "Email":
                        break;

                    case "Notification":
                        break;
                }
            }
        }

        private void UnassignState(State state, TargetWorkflowEnum targetWorkflowEnum)
        {
            var workflowApplicableList = new List<IWorkflowApplicable>();
            // For a target kind other than these two, an empty list is saved.
            switch (targetWorkflowEnum)
            {
                case TargetWorkflowEnum.MetadataInstance:
                    workflowApplicableList = _metadataInstanceService.GetAllForWorkflow(new MetadataWorkflowCriteria() { StateIds = state.Id.Value.SingleItemAsEnumerable().ToList() }).ToList();
                    break;

                case TargetWorkflowEnum.AssociationInstance:
                    workflowApplicableList = _associationInstanceService.GetAllForWorkflow(new AssociationWorkflowCriteria() { StateIds = state.Id.Value.SingleItemAsEnumerable().ToList() }).ToList();
                    break;
            }

            workflowApplicableList.ForEach(e =>
                e.StateId = null
            );

            // The cleared states are persisted in one list save, and no history rows are written
            // for them.
            _workflowApplicableFactory.GetSaveListAction().Invoke(workflowApplicableList);
        }
    }
}
