/*
 * Holds one stored analysis report result: the result text, an optional duration in ticks, the
 * metadata row it belongs to, and the creation time and user. Validation adds no rules, so any
 * instance passes once a factory is supplied.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Meta
{
    [DebuggerDisplay("DataType Id={Id}")]
    public  class AnalysisReportResult : IIdentifiable, IValidatable, ICreationTracking
    {
        public bool IsNew => !Id.HasValue;
        public string PrintableIdentifier => "AnalysisReportResult:" + Id.SafeToString("null");
        public long? Id { get; set; }

        public long MetadataId { get; set; }
        #region ICreationTracking

        public DateTime? CreationTime { get; set; }
        public long? CreationUserId { get; set; }
        #endregion
        public string Result { get; set; }
        public long? DurationTimeTicks { get; set; }
        #region Validate

        /// <summary>
        /// Written as an iterator, so the null check runs only when the result is first enumerated,
        /// not when Validate is called.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException("modelAnomalyFactory");
            }

            yield break;
        }

        public bool IsValid()
        {
            IEntityModelErrorFactory modelAnomalyFactory = new SimpleEntityModelErrorFactory();
            // Passes a freshly created, non-null factory, so Validate yields nothing and this
            // returns true for every instance.
            return !Validate(modelAnomalyFactory).Any();
        }

        #endregion

    }
}
