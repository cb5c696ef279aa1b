using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Core.Collections.Fields;

/// <summary>
/// Two field values are equal when they hold the same value for the same field and language;
/// used to tell whether a new value changes anything.
/// </summary>
public class FieldValueValueEqualityComparer : IEqualityComparer<FieldValue>
{
    public bool Equals(FieldValue? x, FieldValue? y)
    {
        if (ReferenceEquals(x, y)) return true;
        if (x is null || y is null) return false;
        return x.FieldId == y.FieldId
               && x.LanguageId == y.LanguageId
               && string.Equals(x.Value, y.Value, StringComparison.Ordinal);
    }

    public int GetHashCode(FieldValue obj)
    {
        return HashCode.Combine(obj.FieldId, obj.LanguageId, obj.Value);
    }
}
