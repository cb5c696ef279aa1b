/*
 * Recycle bin deletion record that links a delete type to an optional schedule execution;
 * validation requires only the delete type.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.RecycleBin
{
    /// <summary>
    /// Represents the Deletion entity
    /// Each field is a property.
    /// </summary>
    [DebuggerDisplay("{PrintableIdentifier}")]
    public  class Deletion : IIdentifiable, IValidatable
    {
        #region Properties

        public bool IsNew => !Id.HasValue;
        public string PrintableIdentifier => "Deletion:" + Id.SafeToString("null");
        public long? Id { get; set; }
        public long? DeleteTypeId { get; set; }
        public long? ScheduleExecutionId { get; set; }
        #endregion
        #region Validate

        /// <exception cref="NullReferenceException">modelAnomalyFactory</exception>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // Because the method is an iterator, this check happens only on first enumeration.
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException("modelAnomalyFactory");
            }

            // DeleteTypeId is the single mandatory field; ScheduleExecutionId may stay null
            // without producing an error.
            if (!DeleteTypeId.HasValue)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.PropertyMandatory, "DeleteTypeId");
            }
        }

        public bool IsValid()
        {
            IEntityModelErrorFactory modelAnomalyFactory = new SimpleEntityModelErrorFactory();
            // Any stops at the first error, so an entity without DeleteTypeId returns false after
            // one factory call.
            return !Validate(modelAnomalyFactory).Any();
        }
        #endregion


    }
}
