/*
 * Lists password reset outcomes; only four members carry a localized description, all in the
 * Enum.EnumUserRegistrationResult group.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.Front.BLL.Password
{
    /// <summary>
    /// Password reset result
    /// </summary>
    public enum PasswordResetResultEnum
    {
        /// <summary>
        /// SomethingWentWrong is declared first, so it is value 0 and thus the default of any unset
        /// field of this enum type.
        /// </summary>
        SomethingWentWrong,
        BadformedEmail,
        InvalidLogin,

        [LocalizedDescription("Enum.EnumUserRegistrationResult", "successPasswordUpdate")]
        PasswordUpdateSuccess,

        [LocalizedDescription("Enum.EnumUserRegistrationResult", "errorPasswordUpdate")]
        PasswordUpdateError,

        UserDosentExists,
        Success,
        AccountDisabled,

        [LocalizedDescription("Enum.EnumUserRegistrationResult", "wrongPassword")]
        WrongPassword,

        [LocalizedDescription("Enum.EnumUserRegistrationResult", "invalidPasswordConfirmation")]
        InvalidConfirmation
    }
}
