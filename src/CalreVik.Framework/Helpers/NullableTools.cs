/*
 * Prints a nullable or a placeholder, and converts strings to a nullable value type.
 */
using System;

namespace CalreVik.Framework.Helpers
{
  public static class NullableTools
  {
    public static string SafeToString<T>(this T? value, string forNull = "null")
      where T : struct
    {
      return value.HasValue ? value.Value.ToString() : forNull;
    }

    public static Nullable<TSource> TryParse<TSource>(this string input)
      where TSource : struct
    {
      try
      {
        // Any failure, null input included, returns null. Example: "12" gives 12, "abc" gives
        // null.
        return (TSource) Convert.ChangeType(input, typeof(TSource));
      }
      catch (Exception)
      {
        return null;
      }
    }
  }
}
