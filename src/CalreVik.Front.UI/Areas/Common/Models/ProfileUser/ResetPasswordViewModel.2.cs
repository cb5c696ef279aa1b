/*
 * Form model for changing a password, validated through localized data annotations that take
 * resource group and key names.
 */
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.Password;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Common.Models.ProfileUser
{
    public class ResetPasswordViewModel : IUserPasswordResetInfos
    {
        [DataType(DataType.Password)]
        [LocalizedDisplayName("UIUserProfile", "currentPasswordLabel")]
        public string OldPassword { get; set; }

        /// <summary>
        /// The new password is required and must be 6 to 100 characters long, while OldPassword
        /// carries no required rule.
        /// </summary>
        [DataType(DataType.Password)]
        [LocalizedDisplayName("UIUserProfile", "newPasswordLabel")]
        [LocalizedRequired("UIUserProfile", "ErrorNewPasswordMandatory")]
        [LocalizedStringLength(100, "Generic.Errors", "InvalidMinLength", MinimumLength = 6)]
        public string Password { get; set; }

        /// <summary>
        /// Required, with its own localized error message.
        /// </summary>
        [DataType(DataType.Password)]
        [LocalizedDisplayName("UIUserProfile", "passwordConfirmationLabel")]
        [LocalizedRequired("UIUserProfile", "ErrorNewPasswordConfirmationMandatory")]
        public string ConfirmPassword { get; set; }

        public bool AlreadyExistingPassword { get; set; }
    }
}
