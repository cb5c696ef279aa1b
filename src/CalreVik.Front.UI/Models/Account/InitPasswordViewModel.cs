using CalreVik.Front.BLL.Security.ForgotPassword;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Models.Account
{
    /// <summary>
    /// New-password form opened from the emailed link; the token and user id travel in hidden fields.
    /// </summary>
    public class InitPasswordViewModel
    {
        public string UserToken { get; set; }

        public long? UserId { get; set; }

        [Required]
        [DataType(DataType.Password)]
        public string Password { get; set; }

        [Required]
        [DataType(DataType.Password)]
        public string ConfirmPassword { get; set; }

        public InitPasswordChangeResultEnum? InitPasswordChangeResult { get; set; }

        public bool IsInError { get; set; } = true;

        public bool FormVisible { get; set; }

        /// <summary>
        /// Takes the outcome and user that the service returned; the token stays the link's, which the service's
        /// result does not carry.
        /// </summary>
        public void Load(InitPasswordChangeResult result)
        {
            InitPasswordChangeResult = result.Result;
            UserId = result.UserId;
            UserToken = result.TokenUser ?? UserToken;
        }
    }
}
