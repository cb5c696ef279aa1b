/*
 * Links a value to its field and language; the owning object is write-only here and can be read
 * back just as a nullable id.
 */
namespace CalreVik.BLL.Core.Entities.Meta.Abstractions
{
    public interface IFieldValueAssociatedElement
    {
        long? FieldId { get; set; }
        long? LanguageId { get; set; }
        Field Field { get;  }

        IWithFieldValues AssociatedObject { set; }

        long? AssociatedObjectId { get; }
    }
}
