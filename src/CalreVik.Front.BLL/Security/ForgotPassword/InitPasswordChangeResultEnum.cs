namespace CalreVik.Front.BLL.Security.ForgotPassword
{
    /// <summary>
    ///     Infomrations about the result of the service to init the password
    /// </summary>
    public enum InitPasswordChangeResultEnum
    {
        /// <summary>
        /// Outcome of checking a reset token and setting the new password.
        /// </summary>
        Error,

        TokentIsNotValid,

        Success,

        PasswordNotEqualConfirmPassword,

        AccountDisabled,

        UserDoesntExist,

        FormIsNotValid,

        /// <summary>
        /// TokenExpired is a separate value from TokentIsNotValid.
        /// </summary>
        TokenExpired
    }
}
