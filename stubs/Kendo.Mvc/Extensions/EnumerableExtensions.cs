// Stand-in for Kendo.Mvc (Telerik UI for ASP.NET Core), which is not served by NuGet.
// Only the members the project calls; written from its callers.
using System;
using System.Collections.Generic;

namespace Kendo.Mvc.Extensions
{
    public static class EnumerableExtensions
    {
        public static void Each<T>(this IEnumerable<T> instance, Action<T> action)
        {
            foreach (var item in instance)
            {
                action(item);
            }
        }

        /// <summary>Every item, each followed (depth first) by the items below it.</summary>
        public static IEnumerable<T> SelectRecursive<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> recursiveSelector)
        {
            if (source == null)
            {
                yield break;
            }

            foreach (var item in source)
            {
                yield return item;
                foreach (var child in SelectRecursive(recursiveSelector(item), recursiveSelector))
                {
                    yield return child;
                }
            }
        }
    }

    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }
}
