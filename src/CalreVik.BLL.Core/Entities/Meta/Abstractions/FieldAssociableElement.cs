using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Core.Entities.Meta.Abstractions
{
    /// <summary>
    /// The owner that fields can be attached to: a metadata type or an association definition,
    /// named by its id and kind. A null id stands for every element of the kind.
    /// </summary>
    public class FieldAssociableElement
    {
        public FieldAssociableElement(long? elementId, FieldAssociableElementTypes elementType, string elementInternalName)
        {
            ElementId = elementId;
            ElementType = elementType;
            ElementInternalName = elementInternalName;
        }

        public FieldAssociableElement(AssociationDefinition associationDefinition)
            : this(associationDefinition.Id, FieldAssociableElementTypes.AssociationDefinition, string.Empty)
        {
        }

        public FieldAssociableElement(MetadataType metadataType)
            : this(metadataType.Id, FieldAssociableElementTypes.MetadataType, metadataType.InternalName)
        {
        }

        public long? ElementId { get; }

        public FieldAssociableElementTypes ElementType { get; }

        public string ElementInternalName { get; }

        public string PrintableIdentifier => ElementType + ":" + ElementId.SafeToString("null");

        public bool IsType(FieldAssociableElementTypes elementType)
        {
            return ElementType == elementType;
        }

        // Two elements are the same owner when they name the same id and kind: each type and field hands out a new
        // element, which the callers compare with == and !=.
        public override bool Equals(object obj)
        {
            return obj is FieldAssociableElement other && ElementId == other.ElementId && ElementType == other.ElementType;
        }

        public override int GetHashCode() => System.HashCode.Combine(ElementId, ElementType);

        public static bool operator ==(FieldAssociableElement left, FieldAssociableElement right) => Equals(left, right);

        public static bool operator !=(FieldAssociableElement left, FieldAssociableElement right) => !Equals(left, right);
    }
}
