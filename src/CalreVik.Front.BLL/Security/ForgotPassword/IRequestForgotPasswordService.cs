/*
 * Seven forgot-password outcomes, with SomethingWentWrong as the default, and one call taking a
 * login and email.
 */
namespace CalreVik.Front.BLL.Security.ForgotPassword;

public enum UserPasswordForgotResultEnum
{
    SomethingWentWrong,
    BadformedEmail,
    InvalidLogin,
    PasswordUpdated,
    UserDoesntExist,
    Success,
    AccountDisabled
}

public interface IRequestForgotPasswordService
{
    UserPasswordForgotResult RequestForgotPasswordFunction(string login, string email);
}
