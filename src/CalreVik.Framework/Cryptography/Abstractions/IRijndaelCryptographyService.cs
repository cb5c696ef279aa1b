namespace CalreVik.Framework.Cryptography.Abstractions
{
    /// <summary>
    /// An utility class to handle Rijndael cryptographic encryption and decryption
    /// </summary>
    public interface IRijndaelCryptographyService
    {
        /// <summary>
        /// Encrypts a string using Rijndael encryption.
        /// </summary>
        string EncryptString(string clearText, string salt, string encryptionKey);

        /// <summary>
        /// Decrypts a string encrypted with the EncryptString function
        /// </summary>
        string DecryptString(string cipherText, string salt, string encryptionKey);
    }
}
