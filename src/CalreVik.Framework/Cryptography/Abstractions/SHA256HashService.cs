/*
 * Hashes text as UTF-8 with SHA-256, turns the bytes into a hex string, and checks text against a
 * stored hash by comparing strings.
 */
using CalreVik.Framework.Helpers;
using System.Security.Cryptography;
using System.Text;

namespace CalreVik.Framework.Cryptography.Abstractions
{
    public class SHA256HashService : IHashService
    {
        public string ComputeHash(string clearString)
        {
            // Null input gives a null hash instead of throwing.
            if (clearString == null)
            {
                return null;
            }

            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(clearString));

                return StringTools.ByteToHexString(bytes);
            }
        }

        public bool VerifyHash(string clearString, string referenceHash)
        {
            // Since null hashes to null, a null clear string matches only a null reference hash.
            var computedHash = this.ComputeHash(clearString);

            // The == check is ordinal, so a reference hash in another letter case fails.
            return referenceHash == computedHash;
        }
    }
}
