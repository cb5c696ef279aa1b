/*
 * Carries a workflow state for editing: its label, colour, description, start and final flags,
 * expiry delay, visibility options, transitions and expiration transition. Load fills only the
 * scalar values from a State, so the caller must fill the lists and the expiration transition
 * separately. The AutomaticTransition flag is derived from DaysBeforeExpiration, not stored.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.Workflows
{
    public class StateActionViewModel :IStateActionViewModel
    {
        #region Constructor
        /// <summary>
        /// The lists and the expiration transition start out non-null, so views can read them
        /// before the caller has filled them in.
        /// </summary>
        public StateActionViewModel()
        {
            VisibilityOptions = new List<VisibilityOptionViewModel>();
            Transitions = new List<TransitionViewModel>();
            ExpirationTransition = new TransitionViewModel();
        }

        #endregion

        #region Properties

        public long? Id { get; set; }

        public long WorkflowId { get; set; }

        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
        public string Label { get; set; }

        public string Color { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// A state with no Id yet has not been saved, so the model is treated as new.
        /// </summary>
        public bool IsNew => !Id.HasValue;
        
        public bool IsStart { get; set; }
        
        public bool IsFinal { get; set; }

        /// <summary>
        /// Load never sets this flag, so it stays false unless the caller sets it.
        /// </summary>
        public bool IsUniqueFinal { get; set; }

        public List<VisibilityOptionViewModel> VisibilityOptions { get; set; }
        
        public int? DaysBeforeExpiration { get; set; }

        /// <summary>
        /// The getter is true exactly when DaysBeforeExpiration has a value. The setter only acts
        /// on false: with DaysBeforeExpiration at 5, setting false clears it to null and the getter
        /// then returns false. Setting true changes nothing, so the number of days must be set on
        /// its own.
        /// </summary>
        public bool AutomaticTransition
        {
            get { return DaysBeforeExpiration.HasValue; }
            set
            {
                if (value == false) DaysBeforeExpiration = null;
            }
        }

        public List<TransitionViewModel> Transitions { get; set; }

        public TransitionViewModel ExpirationTransition { get; set; }

        #endregion

        /// <summary>
        /// Load sets none of VisibilityOptions, Transitions, ExpirationTransition or IsUniqueFinal;
        /// they keep what the constructor or caller gave them.
        /// </summary>
        public void Load(State state)
        {
            Id= state.Id;
            Label= state.GetLabel();
            Description = state.GetDescription();
            Color= state.DisplayColor;
            WorkflowId= state.WorkflowId;
            DaysBeforeExpiration = state.DaysBeforeExpiration;
            IsStart= state.IsStart;
            IsFinal= state.IsFinal;
        }
    }
}
