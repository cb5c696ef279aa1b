/*
 * Object that owns a FieldValueCollection, exposes its FieldAssociableElement and carries a
 * settable CompositeKey string; IFieldValueAssociatedElement.AssociatedObject accepts this type.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Abstractions;

namespace CalreVik.BLL.Core.Entities.Meta.Abstractions
{
    public interface IWithFieldValues : IIdentifiable
    {
        FieldValueCollection FieldValues { get; }

        FieldAssociableElement FieldAssociableElement { get; }

        string CompositeKey { get; set; }
    }
}
