/*
 * Holds the fields of a password reset form, which MVC validates from the attributes when the form
 * is bound. The class implements IUserPasswordResetInfos, so the bound object can be passed
 * straight to the password reset logic.
 */
using CalreVik.Front.BLL.Password;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Models.Account
{
    public class ResetPasswordViewModel : IUserPasswordResetInfos
    {
        /// <summary>
        /// Email must pass both the built-in EmailAddress check and this pattern. The pattern also
        /// rejects a local part that starts or ends with a dot or has two dots in a row.
        /// </summary>
        [Required, EmailAddress]
        [LocalizedRegularExpression(@"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|([-a-z0-9!#$'*+/=?^_`{}~]|(?<!\.)\.)*)(?<!\.)@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$", "Generic.Errors", "InvalidEmail")]
        public string Email { get; set; }
        [Required]
        public string Login { get; set; }
        [DataType(DataType.Password)]
        [LocalizedRequired("UI.LoginPage", "ErrorPasswordMandatory")]
        [LocalizedDisplayName("Generic.Labels", "PasswordPlaceholder")]
        public string OldPassword { get; set; }
        /// <summary>
        /// Password must be 6 to 100 characters, and it carries two required checks, one plain and
        /// one localized.
        /// </summary>
        [Required]
        [LocalizedStringLength(100, "Generic.Errors", "InvalidMinMaxLength", MinimumLength = 6)]
        [DataType(DataType.Password)]
        [LocalizedRequired("UIUserProfile", "ErrorNewPasswordMandatory")]
        [LocalizedDisplayName("UIUserProfile", "newPasswordLabel")]
        public string Password { get; set; }

        /// <summary>
        /// ConfirmPassword must equal Password, or the localized compare error is shown.
        /// </summary>
        [DataType(DataType.Password)]
        [LocalizedCompare(nameof(Password), "UI.LoginPage", "comparePassword")]
        [LocalizedRequired("UIUserProfile", "ErrorNewPasswordConfirmationMandatory")]
        [LocalizedDisplayName("UIUserProfile", "passwordConfirmationLabel")]
        public string ConfirmPassword { get; set; }
        public string Code{ get; set; }
    }
}
