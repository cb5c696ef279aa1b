using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.Front.BLL.Authentication
{
    /// <summary>
    /// Results of authentication attempt
    /// </summary>
    public enum AuthenticationResultEnum
    {
        /// <summary>
        /// Success
        /// </summary>
        [LocalizedDescription("Enum.AuthenticationResult", "Success")]
        Success,

        /// <summary>
        /// Account is disabled
        /// </summary>
        [LocalizedDescription("Enum.AuthenticationResult", "WrongCredentials")]
        AccountDisabled,

        /// <summary>
        /// Account is deleted
        /// </summary>
        [LocalizedDescription("Enum.AuthenticationResult", "WrongCredentials")]
        AccountDeleted,

        /// <summary>
        /// User has no rights
        /// </summary>
        [LocalizedDescription("Enum.AuthenticationResult", "NoRights")]
        NoRights,

        /// <summary>
        /// Wrong credentials
        /// </summary>
        [LocalizedDescription("Enum.AuthenticationResult", "WrongCredentials")]
        WrongCredentials,
    }
}
