/*
 * Encrypts and decrypts UTF-8 text with AES and reads and writes the cipher text as base64. Both
 * directions rebuild the algorithm through CreateAlgorithm, so a value decrypts only with the same
 * salt and key used to encrypt it. The class keeps no state between calls.
 */
using System.Security.Cryptography;
using System.Text;
using CalreVik.Framework.Cryptography.Abstractions;

namespace CalreVik.Framework.Cryptography
{
    /// <summary>
    /// Rijndael with a 128-bit block (AES), key and IV derived from the key and salt with
    /// PBKDF2; the cipher text is base64
    /// </summary>
    public class RijndaelCryptographyService : IRijndaelCryptographyService
    {
        /// <summary>
        /// PBKDF2 round count; changing it changes every derived key and IV, so earlier cipher
        /// texts would no longer decrypt.
        /// </summary>
        private const int Iterations = 10000;

        public string EncryptString(string clearText, string salt, string encryptionKey)
        {
            if (clearText == null) return null;
            using var aes = CreateAlgorithm(salt, encryptionKey);
            using var encryptor = aes.CreateEncryptor();
            var clearBytes = Encoding.UTF8.GetBytes(clearText);
            return Convert.ToBase64String(encryptor.TransformFinalBlock(clearBytes, 0, clearBytes.Length));
        }

        public string DecryptString(string cipherText, string salt, string encryptionKey)
        {
            // Null passes through as null in both directions; text that isn't valid base64 makes
            // FromBase64String throw FormatException.
            if (cipherText == null) return null;
            using var aes = CreateAlgorithm(salt, encryptionKey);
            using var decryptor = aes.CreateDecryptor();
            var cipherBytes = Convert.FromBase64String(cipherText);
            return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length));
        }

        private static Aes CreateAlgorithm(string salt, string encryptionKey)
        {
            var saltBytes = Encoding.UTF8.GetBytes(salt ?? string.Empty);
            // Pads a short salt with zero bytes up to eight, e.g. a three-byte salt gets five zero
            // bytes appended.
            if (saltBytes.Length < 8) saltBytes = saltBytes.Concat(new byte[8 - saltBytes.Length]).ToArray();
            var derived = Rfc2898DeriveBytes.Pbkdf2(encryptionKey ?? string.Empty, saltBytes, Iterations, HashAlgorithmName.SHA256, 48);
            var aes = Aes.Create();
            // The 48 derived bytes split into a 32-byte key (AES-256) and the next 16 bytes as the
            // IV.
            aes.Key = derived.Take(32).ToArray();
            aes.IV = derived.Skip(32).Take(16).ToArray();
            return aes;
        }
    }
}
