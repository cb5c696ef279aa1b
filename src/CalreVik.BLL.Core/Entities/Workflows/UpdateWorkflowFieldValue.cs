/*
 * Ties a workflow and an event trigger to a field value, by id only. It has no services and no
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
	[DebuggerDisplay("UpdateWorkflowFieldValue Id={Id}")]
	public class UpdateWorkflowFieldValue : IIdentifiable, IValidatable
	{
		public bool IsNew => !Id.HasValue;

        public string PrintableIdentifier => $"{GetType().Name}:{Id.SafeToString()}";

        #region Members 

        public long? Id { get; set; }
		/// <summary>
		/// All three ids are nullable and none is checked, so partly filled records pass
		/// validation.
		/// </summary>
		public long? WorkflowId { get; set; }
		public long? EventTriggerId { get; set; }
		public long? FieldValueId { get; set; }

		#endregion

        #region IValidatable
        /// <summary>
        /// The null-factory exception surfaces only when the returned sequence is enumerated.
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
