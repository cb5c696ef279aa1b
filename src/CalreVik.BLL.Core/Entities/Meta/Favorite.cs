using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Meta
{
    /// <summary>
    /// Represents the Favorite entity
    /// Each field is a property.
    /// </summary>
    [DebuggerDisplay("Favorite Id={Id}")]
    public  class Favorite : IIdentifiable, IValidatable
    {
        #region Properties

        public bool IsNew => !Id.HasValue;
        public string PrintableIdentifier => "Favorite:" + Id.SafeToString("null");
        /// <summary>
        /// Gets and/or sets the Favorite Id
        /// </summary>
        public long? Id { get; set; }
        /// <summary>
        /// Gets and/or sets the Favorite MetadataId
        /// </summary>
        public long? MetadataId { get; set; }
        /// <summary>
        /// Gets and/or sets the Favorite UserId
        /// </summary>
        public long? UserId { get; set; }
        #endregion
        #region Validate

        /// <exception cref="NullReferenceException">modelAnomalyFactory</exception>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // This check is deferred until enumeration, because Validate is an iterator.
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException("modelAnomalyFactory");
            }

            // MetadataId and UserId are not required, so a favorite with neither set still
            // validates.
            yield break;
        }

        public bool IsValid()
        {
            IEntityModelErrorFactory modelAnomalyFactory = new SimpleEntityModelErrorFactory();
            // With no rules, this is always true.
            return !Validate(modelAnomalyFactory).Any();
        }
        #endregion


    }
}
