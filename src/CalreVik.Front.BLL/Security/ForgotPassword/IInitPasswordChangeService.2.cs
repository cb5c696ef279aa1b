namespace CalreVik.Front.BLL.Security.ForgotPassword
{
    /// <summary>
    ///     Service to change the user's password
    /// </summary>
    public interface IInitPasswordChangeService
    {
        /// <summary>
        ///     Function to check if the guid, and initialize all variables of the model if valid
        /// </summary>
        /// <param name="token">The token to check</param>
        /// <returns>The result of initialization</returns>
        InitPasswordChangeResult InitPassword(string token);

        /// <summary>
        ///     Function to change the user password if all is valid
        /// </summary>
        /// <param name="password">The new password</param>
        /// <param name="confirmPassword">The new password confirmed</param>
        /// <param name="initPasswordChangeResultIn">The model to change</param>
        /// <returns>The modified model and the result of initialization</returns>
        InitPasswordChangeResult UpdatePassword(string password, string confirmPassword,
            InitPasswordChangeResult initPasswordChangeResultIn);
    }
}
