/*
 * Builds the result of a workflow transition action. Load copies the new state's label, color and
 * description, and turns each next transition into a select-list entry. Each entry's text is the
 * transition label and its value is the id as a string. Both lists start empty in the constructor,
 * so Load can add to Transitions at once.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.Front.BLL.Notification;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models.Workflows
{
    public class WorkflowTransitionActionResultModel
    {
        public WorkflowTransitionActionResultModel()
        {
            Transitions = new List<TransitionNextModel>();
            Notifications = new List<UserNotification>();
        }

        /// <summary>
        /// Get-only, so callers fill this list rather than replace it; Load appends without
        /// clearing, so calling Load twice lists each transition twice.
        /// </summary>
        public List<TransitionNextModel> Transitions { get; }

        public bool IsStartState { get; set; }

        public bool IsFinalState { get; set; }

        public string State { get; set; }

        public string ColorState { get; set; }

        public bool ForceReload { get; set; }

        public bool IsTargetInstanceValidated { get; set; }
        public string TargetOperation { get; set; }
        public string StateDescription { get; set; }
        public List<UserNotification> Notifications { get; set; }

        /// <summary>
        /// state and transitionsNext must not be null; an empty transition list leaves Transitions
        /// empty. For example, a transition with id 12 gives an entry with Value "12".
        /// </summary>
        public void Load(List<Transition> transitionsNext, State state, string targetOperation)
        {
            TargetOperation = targetOperation;
            State = state.GetLabel();
            ColorState = state.DisplayColor;
            StateDescription = state.GetDescription();
            foreach (Transition transition in transitionsNext)
            {
                Transitions.Add(new TransitionNextModel { Text = transition.GetLabel(), Value = transition.Id.ToString() });
            }
        }
    }
}
