/*
 * Defines the password change outcomes and a two-step contract. InitPassword starts from a token,
 * then UpdatePassword takes the new password, its confirmation and that first result.
 */
namespace CalreVik.Front.BLL.Security.ForgotPassword;

public enum InitPasswordChangeResultEnum
{
    Error,
    TokentIsNotValid,
    Success,
    PasswordNotEqualConfirmPassword,
    AccountDisabled,
    UserDoesntExist,
    FormIsNotValid,
    TokenExpired
}

public interface IInitPasswordChangeService
{
    InitPasswordChangeResult InitPassword(string token);
    InitPasswordChangeResult UpdatePassword(string password, string confirmPassword, InitPasswordChangeResult initPasswordChangeResultIn);
}
