/*
 * Joins one application feature to one menu by their ids. Validation yields no errors, so IsValid
 * is true for every instance, and the entity counts as new until Id is set.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Features
{
    /// <summary>
    /// Relation between ApplicationFeature and Menu
    /// </summary>
    [DebuggerDisplay("ApplicationFeatureMenu Id={Id}")]
    public class ApplicationFeatureMenu : IIdentifiable, IValidatable
    {
        /// <summary>
        /// A null Id means the link has not been stored yet.
        /// </summary>
        public bool IsNew => !Id.HasValue;
        public string PrintableIdentifier => $"ApplicationFeatureMenu:{Id.SafeToString()}";

        public long? Id { get; set; }
        public long ApplicationFeatureId { get; set; }
        public long MenuId { get; set; }

        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // Validate is an iterator, so a null factory throws only when the result is first
            // enumerated, not when Validate is called.
            if (modelAnomalyFactory == null) throw new NullReferenceException(nameof(modelAnomalyFactory));

            yield break;
        }

        public bool IsValid()
        {
            IEntityModelErrorFactory modelAnomalyFactory = new SimpleEntityModelErrorFactory();
            // Any() runs the iterator, and because it yields nothing this is always true.
            return !this.Validate(modelAnomalyFactory).Any();
        }
    }
}
