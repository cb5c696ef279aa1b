/*
 * An internal name and description, both set together through SetInternalFields, with the
 * description optional.
 */
namespace CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes
{
    public interface IWithInternalFields
    {
        string InternalName { get; }

        string InternalDescription { get; }

        void SetInternalFields(string internalName, string internalDescription = null);
    }
}
