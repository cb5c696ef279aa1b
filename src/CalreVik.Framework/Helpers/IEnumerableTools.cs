/*
 * Extension helpers for sequences. They wrap one value as a sequence or list, fold sub-sequences
 * by intersection or union, pick Any, All or None from a MatchMode, compare two sequences as
 * multisets, and chunk lists. In both fold helpers the first selector output seeds the result, and
 * each later output is combined into it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Framework.Helpers
{
  public static class IEnumerableTools
  {
    public static IEnumerable<T> SingleItemAsEnumerable<T>(this T item)
    {
      yield return item;
    }

    public static IList<T> SingleItemAsList<T>(this T item)
    {
      return SingleItemAsEnumerable(item).ToList();
    }

    public static IEnumerable<TResult> IntersectMany<TSource, TResult>(
      this IEnumerable<TSource> source,
      Func<TSource, IEnumerable<TResult>> selector)
    {
      using (var e = source.GetEnumerator())
      {
        // An empty source gives an empty sequence instead of throwing.
        if (!e.MoveNext())
        {
          return Enumerable.Empty<TResult>();
        }
        // The selector runs for every source element now, but Intersect is deferred until
        // enumeration. With a single source element, its output is returned as-is, duplicates
        // included.
        var result = selector(e.Current);
        while (e.MoveNext())
        {
          result = result.Intersect(selector(e.Current));
        }
        return result;
      }
    }


    public static IEnumerable<TResult> UnionMany<TSource, TResult>(this IEnumerable<TSource> source,
      Func<TSource, IEnumerable<TResult>> selector)
    {
      using (var e = source.GetEnumerator())
      {
        if (!e.MoveNext())
        {
          return Enumerable.Empty<TResult>();
        }
        var result = selector(e.Current);
        while (e.MoveNext())
        {
          result = result.Union(selector(e.Current));
        }
        return result;
      }
    }


    public static bool ElementsMatch<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate,
      MatchMode mode)
    {
      switch (mode)
      {
        case MatchMode.Any:
          return source.Any(predicate);
        case MatchMode.All:
          return source.All(predicate);
        case MatchMode.None:
          // Routes to None, which returns !Any; the mode passed there is not read.
          return source.None(predicate, MatchMode.None);
        default:
          throw new Exception("Unhandled mode : " + mode);
      }
    }
    /// <summary>
    /// Checks if none of the elements on the enumeration match the predicate. Equivalent of calling " !Any(pred)"
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static bool None<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate, MatchMode mode)
    {
      return !source.Any(predicate);
    }


    public static bool ScrambledEquals<T>(IEnumerable<T> list1, IEnumerable<T> list2)
    {
      // Counts items from list1, then decrements for list2, and the two match only if every count
      // ends at zero. For example, {a,a,b} against {b,a,a} ends with a:0 and b:0, so true; {a,a}
      // against {a} leaves a:1, so false.
      var cnt = new Dictionary<T, int>();
      foreach (var s in list1)
      {
        if (cnt.ContainsKey(s))
        {
          cnt[s]++;
        }
        else
        {
          cnt.Add(s, 1);
        }
      }

      foreach (var s in list2)
      {
        if (cnt.ContainsKey(s))
        {
          cnt[s]--;
        }
        else
        {
          return false;
        }
      }

      return cnt.Values.All(c => c == 0);
    }

    public static IEnumerable<List<T>> SplitList<T>(this List<T> elements, int nSize = 2000)
    {
      // Example: 4500 items with nSize 2000 give chunks of 2000, 2000 and 500.
      for (var i = 0; i < elements.Count; i += nSize)
        yield return elements.GetRange(i, Math.Min(nSize, elements.Count - i));
    }
  }
}
