/*
 * Compares two ExpandoObjects member by member: the member counts must be equal, and each key of
 * the first must be present in the second with an equal value.
 */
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
        ICollection<KeyValuePair<string, object>> obj1AsCollection = obj1;
        IDictionary<string, object> obj2AsDictionary = obj2;

        // With equal counts and unique keys, finding every key of the first in the second means
        // the key sets match, so no reverse pass is needed.
        if (obj1AsCollection.Count != obj2AsDictionary.Count)
        {
            return false;
        }
        foreach (var item in obj1AsCollection)
        {
            object value;
            if (!obj2AsDictionary.TryGetValue(item.Key, out value))
            {
                return false;
            }
            if (!object.Equals(value, item.Value))
            {
                return false;
            }
        }
        return true;
    }
}
