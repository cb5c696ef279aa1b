/*
 * Holds one validation error and renders it as text, e.g. "X on field Name of object P. Details :
 * d", leaving out the object and details parts when they are null.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.ModelValidation;

public class EntityModelError : IEntityModelError
{

    public EntityModelErrorsEnum ErrorType { get; set; }

    public string Field { get; set; }

    public string? Details { get; set; }

    public IIdentifiable? RelatedObject { get; set; }

    /// <inheritdoc />
    public string GetMessage()
    {
        var message = ErrorType + " on field " + Field;

        if (RelatedObject != null)
        {
            message += " of object " + RelatedObject.PrintableIdentifier;
        }

        if (Details != null)
        {
            message += ". Details : " + Details;
        }

        return message;
    }
}
