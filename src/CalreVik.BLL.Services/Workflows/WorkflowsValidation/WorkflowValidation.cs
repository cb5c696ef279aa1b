/*
 * Checks a workflow's structure and collects problems as model errors rather than stopping at the
 * first one, so the caller gets them together. ValidateWorkflow runs the checks in order: start
 * transitions and states, final states, per-transition arrival and duplicate checks, reachability
 * of a final state from the start, then per-state checks for metadata-assigned states and
 * expiration transitions. Reachability is answered by the public CheckExistingPathToFinalState,
 * which walks the graph through the recursive CheckNextStates. Graph edges come from
 * TransitionStartStates rows (transition to start state) plus each transition's ArrivalStateId, so
 * the workflow's related collections must be loaded first.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.ModelValidation;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Workflows.WorkflowsValidation
{
    public class WorkflowValidation : IWorkflowValidation
    {
        private readonly IUITranslationProvider _uiTranslationProvider;
        private readonly IStateService _stateService;
        public WorkflowValidation(IUITranslationProvider uiTranslationProvider, IStateService stateService)
        {
            _uiTranslationProvider = uiTranslationProvider;
            _stateService = stateService;
        }

        public IEnumerable<IEntityModelError> ValidateWorkflow(Workflow workflow)
        {
            IList<IEntityModelError> errors = new List<IEntityModelError>();

            // Every check below reads States, Transitions and TransitionStartStates, so unloaded
            // data is a hard failure rather than a model error.
            if (!workflow.RelatedEntitiesLoaded)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.FunctionalError, "Related entities of workflow are not loaded");
            }

            List<Transition> transitionStart = workflow.Transitions.Where(e => e.IsStart).ToList();
            if (!transitionStart.Any())
            {
                errors.Add(new WorkflowModelError(_uiTranslationProvider) { WorkflowErrorType = WorkflowModelErrorEnum.AtLeastOneInitialTransition, Field = "transition" });
            }
            else if (transitionStart.Count() > 1)
            {
                errors.Add(new WorkflowModelError(_uiTranslationProvider) { WorkflowErrorType = WorkflowModelErrorEnum.OnlyOneInitialTransition, Field = "transition" });
            }

            List<State> stateStart = workflow.States.Where(e => e.IsStart).ToList();
            if (!stateStart.Any())
            {
                errors.Add(new WorkflowModelError(_uiTranslationProvider) { WorkflowErrorType = WorkflowModelErrorEnum.AtLeastOneInitialState, Field = "state" });
            }
            else if (stateStart.Count() > 1)
            {
                errors.Add(new WorkflowModelError(_uiTranslationProvider) { WorkflowErrorType = WorkflowModelErrorEnum.OnlyOneInitialState, Field = "state" });
            }

            // When there are several start transitions or states, only the first of each is used
            // by the later checks.
            Transition transitionInitial = transitionStart.FirstOrDefault();
            State stateInitial = stateStart.FirstOrDefault();

            // This also fires when either start element is missing, so a workflow with no start
            // state gets both an AtLeastOneInitialState and this error.
            if (transitionInitial == null || stateInitial == null || transitionInitial.ArrivalStateId != stateInitial.Id)
            {
                errors.Add(new WorkflowModelError(_uiTranslationProvider) { WorkflowErrorType = WorkflowModelErrorEnum.InitialTransitionMustArrivalInitialState, Field = "transition" });
            }

            if (stateInitial != null && stateInitial.IsFinal)
            {
                errors.Add(new WorkflowModelError(_uiTranslationProvider) { WorkflowErrorType = WorkflowModelErrorEnum.InitialTransitionMustArrivalInitialState, Field = "transition" });
            }

            if (!workflow.States.Where(e => e.IsFinal).ToList().Any())
            {
                errors.Add(new WorkflowModelError(_uiTranslationProvider) { WorkflowErrorType = WorkflowModelErrorEnum.AtLeastOneFinalState, Field = "state" });
            }
            foreach (Transition transition in workflow.Transitions)
            {
                // The label becomes the message argument of every error raised for this
                // transition.
                object[] transitionArg = { transition.GetLabel(null) };
                // A transition may not start from its own arrival state.
                if (workflow.TransitionStartStates.Where(s => s.TransitionId == transition.Id).Select(e => e.StateId).Contains(transition.ArrivalStateId))
                {
                    errors.Add(new WorkflowModelError(_uiTranslationProvider) { WorkflowErrorType = WorkflowModelErrorEnum.ArrivalStateDifferentStartState, Field = "transition", Args = transitionArg });
                }

                if (!transition.ArrivalStateId.HasValue)
                {
                    errors.Add(new WorkflowModelError(_uiTranslationProvider) { WorkflowErrorType = WorkflowModelErrorEnum.ArrivalStateNull, Field = "transition", Args = transitionArg });
                }

                // A null ArrivalStateId makes All return false, so a missing arrival is reported
                // only as ArrivalStateNull above; with an empty States list All is true and any
                // set arrival is reported as incorrect.
                if (workflow.States.All(s => transition.ArrivalStateId.HasValue && s.Id != transition.ArrivalStateId.Value))
                {
                    errors.Add(new WorkflowModelError(_uiTranslationProvider) { WorkflowErrorType = WorkflowModelErrorEnum.IncorrectArrivalState, Field = "transition", Args = transitionArg });
                }

                CheckDuplicateTransition(workflow, transition, errors);
            }

            // A null stateInitial makes the check return false, so a missing start state also
            // yields this error.
            if (!CheckExistingPathToFinalState(workflow, stateInitial))
            {
                errors.Add(new WorkflowModelError(_uiTranslationProvider) { WorkflowErrorType = WorkflowModelErrorEnum.NoPathFromInitialToFinalState, Field = "transition" });
            }

            foreach (State state in workflow.States)
            {
                // Only states that the state service reports as assigned to metadata must keep a
                // route to a final state, so states without an Id are skipped.
                if (state.Id.HasValue && _stateService.IsAssignedToMetadata(state.Id.Value) && !CheckExistingPathToFinalState(workflow, state))
                {
                    object[] transitionArg = { state.GetLabel(null) };
                    errors.Add(new WorkflowModelError(_uiTranslationProvider) { WorkflowErrorType = WorkflowModelErrorEnum.NoPathFromAssignedStateToFinalState, Field = "state", Args = transitionArg });
                }
                CheckExpirationTransitionOfState(workflow, state, errors);
            }

            return errors;
        }

        private void CheckExpirationTransitionOfState(Workflow workflow, State state, IList<IEntityModelError> listModelErrors)
        {
            // An expiration is checked only when the state has an Id, an expiration transition and
            // a day count together.
            if (!(state.Id.HasValue && state.ExpirationTransitionId.HasValue && state.DaysBeforeExpiration.HasValue))
            {
                // expiration transition is not present
                return;
            }

            // Ids of the transitions that may leave this state; the expiration transition has to
            // be one of them.
            List<long?> possibleTransitions = workflow.TransitionStartStates
                .Where(t => t.StateId == state.Id)
                .Select(e => e.TransitionId)
                .ToList();

            // if expiration transition is not a transition of state
            if (!possibleTransitions.Contains(state.ExpirationTransitionId))
            {
                object[] transitionArg = { state.GetLabel(null) };
                listModelErrors.Add(new WorkflowModelError(_uiTranslationProvider) { WorkflowErrorType = WorkflowModelErrorEnum.ExpirationTransitionIncorrect, Field = "state", Args = transitionArg });
            }
        }

        private void CheckDuplicateTransition(Workflow workflow, Transition transition, IList<IEntityModelError> listModelErrors)
        {
            if (listModelErrors == null)
            {
                listModelErrors = new List<IEntityModelError>();
            }

            // Start states of this transition, taken from the join rows between transitions and
            // their start states.
            List<long?> startStatesOfTransition = workflow.TransitionStartStates.Where(s => s.TransitionId == transition.Id).Select(e => e.StateId).ToList();

            // Another transition with the same arrival state that also shares a start state would
            // make the same move from that state, which is what counts as a duplicate.
            foreach (Transition otherTransition in workflow.Transitions.Where(t => t.Id != transition.Id && t.ArrivalStateId == transition.ArrivalStateId))
            {
                List<long?> otherStartStates = workflow.TransitionStartStates.Where(t => t.TransitionId == otherTransition.Id.GetValueOrThrow()).Select(e => e.StateId).ToList();

                long? sameStartStateId = otherStartStates.FirstOrDefault(otherStartState => startStatesOfTransition.Contains(otherStartState.Value));
                if (sameStartStateId.HasValue)
                {
                    State first = workflow.States.FirstOrDefault(e => e.Id == sameStartStateId);
                    State second = workflow.States.FirstOrDefault(e => e.Id == transition.ArrivalStateId);
                    object[] args = { first?.GetLabel(null), second?.GetLabel(null) };
                    // Each transition of a duplicate pair finds the other during the loop in
                    // ValidateWorkflow, so the error is added only if one with the same start and
                    // arrival labels is not already present.
                    if (!listModelErrors.Cast<WorkflowModelError>().Any(m => m.WorkflowErrorType == WorkflowModelErrorEnum.TransitionAlreadyExists && m.Args.SequenceEqual(args)))
                    {
                        listModelErrors.Add(new WorkflowModelError(_uiTranslationProvider) { WorkflowErrorType = WorkflowModelErrorEnum.TransitionAlreadyExists, Field = "transition", Args = args });
                    }
                }
            }
        }

        public bool CheckExistingPathToFinalState(Workflow workflow, State state)
        {
            if (!workflow.RelatedEntitiesLoaded)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.FunctionalError, "Related entities of workflow are not loaded");
            }

            if (state == null)
            {
                return false;
            }

            // A final state is trivially its own path to a final state, which also covers the
            // start state being final.
            if (state.IsFinal)
            {
                return true;
            }

            var listState = new List<State>
            {
                state,
            };

            return CheckNextStates(workflow, listState);
        }

        /// <summary>
        /// Breadth-first search: startStates is the current frontier and startStatesChecked holds
        /// ids already expanded, so cycles end. Example: S to M by T1, M to F by T2 with F final;
        /// frontier {S} gives {M}, not final, checked {S}; frontier {M} gives {F}, final, so true.
        /// </summary>
        private bool CheckNextStates(Workflow workflow, IList<State> startStates, List<long> startStatesChecked = null)
        {
            if (startStatesChecked == null)
            {
                startStatesChecked = new List<long>();
            }

            // Frontier states already expanded contribute no transitions; this query is deferred
            // but fully consumed at the next line, before startStatesChecked changes.
            IEnumerable<long?> nextTransitionsIds = workflow.TransitionStartStates.Where(e => startStates.Any(s => s.Id != null && e.StateId != null && s.Id.Value == e.StateId.Value && !startStatesChecked.Contains(s.Id.Value))).Select(e => e.TransitionId);

            List<long?> nextStatesId = workflow.Transitions.Where(t => nextTransitionsIds.Contains(t.Id)).Select(e => e.ArrivalStateId).ToList();

            List<State> nextStates = workflow.States.Where(s => nextStatesId.Contains(s.Id)).ToList();

            // Testing for a final state before testing for emptiness lets the search stop as soon
            // as one is reached.
            if (nextStates.Any(e => e.IsFinal))
            {
                return true;
            }

            // When every frontier state is already expanded or has no outgoing transition, nothing
            // new is reachable; in a cycle A to B to A this ends the search on the third round.
            if (!nextStates.Any())
            {
                return false;
            }

            // The frontier is marked expanded only after its successors are computed, so it is not
            // skipped in its own round.
            startStatesChecked.AddRange(startStates.Select(e => e.Id.Value));

            return CheckNextStates(workflow, nextStates, startStatesChecked);
        }
    }
}
