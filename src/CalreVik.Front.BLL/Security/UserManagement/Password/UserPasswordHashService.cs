/*
 * Hashes and verifies user passwords by delegating to an IKeyedHashService, always passing the
 * same pepper byte array as the key.
 */
using CalreVik.Framework.Cryptography.Abstractions;

namespace CalreVik.Front.BLL.Security.UserManagement.Password
{
	/// <summary>
	/// Ce service gère le hashage des mots de passes des utilisateurs mais aussi la comparaison
	/// </summary>
	public class UserPasswordHashService : IUserPasswordHashService
	{
		/// <summary>
		/// On va utilisé ce poivre pour compliqué la tâche des hacker + on n'a pas besoin de stocker de security stamp, génial!
		/// </summary>
		private readonly byte[] _hashPepper= new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
		private readonly IKeyedHashService _hashService;

		public UserPasswordHashService(IKeyedHashService hashService)
		{
			_hashService = hashService;
		}

		/// <summary>
		/// Compute password integrity hash for the specified clear password
		/// </summary>
		public string ComputeHash(string clearPassword)
		{
			if(clearPassword==null)
				throw new ArgumentNullException(nameof(clearPassword), "Password must be filled");

			return _hashService.ComputeHash(clearPassword, _hashPepper);
		}

		public bool VerifyHash(string clearPassword, string referenceHash)
		{
			// Verification uses the same pepper as ComputeHash, so a stored hash verifies only
			// while the pepper is unchanged. Unlike ComputeHash there is no null check here, and
			// null arguments reach the hash service as they are.
			return _hashService.VerifyHash(clearPassword, referenceHash, _hashPepper);
		}
	}
}
