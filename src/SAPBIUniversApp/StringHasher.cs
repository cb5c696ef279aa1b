/*
 * Hashes a string to a uint, XORing each UTF-16 char then multiplying from a fixed seed; null
 * gives 0.
 */
using NLog;

internal sealed class StringHasher
{
    internal static uint ComputeStringHash(string s)
    {
        uint hash = 0;

        if (s != null)
        {
            hash = 2166136261;

            for (int i = 0; i < s.Length; i++)
            {
                hash = (s[i] ^ hash) * 16777619;
            }
        }

        return hash;
    }
}
