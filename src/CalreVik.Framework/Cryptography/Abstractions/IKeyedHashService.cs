namespace CalreVik.Framework.Cryptography.Abstractions
{
    /// <summary>
    /// The same key must be passed to VerifyHash as was used for ComputeHash.
    /// </summary>
    public interface IKeyedHashService
    {
        /// <summary>
        /// Computes a hash given a string, using a predefined algorithm
        /// </summary>
        string ComputeHash(string clearString, byte[] hashKey);

        /// <summary>
        /// Verifies a hashed value against a clear string, using the same algorithm used for hasing
        /// </summary>
        bool VerifyHash(string clearString, string referenceHash, byte[] hashKey);
    }
}
