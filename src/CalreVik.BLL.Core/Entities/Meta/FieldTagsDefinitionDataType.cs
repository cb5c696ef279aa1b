/*
 * Associates a field tag definition with a data type by holding both identifiers, with identity
 * and the validation contract other entities implement.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Meta
{
    [DebuggerDisplay("FieldTagsDefinitionDataType Id={Id}")]
    public class FieldTagsDefinitionDataType : IIdentifiable, IValidatable
    {
        /// <summary>
        /// Derived from Id alone, so an instance counts as new until an identifier is assigned.
        /// </summary>
        public bool IsNew
        {
            get
            {
                return !Id.HasValue;
            }
        }

        public string PrintableIdentifier
        {
            get
            {
                return "FieldTagsDefinitionDataType:" + Id.SafeToString("null");
            }
        }

        public long? Id
        {
            get;
            set;
        }

        public long? FieldTagsDefinitionId
        {
            get;
            set;
        }

        public long? DataTypeId
        {
            get;
            set;
        }

        /// <summary>
        /// Because this is an iterator, the null check only runs when the result is first
        /// enumerated, not at the call; otherwise no errors are produced.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
            {
                throw new System.NullReferenceException("modelAnomalyFactory");
            }

            yield break;
        }

        /// <summary>
        /// Any() enumerates Validate with a fresh non-null factory, which yields nothing, so this
        /// returns true.
        /// </summary>
        public bool IsValid()
        {
            var modelErrorFactory = new SimpleEntityModelErrorFactory();
            var modelErrors = Validate(modelErrorFactory);
            return !modelErrors.Any();
        }
    }
}
