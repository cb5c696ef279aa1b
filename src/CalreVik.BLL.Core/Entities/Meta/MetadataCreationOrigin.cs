using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Meta
{
    /// <summary>
    /// Parameter entity with no validation rules.
    /// </summary>
    [DebuggerDisplay("MetadataCreationOrigin Id={Id}")]
    public class MetadataCreationOrigin : ParameterElementBase
    {
        /// <summary>
        /// Gets the printable identifier.
        /// </summary>
        /// <value>
        /// An identifier used to identify <see cref="IIdentifiable" /> elements in console outputs for sample.
        /// </value>
        public override string PrintableIdentifier
        {
            get
            {
                return "MetadataCreationOrigin:" + Id.SafeToString("null") + " with key '" + InternalName + "'";
            }
        }

        /// <summary>
        /// Gets the translation key identifier prefix used to get a translation.
        /// </summary>
        /// <value>
        /// The translation key.
        /// </value>
        public override string TranslationGroupKey
        {
            get
            {
                return "Entities.MetadataCreationOrigins";
            }
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <param name="modelAnomalyFactory">The model anomaly factory.</param>
        /// <returns>
        /// Any <see cref="EntityModelError" />
        /// </returns>
        /// <exception cref="EntityModelInvalidException"></exception>
        public override IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // Runs only when the iterator is enumerated, which IsValid always does.
            if (modelAnomalyFactory == null)
            {
                throw new System.NullReferenceException("modelAnomalyFactory");
            }

            // No rules, so IsValid is always true for a non-null factory, and base-class rules are
            // not applied.
            yield break;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        /// <exception cref="EntityModelInvalidException"></exception>
        public override bool IsValid()
        {
            // Any yielded error makes the instance invalid.
            var modelErrorFactory = new SimpleEntityModelErrorFactory();
            var modelErrors = Validate(modelErrorFactory);
            return !modelErrors.Any();
        }
    }
}
