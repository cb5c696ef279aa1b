using System.Collections.Generic;
using System.Dynamic;

namespace CalreVik.Framework.Helpers;

/// <summary>
///     Helpers for ExpandoObject
/// </summary>
public static class ExpandoObjectTools
{
    /// <summary>
    ///     Check equality between two expando objects
    /// </summary>
    /// <param name="obj1"></param>
    /// <param name="obj2"></param>
    /// <returns></returns>
    public static bool AreExpandoEquals(ExpandoObject obj1, ExpandoObject obj2)
    {
        // ExpandoObject implements both interfaces; counts are compared first so that the one-way
        // key lookup below proves equal key sets.
        ICollection<KeyValuePair<string, object>> o1 = obj1;
        IDictionary<string, object> o2 = obj2;

        if (o1.Count != o2.Count)
        {
            return false;
        }
        foreach (var item in o1)
        {
            object value;
            if (!o2.TryGetValue(item.Key, out value))
            {
                return false;
            }
            // Values are compared with object.Equals, so nested objects match only when their
            // Equals says so, usually by reference.
            if (!object.Equals(value, item.Value))
            {
                return false;
            }
        }
        return true;
    }
}
