using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.Front.BLL.Security.Emailing.Abstractions
{
    /// <summary>
    ///     Service to send a forgotten password email to the user.
    /// </summary>
    public interface IUserForgotPasswordMailService
    {
        /// <summary>
        /// Builds the email for the given user and token; SendEmail then sends it.
        /// </summary>
        string CreateEmail(IUserInfos user, string token);

        /// <summary>
        /// Returns whether sending succeeded.
        /// </summary>
        bool SendEmail();
    }
}
