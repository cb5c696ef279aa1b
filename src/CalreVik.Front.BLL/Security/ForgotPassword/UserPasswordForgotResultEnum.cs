namespace CalreVik.Front.BLL.Security.ForgotPassword
{
    /// <summary>
    ///     User password forgot result class
    /// </summary>
    public enum UserPasswordForgotResultEnum
    {
        /// <summary>
        /// Outcome of a forgotten-password request; the order sets the integer values.
        /// </summary>
        SomethingWentWrong,
        BadformedEmail,
        InvalidLogin,

        PasswordUpdated,

        UserDoesntExist,
        Success,
        AccountDisabled
    }
}
