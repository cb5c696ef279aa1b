/*
 * Returns the first run of digits as a long, so "ORD-0042-7" gives 42. Null, empty or digit-free
 * input gives null.
 */
using System;
using System.Text.RegularExpressions;

namespace CalreVik.Framework.Helpers
{
  public static class ReferenceEntityTools
  {
    public static long? ExtractEntityId(this string reference)
    {
      long? result = null;
      if (!string.IsNullOrEmpty(reference))
      {
        var m = Regex.Match(reference, @"\d+");
        if (m.Success)
        {
          result = Int64.Parse(m.Value);
        }
      }
      return result;
    }

  }
}
