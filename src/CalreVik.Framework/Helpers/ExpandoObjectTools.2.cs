/*
 * Compares two ExpandoObjects by member names and values, using the collection and dictionary
 * interfaces ExpandoObject implements.
 */
using System.Dynamic;

namespace CalreVik.Framework.Helpers
{
    public static class ExpandoObjectTools
    {
        public static bool AreExpandoEquals(ExpandoObject obj1, ExpandoObject obj2)
        {
            var obj1AsCollection = (System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, object>>)obj1;
            var obj2AsDictionary = (System.Collections.Generic.IDictionary<string, object>)obj2;
            // Equal counts, plus every obj1 key being found in obj2, means both objects hold the
            // same key set.
            if (obj1AsCollection.Count != obj2AsDictionary.Count)
                return false;

            foreach (var kvp1 in obj1AsCollection)
            {
                object val2;
                if (obj2AsDictionary.TryGetValue(kvp1.Key, out val2) == false)
                    return false;
                // Values are compared with object.Equals, so nested ExpandoObjects match only when
                // they are the same instance.
                if (object.Equals(val2, kvp1.Value) == false)
                    return false;
            }
            return true;
        }
    }
}
