namespace CalreVik.Front.BLL.Authentication
{
    /// <summary>
    /// User authentication service
    /// </summary>
    public interface IUserAuthenticationService
    {
        /// <summary>
        /// Retrieve the user associated with the couple <paramref name="login"/> & <paramref name="password"/>
        /// </summary>
        /// <param name="login">User's login</param>
        /// <param name="password">User's password</param>
        /// <returns>User with result</returns>
        UserAuthenticationResult GetByLoginAndPassword(string login, string password);

        /// <summary>
        /// Retrieve the user associated with the <paramref name="userId"/>
        /// </summary>
        /// <param name="userId">User's identifier</param>
        /// <returns>User with result</returns>
        UserAuthenticationResult GetById(long userId);

        /// <summary>
        /// Retrieve the user associated with the <paramref name="preferredUsername"/>
        /// </summary>
        /// <param name="preferredUsername">user's preferred username</param>
        /// <returns>User with result</returns>
        UserAuthenticationResult GetByEmail(string preferredUsername);
    }
}
