/*
 * Carries the sign-in form's login, password and remember-me choice, with one flag for each
 * external authentication provider that can be enabled.
 */
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Models.Account
{
    /// <summary>
    /// Sign-in form, with the activation flag of each external authentication provider.
    /// </summary>
    public class LoginViewModel
    {
        [Required]
        public string Login { get; set; }

        /// <summary>
        /// Password is required too, and its DataType marks it for masked password input.
        /// </summary>
        [Required]
        [DataType(DataType.Password)]
        public string Password { get; set; }

        public bool RememberMe { get; set; }

        public bool AzureAdAuthentificationEnabled { get; set; }

        public bool WindowsAuthenticationEnabled { get; set; }

        public bool AdfsAuthentificationEnabled { get; set; }

        public bool OpenIDAuthentificationEnabled { get; set; }
    }
}
