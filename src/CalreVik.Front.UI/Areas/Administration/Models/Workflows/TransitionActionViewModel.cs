/*
 * Carries a workflow transition for editing. Load copies the id, label, description, start flag
 * and arrival state from a Transition. The chosen roles and start states come back from the page
 * as JSON arrays in RolesIdJson and StatesJson, and RolesId and StartStatesId parse them into ids.
 * States and ActionCategories start empty, and the caller fills them with the choices shown on the
 * form.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Framework.Extensions;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.Workflows
{
    public class TransitionActionViewModel :ITransitionActionViewModel
    {
        #region Constructor

        public TransitionActionViewModel()
        {
            States = new List<StateViewModel>();
            ActionCategories = new List<ActionCategoryViewModel>();
        }

        #endregion


        #region Properties

        /// <summary>
        /// A transition with no Id yet has not been saved, so the model is treated as new.
        /// </summary>
        public bool IsNew => !Id.HasValue;
        public long? Id { get; set; }

        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
        public string Label { get; set; }

        public string Description { get; set; }
        
        public bool IsStart { get; set; }
        
        public long? WorkflowId { get; set; }

        /// <summary>
        /// Holds the selected role ids as a JSON array, for example "[3,7]", which RolesId parses.
        /// </summary>
        public string RolesIdJson { get; set; }

        /// <summary>
        /// The JSON is parsed again on every read, so "[3,7]" gives the ids 3 and 7 each time. A
        /// null or empty string gives an empty list, and text that is not a JSON array of numbers
        /// makes Newtonsoft.Json throw.
        /// </summary>
        public IEnumerable<long> RolesId
        {
            get 
            {
                if (!string.IsNullOrEmpty(RolesIdJson))
                    return JsonConvert.DeserializeObject<IEnumerable<long>>(RolesIdJson);
                return new List<long>();
            }
        }

        /// <summary>
        /// Holds the ids of the states the transition may start from, as a JSON array that
        /// StartStatesId parses.
        /// </summary>
        public string StatesJson { get; set; }

        /// <summary>
        /// This works the same way as RolesId, except that it reads StatesJson. An empty string
        /// gives no start states.
        /// </summary>
        public IEnumerable<long> StartStatesId
        {
            get 
            {
                if (!string.IsNullOrEmpty(StatesJson))
                    return JsonConvert.DeserializeObject<IEnumerable<long>>(StatesJson);
                return new List<long>();
            }
        }

        public List<StateViewModel> States { get; set; }

        public List<ActionCategoryViewModel> ActionCategories { get; set; }

        public long? ArrivalStateId { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Load leaves WorkflowId, the JSON strings, States and ActionCategories as they were, so
        /// the caller must set them.
        /// </summary>
        public void Load(Transition transition)
        {
            Id = transition.Id;
            Label = transition.GetLabel();
            Description = transition.GetDescription();
            IsStart = transition.IsStart;
            ArrivalStateId = transition.ArrivalStateId;
        }

        #endregion
    }
}
