using CalreVik.Framework.Cryptography.RSA;

namespace CalreVik.Framework.Cryptography.Abstractions
{
    /// <summary>
    /// An utility class to handle RSA cryptographic encryption and decryption
    /// </summary>
    public interface IRSACryptographyService
    {
        /// <summary>
        /// Encrypts a string using an RSA string formatted for use with the .NET RSACryptoServiceProvider (public key format)
        /// </summary>
        string EncryptText(string text, string publicKey, bool isPemKey);

        /// <summary>
        /// Decrypts a string using the private key, which has a specific structure for .NET : modulus + exponent, like the one provided by the RSACryptoServiceProvider's ToXmlString method.
        /// </summary>
        string DecryptText(string cypherText, string privateKey, bool isPemKey);

        /// <summary>
        /// Generates an XML key pair (Private and public)
        /// </summary>
        RSAKeys GenerateXmlKeys(int keySize=2048);

        /// <summary>
        /// Generate a PEM format public/private keypair
        /// </summary>
        RSAKeys GeneratePemKeys(int keySize=2048);

        /// <summary>
        /// Encrypts a string using an RSA string formatted for use with the .NET RSACryptoServiceProvider(private key format)
        /// </summary>
        string EncryptTextWithPrivate(string text, string privateKey, bool isPemKey);

        /// <summary>
        /// Decrypts a string using the public key, which has a specific structure for .NET : modulus + exponent, like the one provided by the RSACryptoServiceProvider's ToXmlString method.
        /// </summary>
        string DecryptTextWithPublic(string text, string publicKey, bool isPemKey);
    }
}
