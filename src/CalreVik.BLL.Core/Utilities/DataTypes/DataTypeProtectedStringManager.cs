/*
 * Encrypts and decrypts values for protected-string storage through a Rijndael cryptography
 * service, passing the salt and key held on each instance. Null and empty values bypass the
 * service and are returned unchanged in both directions. The service is created once in the static
 * constructor and shared by all instances.
 */
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.Framework.Cryptography;
using CalreVik.Framework.Cryptography.Abstractions;
using System.Diagnostics.CodeAnalysis;

namespace CalreVik.BLL.Core.Utilities.DataTypes
{
    [SuppressMessage("", "SEC0008:May not be database contained user.")]
    public class DataTypeProtectedStringManager : IDataTypeProtectedStringManager
    {
        private static readonly IRijndaelCryptographyService _cryptographyService;

        static DataTypeProtectedStringManager()
        {
            _cryptographyService = new RijndaelCryptographyService();
        }

        /// <summary>
        /// The same salt and key must be used for decryption as for encryption, so changing either
        /// leaves values stored earlier unreadable.
        /// </summary>
        private readonly string Salt = "<protected-string-salt>";
        private readonly string Key = "<protected-string-key>";


        /// <summary>
        /// Encrypts the rawValue for storage use.
        /// </summary>
        /// <param name="rawValue">Non-encrypted value</param>
        /// <returns>Encrypted value</returns>
        public string EncryptValue(string rawValue)
        {
            // Returning early keeps empty stored values empty, so `DecryptValue` receives them
            // back unchanged.
            if (string.IsNullOrEmpty(rawValue))
                return rawValue;

            return _cryptographyService.EncryptString(rawValue, this.Salt, this.Key);
        }

        /// <summary>
        /// Decrypts a protected string for storage use.
        /// </summary>
        /// <param name="encryptedValue">Encrypted value</param>
        /// <returns>Non encrypted value</returns>
        public string DecryptValue(string encryptedValue)
        {
            if (string.IsNullOrEmpty(encryptedValue))
                return encryptedValue;

            return _cryptographyService.DecryptString(encryptedValue, this.Salt, this.Key);
        }
    }
}
