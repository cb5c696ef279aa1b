/*
 * Computes and checks table-driven CRC-32 hashes of strings. The table is built once, each UTF-8
 * byte updates the running value, and the result is inverted and printed. A null string hashes to
 * null, which never verifies.
 */
using System.Text;
using CalreVik.Framework.Cryptography.Abstractions;

namespace CalreVik.Framework.Cryptography
{
    /// <summary>
    /// CRC-32 (IEEE 802.3) of the UTF-8 bytes, as 8 lowercase hex digits
    /// </summary>
    public class Crc32HashService : ICrc32HashService
    {
        private static readonly uint[] Table = Enumerable.Range(0, 256).Select(n =>
        {
            var c = (uint)n;
            for (var k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
            return c;
        }).ToArray();

        public string HashCrc32(string clearString)
        {
            if (clearString == null) return null;
            var crc = 0xFFFFFFFFu;
            foreach (var b in Encoding.UTF8.GetBytes(clearString))
            {
                crc = Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            // Empty input keeps the start value and hashes to 00000000; "123456789" gives
            // cbf43926.
            return (crc ^ 0xFFFFFFFFu).ToString("x8");
        }

        public bool VerifyHash(string clearString, string referenceHash)
        {
            // The comparison ignores case, so an uppercase reference also matches.
            return referenceHash != null && string.Equals(HashCrc32(clearString), referenceHash, StringComparison.OrdinalIgnoreCase);
        }
    }
}
