/*
 * Links a metadata type to a menu by their two ids, with a validation that checks nothing beyond
 * its factory argument.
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
    /// <summary>
    /// Places a metadata type under a menu.
    /// </summary>
    [DebuggerDisplay("MetadataTypeMenu Id={Id}")]
    public class MetadataTypeMenu : IIdentifiable, IValidatable
    {
        public long? Id { get; set; }

        public bool IsNew => !Id.HasValue;

        public string PrintableIdentifier => "MetadataTypeMenu:" + Id.SafeToString("null");

        public long MetadataTypeId { get; set; }

        public long MenuId { get; set; }

        /// <summary>
        /// As an iterator, the null check runs only when enumeration starts, not at the call; with
        /// a non-null factory it yields no errors.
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
            // A fresh non-null factory is passed, so the sequence is always empty and this returns
            // true.
            return !Validate(new SimpleEntityModelErrorFactory()).Any();
        }
    }
}
