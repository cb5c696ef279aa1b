namespace CalreVik.Framework.Cryptography.Abstractions
{
    /// <summary>
    /// CRC32 detects accidental changes and is not a cryptographic hash.
    /// </summary>
    public interface ICrc32HashService
    {
        /// <summary>
        /// Computes a CRC 32 hash of the provided input
        /// </summary>
        string HashCrc32(string clearString);

        /// <summary>
        /// Verifies a CRC32 clear string is matching a given hash value
        /// </summary>
        bool VerifyHash(string clearString, string referenceHash);
    }
}
