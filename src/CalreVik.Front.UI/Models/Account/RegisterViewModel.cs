/*
 * Carries the self-registration form and its data-annotation rules, which ASP.NET Core model
 * validation checks on binding; Languages fills the language choice and DefaultLanguageId receives
 * it.
 */
using CalreVik.BLL.Core.Entities.Users;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Models.Account
{
    /// <summary>
    /// Self-registration form; saved through IUserManagementService.SaveUser.
    /// </summary>
    public class RegisterViewModel : IUserRegistrationInfos
    {
        public long? Id { get; set; }

        public bool IsNew => !Id.HasValue;

        /// <summary>
        /// A new user's null Id prints as nothing, giving just "RegisterViewModel:".
        /// </summary>
        public string PrintableIdentifier => "RegisterViewModel:" + Id.ToString();

        [Required, EmailAddress]
        public string Email { get; set; }

        [Required]
        public string Login { get; set; }

        [Required]
        public string LastName { get; set; }

        [Required]
        public string FirstName { get; set; }

        public long? DefaultLanguageId { get; set; }

        public IEnumerable<SelectListItem> Languages { get; set; }

        [Required]
        [DataType(DataType.Password)]
        public string ClearPassword { get; set; }

        /// <summary>
        /// Compare checks equality with ClearPassword, so an empty confirmation fails whenever a
        /// password was typed, even without Required.
        /// </summary>
        [DataType(DataType.Password)]
        [Compare(nameof(ClearPassword))]
        public string ConfirmPassword { get; set; }

        public IUserRegistrationSettings UserSettings { get; set; }
    }
}
