/*
 * Registration settings for a user: an optional startup domain identifier and the startup role
 * identifiers, which nothing here initializes.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.Administration.Models.Users
{
    public class UserSettingsViewModel : IUserRegistrationSettings
    {
        [LocalizedDisplayName("UI.Administration.UsersAction", "labelForStartupDomain")]
        public long? StartupDomain { get; set; }

        public IEnumerable<long> StartupRoles { get; set; }
    }
}
