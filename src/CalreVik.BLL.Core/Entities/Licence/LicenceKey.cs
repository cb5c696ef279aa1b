/*
 * Holds a stored licence key string with its module id and checks only that a module id is
 * present. The identity members treat a missing Id as a new, unsaved entity.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Licence
{
    /// <summary>
    /// A licence key as stored for one licence module. Whether it is valid is decided by the
    /// licence management service, not here.
    /// </summary>
    [DebuggerDisplay("LicenceKey Id={Id}")]
    public class LicenceKey : IIdentifiable, IValidatable
    {
        public long? Id { get; set; }

        public bool IsNew => !Id.HasValue;

        public string PrintableIdentifier => "LicenceKey:" + Id.SafeToString("null");

        public string Key { get; set; }

        public long? ModuleId { get; set; }

        /// <summary>
        /// Uses yield return, so the null check on the factory runs only when the result is
        /// enumerated, not when Validate is called.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException("modelAnomalyFactory");
            }

            if (ModuleId == null)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Undefined, nameof(ModuleId));
            }
        }

        public bool IsValid()
        {
            // Any stops at the first error, so IsValid is false exactly when ModuleId is null; Key
            // is never checked.
            return !Validate(new SimpleEntityModelErrorFactory()).Any();
        }
    }
}
