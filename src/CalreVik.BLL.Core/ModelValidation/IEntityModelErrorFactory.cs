/*
 * Builds an IEntityModelError for an identifiable object from an error code, an optional field
 * name and optional details text.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.ModelValidation
{
    public interface IEntityModelErrorFactory
    {
        IEntityModelError Create(IIdentifiable relatedObject,
                                 EntityModelErrorsEnum error,
                                 string? field,
                                 string? details = null);
    }
}
