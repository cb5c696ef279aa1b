/*
 * Builds the profile view of a user. LoadUserIdentity copies identity fields and selects the card
 * display. LoadUser builds on it for the signed-in user: it switches to the own-profile display,
 * adds the active roles, and turns three optional user settings into a default domain id and lists
 * of default role and portal domain ids on LoggedUserActions. The constructor creates the roles
 * list and LoggedUserActions, and both load methods write into them.
 */
using Microsoft.AspNetCore.Http;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Models.Shared;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models.ProfileUser;

public class ProfileUserModel : CalreVikViewModelBase
{
    public ProfileUserModel()
    {
        ActiveRoles = new List<string>();
        LoggedUserActions = new LoggedUserActionsViewModel();
    }
    public long Id { get; set; }

    public string Login { get; set; }

    public string LastName { get; set; }

    public string FirstName { get; set; }

    public string Email { get; set; }

    public string Language { get; set; }

    public List<string> ActiveRoles { get; set; }

    public LoggedUserActionsViewModel LoggedUserActions { get; set; }

    public ProfilUserDisplayModeEnum DisplayMode { get; set; }

    /// <summary>
    /// Holds the files posted from the form for the profile picture; neither load method sets it.
    /// </summary>
    public IEnumerable<IFormFile> UserPicture { get; set; }
    /// <summary>
    /// Load connected user identity
    /// </summary>
    /// <param name="user"></param>
    public void LoadUserIdentity(IUserExtendedInfos user)
    {
        // A user without an id yields 0 here, and a missing default language leaves Language null.
        Id = user.Id.GetValueOrDefault();
        Login = user.Login;
        LastName = user.LastName;
        FirstName = user.FirstName;
        Email = user.Email;
        Language = user.DefaultLanguage?.NativeName;
        LoggedUserActions.DefaultLanguageId = user.DefaultLanguageId;
        DisplayMode = ProfilUserDisplayModeEnum.Card;
    }

    /// <summary>
    /// Load logged user informations
    /// </summary>
    /// <param name="user">user from database</param>
    /// <param name="rolesNameActive">actives roles</param>
    /// <param name="defaultDomainSettings">default user's domain setting</param>
    /// <param name="defaultRoleSettings">default user's roles setting</param>
    /// <param name="defaultPortalDomainsSettings">default user's domains setting</param>
    public void LoadUser(
        IUserExtendedInfos user,
        List<string> rolesNameActive,
        UserSetting defaultDomainSettings,
        UserSetting defaultRoleSettings,
        UserSetting defaultPortalDomainsSettings)
    {
        // Must come first, because LoadUserIdentity sets DisplayMode to Card and the next line
        // overrides it.
        LoadUserIdentity(user);
        DisplayMode = ProfilUserDisplayModeEnum.Myself;
        // Roles are appended, not replaced, so a second LoadUser call repeats them, and a null
        // list makes AddRange throw.
        ActiveRoles.AddRange(rolesNameActive);

        if (defaultDomainSettings != null)
        {
            // A null setting leaves the default domain id untouched; a present one is read as a
            // long.
            LoggedUserActions.SelectDefaultDomainId = defaultDomainSettings.GetValueAs<long>();
        }

        if (defaultRoleSettings != null)
        {
            // The value is a comma-separated id list, so "3,5" adds 3 then 5 to DefaultRoles and
            // "7" adds only 7. Each piece must parse as a long or Convert.ToInt64 throws, and a
            // null or empty value adds nothing.
            string roles = defaultRoleSettings.GetStringValue();
            if (!string.IsNullOrEmpty(roles))
            {
                if (roles.Contains(","))
                {
                    var roleId = roles.Split(',');
                    foreach (var roleid in roleId)
                    {
                        LoggedUserActions.DefaultRoles.Add(System.Convert.ToInt64(roleid));
                    }
                }
                else
                {
                    LoggedUserActions.DefaultRoles.Add(System.Convert.ToInt64(roles));
                }
            }
        }

        if (defaultPortalDomainsSettings != null)
        {
            // This is parsed the same way as the role list, so "12,40" adds 12 and 40 to
            // PortalDefaultDomains.
            string portalDomains = defaultPortalDomainsSettings.GetStringValue();
            if (!string.IsNullOrEmpty(portalDomains))
            {
                if (portalDomains.Contains(","))
                {
                    var domainIds = portalDomains.Split(',');
                    foreach (var domainId in domainIds)
                    {
                        LoggedUserActions.PortalDefaultDomains.Add(System.Convert.ToInt64(domainId));
                    }
                }
                else
                {
                    LoggedUserActions.PortalDefaultDomains.Add(System.Convert.ToInt64(portalDomains));
                }
            }
        }
    }
}
