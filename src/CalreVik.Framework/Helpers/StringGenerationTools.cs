/*
 * Builds a string of the given length from digits and uppercase letters, using one shared Random.
 * A length of 0 returns an empty string.
 */
using System;
using System.Text;

namespace CalreVik.Framework.Helpers
{
  public static class StringGenerationTools
  {
    private static readonly Random Random = new System.Random();

    public static string GenerateRandomString(int length)
    {
      var chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
      var sb = new StringBuilder(length);
      for (int i = 0; i < length; i++)
      {
        sb.Append(chars[Random.Next(chars.Length)]);
      }

      return sb.ToString();
    }
  }
}
