namespace CalreVik.Framework.Cryptography.Abstractions
{
    /// <summary>
    /// Unkeyed hashing; verification recomputes the hash with the same algorithm.
    /// </summary>
    public interface IHashService
    {
        /// <summary>
        /// Computes a hash given a string, using a predefined algorithm
        /// </summary>
        string ComputeHash(string clearString);

        /// <summary>
        /// Verifies a hashed value again a clear string, using the same algorithm used for hasing
        /// </summary>
        bool VerifyHash(string clearString, string referenceHash);
    }
}
