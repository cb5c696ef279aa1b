using CalreVik.Front.BLL.Security.ForgotPassword;

namespace CalreVik.Front.UI.Models.Account
{
    /// <summary>
    /// Forgotten-password request: the user names the account by login and email.
    /// </summary>
    public class RequestForgotPasswordViewModel
    {
        public string Login { get; set; }

        public string Email { get; set; }

        public UserPasswordForgotResultEnum? ResultResetPassword { get; set; }

        public bool IsInError { get; set; } = true;

        public bool FormVisible { get; set; } = true;
    }
}
