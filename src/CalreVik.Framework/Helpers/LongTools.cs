/*
 * Parses plain digit strings into longs without culture rules, and formats longs with
 * space-separated thousands.
 */
using System;
using System.Globalization;

namespace CalreVik.Framework.Helpers
{
  public static class LongTools
  {
    public static long LongParseFast(string value)
    {
      long result = 0;
      for (var i = 0; i < value.Length; i++)
      {
        var letter = value[i];
        // ':' follows '9', so only '0' to '9' pass, and signs or spaces throw. Example: "407" goes
        // 0→4→40→407. Empty input returns 0.
        if (letter < '0' || letter >= ':')
        {
          throw new FormatException($"'{letter}' was not a valid digit");
        }
        result = 10 * result + (letter - 48);
      }
      return result;
    }


    /// <summary>
    /// Returns long to string: using the N0 format with the invariant culture, to have thousands separated by comma
    /// Replaces thousands separator character by a space.
    /// </summary>
    public static string ToN0String(this long value)
    {
      // Example: 1234567 becomes "1 234 567".
      return value.ToString("N0", CultureInfo.InvariantCulture).Replace(',', ' ');
    }
  }
}
