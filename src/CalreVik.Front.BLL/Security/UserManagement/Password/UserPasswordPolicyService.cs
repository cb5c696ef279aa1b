/*
 * Gives access to the password policy and validates passwords against it.
 */
namespace CalreVik.Front.BLL.Security.UserManagement.Password
{
	/// <summary>
	/// Service de gestion des politiques de mots de passes
	/// </summary>
	public class UserPasswordPolicyService : IUserPasswordPolicyService
	{
		/// <summary>
		/// Retourne la politique de mot de passe active
		/// </summary>
		public PasswordPolicy GetActivePolicy()
		{
			// A new default instance is built on every call, so the active policy always has a
			// minimum length of 6 and changes made to a returned instance are not kept.
			return new PasswordPolicy();
		}

		/// <summary>
		/// Vérifie si le mot de passe respecte la politique spécifié
		/// </summary>
		public bool ValidatePolicy(PasswordPolicy policy, string password)
		{
			return policy.Validate(password);
		}

		/// <summary>
		/// Vérifie si le mot de passe respecte la politique actuellement active
		/// </summary>
		public bool ValidatePolicy(string password)
		{
			var activePolicy = GetActivePolicy();
			return ValidatePolicy(activePolicy, password);
		}
	}
}
