/*
 * Defines the password reset outcomes and the contract that resets a user's password for an acting
 * user, or finds a user by login and email.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Globalization.Attributes;
using CalreVik.Contracts.Constants;

namespace CalreVik.Front.BLL.Password
{
    /// <summary>
    /// Only four members carry a localized description; SomethingWentWrong, value 0, is the
    /// default.
    /// </summary>
    public enum PasswordResetResultEnum
    {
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
        InvalidConfirmation,
    }

    public interface IUserPasswordResetService
    {
        /// <summary>
        /// The acting user id is passed apart from the target user, so the two may differ.
        /// </summary>
        UserPasswordResetResult ResetPassword(
            IUserPasswordResetInfos passwordResetInfos,
            User userToResetPassword,
            long actingUserId
        );

        UserPasswordResetResult GetUserByLoginAndEmail(string login, string email);
    }


}
