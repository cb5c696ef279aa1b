/*
 * Joins a workflow state to a metadata visibility option by id, and loads the option through the
 * injected service when MetadataVisibilityOption is read. It defines no validation rules, so
 * IsValid returns true.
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
	[DebuggerDisplay("StatesMetadataVisibilityOption Id={Id}")]
	public class StatesMetadataVisibilityOption : IIdentifiable, IValidatable
	{
		private readonly IMetadataVisibilityOptionService _metadataVisibilityOptionService;

		/// <summary>
		/// The service is used only when MetadataVisibilityOptionId has a value.
		/// </summary>
		public StatesMetadataVisibilityOption(IMetadataVisibilityOptionService metadataVisibilityOptionService)
		{
			_metadataVisibilityOptionService = metadataVisibilityOptionService;
		}
		
		public bool IsNew => !Id.HasValue;

        public string PrintableIdentifier => $"{GetType().Name}:{Id.SafeToString()}";

        #region Members 

        public long? Id { get; set; }
		public long? StateId { get; set; }
		public long? MetadataVisibilityOptionId { get; set; }

		/// <summary>
		/// A null id returns null without a service call. Otherwise every read calls the service
		/// again.
		/// </summary>
		public MetadataVisibilityOption MetadataVisibilityOption => MetadataVisibilityOptionId == null ? null : _metadataVisibilityOptionService.GetById(MetadataVisibilityOptionId.Value);

		#endregion

        #region IValidatable
        /// <summary>
        /// Nothing is yielded. The only effect is the null-factory exception, which is raised on
        /// enumeration because this is an iterator.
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
