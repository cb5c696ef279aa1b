/*
 * Hashes a string's UTF-8 bytes with SHA-256 and returns them as a hex string from StringTools;
 * verification rehashes the input and compares with ==, an ordinal, case-sensitive match.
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
            // Null input yields null, so VerifyHash on a null string matches only a null reference
            // hash.
            if (clearString == null)
            {
                return null;
            }

            using (var hashObject = SHA256.Create())
            {
                return StringTools.ByteToHexString(hashObject.ComputeHash(Encoding.UTF8.GetBytes(clearString)));
            }
        }

        public bool VerifyHash(string clearString, string referenceHash)
        {
            string testedValue = ComputeHash(clearString);
            return referenceHash == testedValue;
        }
    }
}
