using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Scheduler
{
    /// <summary>
    /// Represents the ScheduleTrigger entity
    /// Each field is a property.
    /// </summary>
    [DebuggerDisplay("ScheduleTrigger Id={Id}")]
    public  class ScheduleTrigger :IIdentifiable, IValidatable
    {
       #region Properties
        public bool IsNew => !Id.HasValue;
        public string PrintableIdentifier => "ScheduleTrigger:" + Id.SafeToString("null");
        /// <summary>
        /// Gets and/or sets the ScheduleTrigger Id
        /// Key property
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleTrigger ScheduleFrequencyId
        /// 
        /// </summary>
        public long ScheduleFrequencyId { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleTrigger Monday
        /// 
        /// </summary>
        public bool Monday { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleTrigger Tuesday
        /// 
        /// </summary>
        public bool Tuesday { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleTrigger Wednesday
        /// 
        /// </summary>
        public bool Wednesday { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleTrigger Thursday
        /// 
        /// </summary>
        public bool Thursday { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleTrigger Friday
        /// 
        /// </summary>
        public bool Friday { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleTrigger Saturday
        /// 
        /// </summary>
        public bool Saturday { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleTrigger Sunday
        /// 
        /// </summary>
        public bool Sunday { get; set; }

        /// <summary>
        /// This time of day is not range-checked, so values of 24 hours or more, or negative
        /// values, are accepted.
        /// </summary>
        public TimeSpan ScheduleTime { get; set; }
        #endregion
        #region Validate

        /// <summary>
        /// Having no day selected is not reported; validation yields no errors.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
            {
                // This check runs only when the result is enumerated, because of the iterator.
                throw new NullReferenceException("modelAnomalyFactory");
            }

            yield break;
        }

        public bool IsValid()
        {
            IEntityModelErrorFactory modelAnomalyFactory = new SimpleEntityModelErrorFactory();
            return !Validate(modelAnomalyFactory).Any();
        }
        #endregion
    }
}
