/*
 * Hashes passwords and verifies them against stored hashes by delegating to a keyed hash service
 * with a fixed pepper as the key.
 */
using CalreVik.Framework.Cryptography.Abstractions;

namespace CalreVik.Front.BLL.Security.UserManagement.Password
{
    public class UserPasswordHashService : IUserPasswordHashService
    {
        private readonly IKeyedHashService _hashService;

        //array of 20 bytes
        private readonly byte[] _hashPepper = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public UserPasswordHashService(IKeyedHashService hashService)
        {
            _hashService = hashService;
        }

        /// <summary>
        /// A null password throws ArgumentNullException. An empty string is passed on to the hash
        /// service as it is.
        /// </summary>
        public string ComputeHash(string clearPassword)
        {
            if (clearPassword is null)
            {
                throw new ArgumentNullException(nameof(clearPassword), "Password must be filled");
            }
            return _hashService.ComputeHash(clearPassword, _hashPepper);
        }

        /// <summary>
        /// Uses the same _hashPepper as ComputeHash, so a stored hash is checked with the key it
        /// was made with. There is no null check here.
        /// </summary>
        public bool VerifyHash(string clearPassword, string referenceHash)
        {
            return _hashService.VerifyHash(clearPassword, referenceHash, _hashPepper);
        }

    }
}
