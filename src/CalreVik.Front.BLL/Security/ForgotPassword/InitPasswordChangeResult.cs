/*
 * Carries the outcome of a reset-token check between InitPassword and UpdatePassword, with the
 * user id and token the second step needs.
 */
namespace CalreVik.Front.BLL.Security.ForgotPassword
{
	/// <summary>
	/// Résultat de la procédure de déclenchement de changement du  nouveau de passe
	/// </summary>
	public class InitPasswordChangeResult
	{
		public long? UserId { get; set; }
		public InitPasswordChangeResultEnum? Result { get; set; }

		public string TokenUser { get;  set; }
	}
}
