/*
 * Adds, updates and deletes workflow transitions, first trying each change on an in-memory copy of
 * the workflow and running workflow validation against it. Upsert and delete both go through
 * ValidateWorkflowModel, which strips the transition's old links from the loaded workflow, adds
 * the new ones and hands the result to the validator. Only when no errors come back are the
 * states, the transition, its translations and its start states, actions and roles written through
 * the individual services. Exceptions are logged and become an error status on the returned result
 * instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Globalization;
using CalreVik.BLL.Services.Workflows.TransitionsManagement;
using CalreVik.BLL.Services.Workflows.WorkflowsValidation;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.ModelValidation;
using MoreLinq.Extensions;
using NLog;

namespace CalreVik.BLL.Services.Workflows.TransitionsManagement
{
    public class TransitionsManagementService : ITransitionsManagementService
    {
        private readonly IStateService _stateService;
        private readonly IStatesMetadataVisibilityOptionService _statesMetadataVisibilityOptionService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly ITransitionService _transitionService;
        private readonly ITranslationUpdateService _translationUpdateService;
        private readonly ITransitionActionService _transitionActionService;
        private readonly ITransitionsStartStateService _transitionsStartStateService;
        private readonly IRoleRightWorkflowTransitionService _roleRightTransitionService;
        private readonly IWorkflowService _workflowService;
        private readonly IWorkflowValidation _workflowValidation;
        private readonly IUITranslationProvider _uiTranslationProvider;

        public TransitionsManagementService(IStateService stateService, IStatesMetadataVisibilityOptionService statesMetadataVisibilityOptionService, IEntityTranslationProvider entityTranslationProvider, ITransitionService transitionService, ITranslationUpdateService translationUpdateService, ITransitionActionService transitionActionService, ITransitionsStartStateService transitionsStartStateService, IRoleRightWorkflowTransitionService roleRightTransitionService, IWorkflowService workflowService, IWorkflowValidation workflowValidation, IUITranslationProvider uiTranslationProvider)
        {
            _stateService = stateService;
            _statesMetadataVisibilityOptionService = statesMetadataVisibilityOptionService;
            _entityTranslationProvider = entityTranslationProvider;
            _transitionService = transitionService;
            _translationUpdateService = translationUpdateService;
            _transitionActionService = transitionActionService;
            _transitionsStartStateService = transitionsStartStateService;
            _roleRightTransitionService = roleRightTransitionService;
            _workflowService = workflowService;
            _workflowValidation = workflowValidation;
            _uiTranslationProvider = uiTranslationProvider;
        }

        /// <summary>
        /// A null model Id means add. A null startStatesIds means "unchanged": an empty list for a
        /// new transition, or the stored start states for an existing one. actionsIds and rolesIds
        /// go to the merge calls as given.
        /// </summary>
        public TransitionsManagementServiceResult UpsertTransition(ITransitionActionViewModel transitionModel, IList<long> startStatesIds, IList<long> actionsIds, IList<long> rolesIds)
        {
            // Thrown before the try block, so unlike later failures it reaches the caller as an
            // exception.
            if (transitionModel == null) throw new ArgumentNullException(nameof(transitionModel));
            var result = new TransitionsManagementServiceResult();
            try
            {
                // Receives the workflow id, the label and the model's own id, and a hit returns
                // AlreadyExist before anything is loaded or validated. A null WorkflowId throws
                // here and ends in the catch.
                if (_transitionService.Exists(transitionModel.WorkflowId.GetValueOrThrow(), transitionModel.Label, transitionModel.Id))
                {
                    result.TransitionsManagementServiceResultEnum = TransitionsManagementServiceResultEnum.AlreadyExist;
                    return result;
                }

                Transition transition = null;
                if (transitionModel.Id == null)
                {
                    Logger.Info($"Add transition {transitionModel.Label} to Workflow {transitionModel.WorkflowId}");
                    transition = new Transition(_entityTranslationProvider, _stateService);
                    transition.SetInternalFields(transitionModel.Label, transitionModel.Description);
                    // A new transition has no stored start states, so null becomes an empty list
                    // for validation and the merge.
                    if (startStatesIds == null)
                    {
                        startStatesIds = new List<long>();
                    }
                }
                else
                {
                    Logger.Info($"Update transition {transitionModel.Label} of Workflow {transitionModel.WorkflowId}");

                    transition = _transitionService.GetById(transitionModel.Id.Value, false, false);

                    if (startStatesIds == null)
                    {
                        // Loading the current start states keeps null from being treated as
                        // "remove all" by validation and the merge.
                        startStatesIds = _transitionsStartStateService.GetByTransitionId(transition.Id.Value).Select(t => t.StateId.Value).ToList();
                    }
                }

                // Set before validation so the validator checks the new arrival state. Nothing is
                // saved yet.
                transition.ArrivalStateId = transitionModel.ArrivalStateId;

                var errors = ValidateWorkflowModel(transitionModel.WorkflowId.GetValueOrThrow(), transition, startStatesIds, transitionModel.Id == null ? WorkflowOperation.Add : WorkflowOperation.Update);
                if (errors.Any())
                {
                    // Only errors whose Field is "transition" become messages. Errors on other
                    // fields still fail the call but leave no text.
                    result.ErrorsDetails = errors.Where(e => e.Field == "transition").Select(e => e.GetMessage()).ToList();
                    result.TransitionsManagementServiceResultEnum = transitionModel.Id == null ? TransitionsManagementServiceResultEnum.AddError : TransitionsManagementServiceResultEnum.UpdateError;
                    return result;
                }

                if (transitionModel.Id != null)
                {
                    // States that use this transition as their expiration transition lose that
                    // link unless they are among the new start states. For example, states 5 and 7
                    // with startStatesIds [7] leaves only 5 cleared.
                    var workflowStates = _stateService.GetByExpirationTransitionId(transition.Id.GetValueOrThrow("Transition id is null"));
                    RemoveExpirationTransitionForConcernedStates(startStatesIds, workflowStates);
                    _stateService.SaveList(workflowStates.ToList());
                }


                // The later translation and link updates read transition.Id.Value, so the id must
                // be set once this save has run.
                _transitionService.Save(transition);

                var trans = new TranslationLabelValueHolder
                {
                    Description = transitionModel.Description,
                    MainLabel = transitionModel.Label,
                };
                _translationUpdateService.UpdateEntityTranslation(transition, trans);


                _transitionsStartStateService.MergeListStartStates(transition.Id.Value, startStatesIds);
                _transitionActionService.MergeListActions(transition.Id.Value, actionsIds);
                _roleRightTransitionService.MergeListRoles(transition.Id.Value, rolesIds);

                result.Transition = transition;
                result.TransitionsManagementServiceResultEnum = transitionModel.Id == null ? TransitionsManagementServiceResultEnum.AddSuccess : TransitionsManagementServiceResultEnum.UpdateSuccess;
                return result;
            }
            catch (Exception e)
            {
                // ErrorsDetails stays null here, and steps already completed before the failure
                // are not undone.
                Logger.Error(e, $"Error during saving transition {transitionModel.Label} to workflow : {transitionModel.WorkflowId}");
                result.TransitionsManagementServiceResultEnum = transitionModel.Id == null ? TransitionsManagementServiceResultEnum.AddError : TransitionsManagementServiceResultEnum.UpdateError;
                return result;
            }
        }

        /// <summary>
        /// Returns DeleteSuccess, or DeleteError with every validation message (unfiltered, unlike
        /// upsert), or DeleteError without messages when an exception occurs.
        /// </summary>
        public TransitionsManagementServiceResult DeleteTransition(long transitionId)
        {
            Logger.Info($"Delete transition id : {transitionId} ");
            var result = new TransitionsManagementServiceResult();

            try
            {
                var transition = _transitionService.GetById(transitionId, false, true);
                // The workflow id comes from the arrival state. If that state or its id is null,
                // GetValueOrThrow throws and the catch returns DeleteError.
                var workflowId = transition.ArrivalState?.WorkflowId;

                var errors = ValidateWorkflowModel(workflowId.GetValueOrThrow("Workflow id is null"), transition, null, WorkflowOperation.Delete).ToList();
                if (!errors.Any())
                {
                    DeleteTransitionWithDependencies(transition, workflowId.GetValueOrThrow("workflow Id was null"));
                    result.TransitionsManagementServiceResultEnum = TransitionsManagementServiceResultEnum.DeleteSuccess;
                }
                else
                {
                    result.ErrorsDetails = errors.Select(e => e.GetMessage()).ToList();
                    result.TransitionsManagementServiceResultEnum = TransitionsManagementServiceResultEnum.DeleteError;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error during delete of transition id {transitionId}");
                result.TransitionsManagementServiceResultEnum = TransitionsManagementServiceResultEnum.DeleteError;
                return result;
            }

            return result;
        }

        /// <summary>
        /// Removes a transition together with its expiration links, role rights, actions and start
        /// states, and clears the workflow's default transition when it points to it.
        /// </summary>
        internal void DeleteTransitionWithDependencies(Transition transition, long workFlowId)
        {
            var transitionId = transition.Id.GetValueOrThrow("transition id is null");

            var workflowStates = _stateService.GetByExpirationTransitionId(transitionId).ToList();
            // Null exempts no state, so every state expiring through this transition loses the
            // link.
            RemoveExpirationTransitionForConcernedStates(null, workflowStates);
            // The workflow's default transition is cleared only when it points to this transition.
            if (_workflowService.GetById(workFlowId, false, false, false).DefaultTransitionId == transitionId)
                RemoveDefaultTransitionFromWorkflows(workFlowId);
            _stateService.SaveList(workflowStates.ToList());

            // Role rights, actions and start-state rows are physically deleted first, and the
            // transition itself is removed last.
            _roleRightTransitionService.DeleteListPhysical(_roleRightTransitionService.GetByTransitionId(transitionId, false).ToList());
            _transitionActionService.DeleteListPhysical(_transitionActionService.GetByTransitionId(transitionId).ToList());
            _transitionsStartStateService.DeleteListPhysical(_transitionsStartStateService.GetByTransitionId(transitionId).ToList());

            _transitionService.DeletePhysical(transitionId);
        }

        /// <summary>
        /// Reloads the workflow instead of reusing the caller's instance, then saves it with no
        /// default transition.
        /// </summary>
        private void RemoveDefaultTransitionFromWorkflows(long workFlowId)
        {
            var workflow = _workflowService.GetById(workFlowId, false, false, false);
            workflow.DefaultTransitionId = null;
            _workflowService.Save(workflow);
        }

        /// <summary>
        /// Builds the workflow as it would look after the operation and validates it. The loaded
        /// workflow is changed only in memory, and nothing here saves it. An empty list means the
        /// change is valid.
        /// </summary>
        private IList<IEntityModelError> ValidateWorkflowModel(long workflowId, Transition transition, IList<long> startStatesIds, WorkflowOperation operation)
        {
            var errors = new List<IEntityModelError>();
            var workflow = _workflowService.GetById(workflowId, false, false, true);
            // The shallow copy lets an added transition take the temporary id -1 without altering
            // the transition the caller saves.
            var transitionModel = transition.ShallowCopy();
            if (operation == WorkflowOperation.Delete || operation == WorkflowOperation.Update)
            {
                if (operation == WorkflowOperation.Delete)
                {
                    // Deleting the default transition adds an error, but the removal is still
                    // simulated so the validator's errors are collected as well.
                    if (workflow.DefaultTransitionId == transition.Id)
                    {
                        errors.Add(new WorkflowModelError(_uiTranslationProvider) { WorkflowErrorType = WorkflowModelErrorEnum.CannotDeleteDefaultTransition, Field = "transition", Args = new[] { transition.GetLabel(null) } });
                    }
                }

                // before all, remove transition from start and arrival state
                var workflowStates = workflow.States.Where(e => e.ExpirationTransitionId == transitionModel.Id);
                // The lazy Where is evaluated inside the call. States in startStatesIds keep their
                // link, as in the real update.
                RemoveExpirationTransitionForConcernedStates(startStatesIds, workflowStates);

                // Reached only for update and delete, where Id is set. An added transition has no
                // id, and this branch skips it.
                workflow.TransitionStartStates.RemoveAll(t => t.TransitionId == transitionModel.Id!.GetValueOrThrow());
                workflow.Transitions.RemoveAll(e => e.Id == transitionModel.Id!.GetValueOrThrow());
            }

            if (operation == WorkflowOperation.Add || operation == WorkflowOperation.Update)
            {
                if (operation == WorkflowOperation.Add)
                {
                    // -1 lets the start-state rows below reference the unsaved transition, so the
                    // validator can connect it to its start states.
                    transitionModel.Id = -1;
                }

                workflow.Transitions.Add(transitionModel);

                if (startStatesIds != null)
                {
                    workflow.TransitionStartStates.AddRange(startStatesIds.Select(startStateId => new TransitionsStartState()
                    {
                        TransitionId = transitionModel.Id,
                        StateId = startStateId,
                    }));
                }
            }

            errors.AddRange(_workflowValidation.ValidateWorkflow(workflow).ToList());

            return errors;
        }

        /// <summary>
        /// Clears the expiration transition on each given state except those whose id is in
        /// startStatesIds. A null or empty list exempts none, and a null state sequence does
        /// nothing.
        /// </summary>
        private void RemoveExpirationTransitionForConcernedStates(IList<long> startStatesIds, IEnumerable<State> concernedStates)
        {
            if (concernedStates == null)
                return;

            var filteredStates = concernedStates;

            if (startStatesIds != null && startStatesIds.Any())
            {
                filteredStates = filteredStates.Where(state => !startStatesIds.Contains(state.Id.GetValueOrThrow("state id is null"))).ToList();
            }

            filteredStates.ForEach(s => s.RemoveExpirationTransition());
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
