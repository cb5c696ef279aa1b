/*
 * Links a transition to an action with an execution order, and loads the Action through the
 * injected service on each read. No validation rules are defined, so IsValid returns true.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Workflows
{
	[DebuggerDisplay("TransitionAction Id={Id}")]
	public class TransitionAction : IIdentifiable, IValidatable
	{
		private readonly IActionService _actionService;

		public TransitionAction(IActionService actionService)
		{
			_actionService = actionService;
		}
		
		public bool IsNew => !Id.HasValue;

        public string PrintableIdentifier => $"{GetType().Name}:{Id.SafeToString()}";

        #region Members 

        public long? Id { get; set; }
		public long? TransitionId { get; set; }
		public long? ActionId { get; set; }

		/// <summary>
		/// A null ActionId returns null without calling the service.
		/// </summary>
		public Action Action => ActionId == null ? null : _actionService.GetById(ActionId.Value);
		/// <summary>
		/// The order is nullable, and nothing here requires a value or keeps it unique among a
		/// transition's actions.
		/// </summary>
		public int? ExecutionOrder { get; set; }

		#endregion

        #region IValidatable
        /// <summary>
        /// The only check is on the factory, and it runs when the result is enumerated.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null) throw new NullReferenceException(nameof(modelAnomalyFactory)); 

            yield break;
        }

        public bool IsValid()
        {
            var anomalyFactory = new ModelValidation.SimpleEntityModelErrorFactory(); //Dumb model error factory used to find one anomaly, because is enough to conclude that object is not valid
            var anomalies = Validate(anomalyFactory);
            return !anomalies.Any();
        }

        #endregion

    }
}
