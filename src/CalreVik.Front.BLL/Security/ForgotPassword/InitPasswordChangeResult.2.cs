/*
 * Carries the outcome of a password-reset step: result code, matched user id and the reset token.
 */
namespace CalreVik.Front.BLL.Security.ForgotPassword
{
    public class InitPasswordChangeResult
    {
        public long? UserId { get; set; }

        public InitPasswordChangeResultEnum? Result { get; set; }

        public string? TokenUser { get; set; }
    }
}
