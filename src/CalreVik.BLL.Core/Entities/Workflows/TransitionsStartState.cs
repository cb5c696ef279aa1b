/*
 * Pairs a transition with a state it can start from, by id only. It has no services and no
 * validation rules, so IsValid always returns true.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Workflows
{
	[DebuggerDisplay("TransitionsStartState Id={Id}")]
	public class TransitionsStartState : IIdentifiable, IValidatable
	{
		public bool IsNew => !Id.HasValue;

        public string PrintableIdentifier => $"{GetType().Name}:{Id.SafeToString()}";

        #region Members 

        public long? Id { get; set; }
		/// <summary>
		/// Both ids are nullable and neither is checked, so an incomplete pair still passes
		/// validation.
		/// </summary>
		public long? StateId { get; set; }
		public long? TransitionId { get; set; }

		#endregion

        #region IValidatable
        /// <summary>
        /// Validate is an iterator, so the factory null check waits until the result is enumerated.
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
