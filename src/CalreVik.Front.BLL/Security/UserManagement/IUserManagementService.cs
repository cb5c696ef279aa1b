/*
 * Declares the contract for user account operations and the codes that describe their outcomes.
 * The interface covers updating a user's default language, saving a user from registration
 * details, changing the account state of several users at once, and replacing or deleting a user's
 * pictures. Most members of the outcome enum carry a LocalizedDescription that names a resource
 * group and a key.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Globalization.Attributes;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Front.BLL.Enums;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Security.UserManagement
{
    public interface IUserManagementService
    {
        UserOperationResult UpdateDefaultLanguage(User user);
        UserOperationResult SaveUser(IUserRegistrationInfos registrationInfos, UserOperationParameters registrationParameters);
        /// <summary>
        /// Takes a list, so one call with one set of parameters applies the same state change to
        /// every user in it.
        /// </summary>
        UserOperationResult UpdateUsersAccountState(IList<User> users, UserOperationParameters registrationParameters);
        /// <summary>
        /// The acting user's id is passed apart from the target user's details, so the user making
        /// the change need not be the one whose picture is replaced.
        /// </summary>
        PictureUpdateResult UpdateUserPicture(IUserInfos userInfos, IMemoryFile picture, long actingUserId);
        /// <summary>
        /// Same signature as the deletion method on IUserPictureUpdateService.
        /// </summary>
        void DeleteUserPictures(IUserInfos userInfos);
    }

    /// <summary>
    /// Members have no explicit values, so they number from 0 in declaration order; reordering or
    /// inserting members shifts the numbers of those after them.
    /// </summary>
    public enum RegistrationResultEnum
    {
        /// <summary>
        /// The first argument is the shared resource group for this enum, and the second is the key
        /// for this member.
        /// </summary>
        [LocalizedDescription("Enum.EnumUserRegistrationResult", "insertUserSuccess")]
        InsertUserSuccess,

        [LocalizedDescription("Enum.EnumUserRegistrationResult", "updateUserSuccess")]
        UpdateUserSuccess,

        [LocalizedDescription("Enum.EnumUserRegistrationResult", "LoginAlreadyExists")]
        LoginAlreadyExists,

        EmailAlreadyExists,

        [LocalizedDescription("Enum.EnumUserRegistrationResult", "PasswordDoesNotMeetSecurityRules")]
        PasswordDoesNotMeetSecurityRules,

        LoginTooShort,

        [LocalizedDescription("Enum.EnumUserRegistrationResult", "BadformedEmail")]
        BadformedEmail,

        [LocalizedDescription("Enum.EnumUserRegistrationResult", "InvalidLoginMustBeEmailOrADUserName")]
        InvalidLoginMustBeEmailOrADUserName,

        [LocalizedDescription("Enum.EnumUserRegistrationResult", "updateUserAccountStateSuccess")]
        UpdateUserAccountStateSuccess,

        [LocalizedDescription("Enum.EnumUserRegistrationResult", "deleteAdminAccountError")]
        DeleteAdminAccountError,

        [LocalizedDescription("Enum.EnumUserRegistrationResult", "deleteOwnAccountError")]
        DeleteOwnAccountError,

        [LocalizedDescription("Enum.EnumUserRegistrationResult", "noOtherUsersWithSameSecurityFeatures")]
        NoOtherUsersWithSameSecurityFeatures,

        [LocalizedDescription("Enum.EnumUserRegistrationResult", "errorUpdateLangage")]
        ErrorUpdateLangage,

        [LocalizedDescription("Enum.EnumUserRegistrationResult", "successUpdateLanguage")]
        SuccessUpdateLanguage
    }
}
