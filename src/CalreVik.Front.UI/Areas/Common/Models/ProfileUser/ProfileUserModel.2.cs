/*
 * Builds the profile page model from a user's stored data and default settings. LoadUser copies
 * the identity fields and appends the active role names. It then fills LoggedUserActions with the
 * default language, the default domain and two comma-separated id lists: default roles and portal
 * default domains. Each settings argument may be null, and then its part is skipped.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.Front.UI.Models.Shared;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Common.Models.ProfileUser
{
    public class ProfileUserModel
    {
        public ProfileUserModel()
        {
            ActiveRoles = new List<string>();
            LoggedUserActions = new LoggedUserActionsViewModel();
        }

        public long Id { get; set; }

        ///<see cref="IUserInfos.Login"/>
        public string Login { get; set; }

        ///<see cref="IUserInfos.LastName"/>
        public string LastName { get; set; }

        ///<see cref="IUserInfos.FirstName"/>
        public string FirstName { get; set; }

        ///<see cref="IUserInfos.Email"/>
        public string Email { get; set; }

        public string Language { get; set; }

        public string ImagePath { get; set; }

        public List<string> ActiveRoles { get; set; }

        public LoggedUserActionsViewModel LoggedUserActions { get; set; }

        public IEnumerable<IFormFile> UserPicture { get; set; }

        public void LoadUser(IUserExtendedInfos user, List<string> rolesNameActive, UserSetting defaultDomainSettings, UserSetting defaultRoleSettings, UserSetting defaultPortalDomainsSettings, string imagePath)
        {
            // A user without an id yields 0, and a missing default language leaves Language null.
            Id = user.Id.GetValueOrDefault();
            Login = user.Login;
            LastName = user.LastName;
            FirstName = user.FirstName;
            Email = user.Email;
            ImagePath = imagePath;
            Language = user.DefaultLanguage?.NativeName;
            // Appends, so a second LoadUser call repeats the roles.
            ActiveRoles.AddRange(rolesNameActive);
            LoggedUserActions.DefaultLanguageId = user.DefaultLanguageId;

            // SelectDefaultDomainId is overwritten only when a default domain setting exists;
            // otherwise it keeps whatever LoggedUserActions started with.
            if (defaultDomainSettings != null)
                LoggedUserActions.SelectDefaultDomainId = defaultDomainSettings.GetValueAs<long>();

            if (defaultRoleSettings != null)
            {
                var stringValueRoleSettings = defaultRoleSettings.GetStringValue();
                if (!string.IsNullOrEmpty(stringValueRoleSettings))
                {
                    // The setting holds ids as text: "3,7" adds 3 and 7, while "5" takes the
                    // single-value branch and adds 5. An empty segment, as in "3,,7", makes
                    // Convert.ToInt64 throw FormatException, as does any non-numeric text.
                    if (stringValueRoleSettings.Contains(","))
                        foreach (var roleIds in stringValueRoleSettings.Split(','))
                        {
                            LoggedUserActions.DefaultRoles.Add(Convert.ToInt64(roleIds));
                        }
                    else
                    {
                        LoggedUserActions.DefaultRoles.Add(Convert.ToInt64(stringValueRoleSettings));
                    }
                }
            }

            if (defaultPortalDomainsSettings != null)
            {
                var stringValuePortalSettings = defaultPortalDomainsSettings.GetStringValue();
                if (!string.IsNullOrEmpty(stringValuePortalSettings))
                {
                    // Same parsing as the role ids; for example, "12,40" adds domains 12 and 40.
                    if (stringValuePortalSettings.Contains(","))
                    {
                        foreach (var defaultDomainIds in stringValuePortalSettings.Split(','))
                        {
                            LoggedUserActions.PortalDefaultDomains.Add(Convert.ToInt64(defaultDomainIds));
                        }
                    }
                    else
                    {
                        LoggedUserActions.PortalDefaultDomains.Add(Convert.ToInt64(stringValuePortalSettings));
                    }
                }
            }
        }
    }
}
