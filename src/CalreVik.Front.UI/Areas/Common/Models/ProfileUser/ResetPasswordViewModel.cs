/*
 * Form model for changing a password. The new password and its confirmation are required, and the
 * new one must be 6 to 100 characters long. The current password has no required rule, and errors
 * and labels come from localized resources.
 */
using CalreVik.Front.BLL.Password;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Common.Models.ProfileUser;

public class ResetPasswordViewModel : IUserPasswordResetInfos
{
    [DataType(DataType.Password)]
    [LocalizedDisplayName("UIUserProfile", "currentPasswordLabel")]
    public string OldPassword { get; set; }

    [DataType(DataType.Password)]
    [LocalizedRequired("UIUserProfile", "ErrorNewPasswordMandatory")]
    [LocalizedStringLength(100, "Generic.Errors", "InvalidMinLength", MinimumLength = 6)]
    [LocalizedDisplayName("UIUserProfile", "newPasswordLabel")]
    public string Password { get; set; }

    [DataType(DataType.Password)]
    [LocalizedRequired("UIUserProfile", "ErrorNewPasswordConfirmationMandatory")]
    [LocalizedDisplayName("UIUserProfile", "passwordConfirmationLabel")]
    public string ConfirmPassword { get; set; }


    public bool AlreadyExistingPassword { get; set; }
}
