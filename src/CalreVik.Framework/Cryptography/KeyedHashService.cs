/*
 * Computes and checks HMAC-SHA256 hashes of strings under a caller's key, returning null for a
 * null string.
 */
using System.Security.Cryptography;
using System.Text;
using CalreVik.Framework.Cryptography.Abstractions;
using CalreVik.Framework.Helpers;

namespace CalreVik.Framework.Cryptography
{
    /// <summary>
    /// HMAC-SHA256 of the UTF-8 bytes, as lowercase hex
    /// </summary>
    public class KeyedHashService : IKeyedHashService
    {
        public string ComputeHash(string clearString, byte[] hashKey)
        {
            if (clearString == null) return null;
            // A null key becomes a zero-length key rather than an error.
            using var hmac = new HMACSHA256(hashKey ?? Array.Empty<byte>());
            return StringTools.ByteToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(clearString)));
        }

        public bool VerifyHash(string clearString, string referenceHash, byte[] hashKey)
        {
            var computed = ComputeHash(clearString, hashKey);
            // The reference is lowercased, so uppercase hex matches. FixedTimeEquals takes the
            // same time wherever the bytes differ, and differing lengths return false.
            return computed != null && referenceHash != null &&
                   CryptographicOperations.FixedTimeEquals(Encoding.ASCII.GetBytes(computed), Encoding.ASCII.GetBytes(referenceHash.ToLowerInvariant()));
        }
    }
}
