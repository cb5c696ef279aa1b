/*
 * Reads a stored string value, its full-text form, or a conversion to a nullable struct type.
 */
namespace CalreVik.BLL.Core.Entities.Meta.Abstractions
{
    public interface IFieldValueValue
    {
        string Value { get; }
        string FullTextComputedValue { get; }
        TOut? GetValueAs<TOut>(bool allowNullValues = true) where TOut : struct;
    }
}
