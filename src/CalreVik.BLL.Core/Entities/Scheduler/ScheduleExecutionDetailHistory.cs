using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Scheduler
{
    /// <summary>
    /// Entity class for ScheduleExecutionDetail
    /// </summary>
    [DebuggerDisplay("ScheduleExecutionDetail Id={Id}")]
    public class ScheduleExecutionDetailHistory: IIdentifiable, IValidatable
    {

        /// <summary>
        /// Returns true if this instance of <see cref="ScheduleExecutionDetailHistory"/> has not yet been saved into db
        /// </summary>
        public bool IsNew => !Id.HasValue;

        /// <summary>
        /// Returns a string of the form ScheduleExecutionDetailHistory:100856
        /// </summary>
        public string PrintableIdentifier => $"ScheduleExecutionDetailHistory:{Id.SafeToString("null")}";
        /// <summary>
        /// Technical identifier of the entity with getter and setter
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionDetailHistory.ScheduleExecutionHistoryId"/>
        /// </summary>
        public long ScheduleExecutionHistoryId { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionDetailHistory.Message"/>
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionDetailHistory.Exception"/>
        /// </summary>
        public string Exception { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionDetailHistory.EventTime"/>
        /// </summary>
        public DateTime EventTime { get; set; }
        /// <summary>
        /// Applies validations rules of this record. The sink is a factory method for creating output validation item
        /// </summary>
        /// <param name="modelAnomalyFactory"></param>
        /// <returns></returns>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // The check on the factory is deferred until enumeration; with no rules defined, the
            // result is always empty.
            if (modelAnomalyFactory is null)
            {
                throw new NullReferenceException(nameof(modelAnomalyFactory));
            }
            yield break;
        }

        /// <summary>
        /// Returns true if instance passes all validation rules, false otherwise
        /// </summary>
        public bool IsValid()
        {
            // With no rules to fail, this always returns true.
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !Validate(factory).Any();
        }

    }
}
