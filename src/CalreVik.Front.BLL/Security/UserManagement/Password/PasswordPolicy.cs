/*
 * Holds the minimum-length rule for passwords and checks a candidate password against it.
 */
namespace CalreVik.Front.BLL.Security.UserManagement.Password
{
	/// <summary>
	/// Password policy properties definition. Byt default, minimal size = 6
	/// </summary>
	public class PasswordPolicy
	{
		public PasswordPolicy()
		{
			MinLength = 6;
		}


		/// <summary>
		/// Minimal length ( [Unit] = Character, [Defaut] = 6)
		/// </summary>
		public int MinLength;


		/// <summary>
		/// Verifie si le mot de passe passé est valide au regard de la politique
		/// </summary>
		public bool Validate(string password)
		{
			if(string.IsNullOrWhiteSpace(password))
				return false;

			// Length is measured after trimming, so "  abc  " counts as 3 characters and fails the
			// default minimum of 6.
			if(password.Trim().Length<MinLength)
				return false;

			return true;
		}
	}
}
