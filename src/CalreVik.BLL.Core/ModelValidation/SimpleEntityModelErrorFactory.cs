/*
 * Builds EntityModelError instances from the related object, error type, field and optional
 * details, so validation code only depends on the factory interface.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.ModelValidation;

public class SimpleEntityModelErrorFactory : IEntityModelErrorFactory
{
    /// <inheritdoc />
    public IEntityModelError Create(IIdentifiable relatedObject, EntityModelErrorsEnum error, string field, string? details = null)
    {
        return new EntityModelError()
        {
            RelatedObject = relatedObject,
            ErrorType = error,
            Field = field,
            Details = details
        };
    }
}
