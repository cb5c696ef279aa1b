/*
 * Validate takes an error factory and returns model errors, while IsValid returns a plain yes or
 * no.
 */
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.ModelValidation;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Entities.Abstractions
{
    public interface IValidatable
    {
        IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory);

        bool IsValid();
    }
}
