namespace CalreVik.Front.BLL.Security.ForgotPassword
{
    /// <summary>
    ///     Service to request a password oblivion
    /// </summary>
    public interface IRequestForgotPasswordService
    {
        /// <summary>
        ///     function to request a forgot password email to send
        /// </summary>
        /// <param name="login">User login</param>
        /// <param name="email">User email</param>
        /// <returns>the result about success of the request</returns>
        UserPasswordForgotResult RequestForgotPasswordFunction(string login, string email);
    }
}
