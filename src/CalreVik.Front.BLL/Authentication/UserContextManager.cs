using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.Extensions;
using NLog;

namespace CalreVik.Front.BLL.Authentication;

/// <summary>
/// <see cref="IUserContextManager"/>
/// </summary>
public class UserContextManager : IUserContextManager
{
    private readonly IUserSecurityService _userSecurityService;
    private readonly INavigationContextManager _navigationContextManager;
    private readonly IUserSettingService _userSettingService;
    private readonly ISettingDefinitionService _settingDefinitionService;
    private readonly IDomainService _domainService;
    private readonly ISettingUsageService _settingUsageService;
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="userSecurityService"></param>
    /// <param name="navigationContextManager"></param>
    /// <param name="userSettingService"></param>
    /// <param name="settingDefinitionService"></param>
    /// <param name="domainService"></param>
    /// <param name="settingUsageService"></param>
    public UserContextManager(
        IUserSecurityService userSecurityService,
        INavigationContextManager navigationContextManager,
        IUserSettingService userSettingService, ISettingDefinitionService settingDefinitionService,
        IDomainService domainService, ISettingUsageService settingUsageService)
    {
        _userSecurityService = userSecurityService;
        _navigationContextManager = navigationContextManager;
        _userSettingService = userSettingService;
        _settingDefinitionService = settingDefinitionService;
        _domainService = domainService;
        _settingUsageService = settingUsageService;
    }

    /// <summary>
    /// <see cref="IUserContextManager.InitializeContextForUser"/>
    /// </summary>
    /// <param name="user"></param>
    public void InitializeContextForUser(IUserExtendedInfos user)
    {
        // Starts from the user's saved startup choices. ReloadRoleRightForUser instead keeps the
        // current domain and portal domains.
        long? activeDomainId = user.UserSettings.StartupDomain;
        IEnumerable<long> activePortalDomainIds = user.UserSettings.StartupPortalDomainIds;
        IEnumerable<long> activeRoles = user.UserSettings.StartupRoles;

        ReloadContextForUser(user, activeDomainId, activePortalDomainIds, activeRoles);
    }

    /// <summary>
    /// <see cref="IUserContextManager.ReloadRoleRightForUser"/>
    /// </summary>
    /// <param name="user"></param>
    /// <param name="activeRoles"></param>
    public void ReloadRoleRightForUser(IUserExtendedInfos user, IEnumerable<long> activeRoles)
    {
        long? activeDomainId = _navigationContextManager.ActiveDomain.Id;
        IEnumerable<long> activePortalDomainIds = _navigationContextManager.ActiveDomainsForPortal;

        ReloadContextForUser(user, activeDomainId, activePortalDomainIds, activeRoles);
    }

    /// <summary>
    /// Narrows the requested roles and domains to the rights the user still owns, rewrites or
    /// deletes stale saved choices, then sets the navigation context.
    /// </summary>
    private void ReloadContextForUser(IUserExtendedInfos user, long? activeDomainId, IEnumerable<long> activePortalDomainIds, IEnumerable<long> activeRoles)
    {
        //First, we load the roles-domain relationship for this user. From this, we find out whether his parameters need to be updated (if his rights have changed since his last connection).
        List<RoleAndDomain> allRolesDomains = _userSecurityService.GetOwnedRoleAndDomains(user).ToList();
        // Loaded once and never refreshed, so later lookups still see rows that were deleted or
        // rewritten above.
        List<UserSetting> userSettings = _userSettingService.GetForUser(user.Id);

        // An empty role list skips all filtering and falls back to the default rights.
        if (activeRoles.Any())
        {
            List<long> startupRolesFilteredWithExistingRights =
                activeRoles.Where(r => allRolesDomains.Any(rd => rd.RoleId == r))
                    .ToList();
            // For example, saved roles 3,5,8 where only 3 and 8 are still owned are rewritten as
            // "3,8".
            if (startupRolesFilteredWithExistingRights.Count < activeRoles.Count())
            {
                Logger.Warn($"The user {user.Id} has lost some rights since his last connection, so we remove the inaccessible roles from the parameter");
                UserSetting rolesSetting = userSettings.FirstOrDefault(us => us.SettingKey == "Usr_SelectedStartupRoles" && us.UserId == user.Id);
                if (rolesSetting != null)
                {
                    rolesSetting.SettingRawValue = string.Join(',', startupRolesFilteredWithExistingRights);
                    _userSettingService.Save(rolesSetting);
                }
                //if it's now empty, the default roles will be included later on in this method
                if (!startupRolesFilteredWithExistingRights.Any())
                {
                    //in theory we shouldn't have ever lost all our rights since we check it in the login. But it could have happened in the database for some reason.
                    //in that case we re-load all the roles into the startup role list
                    startupRolesFilteredWithExistingRights = allRolesDomains.SelectRoleIds().ToList();
                }
            }
            activeRoles = startupRolesFilteredWithExistingRights;

            //Check that we still have rights to this domain
            if (allRolesDomains.All(rd => rd.DomainId != activeDomainId))
            {
                //if not, we switch to the first domain we have access to in our roles
                activeDomainId = allRolesDomains.First(rd => startupRolesFilteredWithExistingRights.Contains(rd.RoleId.Value)).DomainId;
                Logger.Warn($"The user {user.Id} no longer has rights to the default domain, so we remove this parameter");
                // The saved startup domain is deleted rather than overwritten, so the replacement
                // domain applies only to this load.
                List<UserSetting> toDelete = userSettings.Where(us => us.SettingKey == "Usr_SelectedStartupDomain" && us.UserId == user.Id).ToList();
                _userSettingService.DeleteListPhysical(toDelete);
            }

            if (activePortalDomainIds.Any())
            {
                // A portal domain is kept only if one of the still-valid roles grants it, not just
                // any owned role.
                List<long> validActiveDomainsForPortal =
                    activePortalDomainIds.Where(d =>
                        allRolesDomains.Any(rd => rd.DomainId == d && startupRolesFilteredWithExistingRights.Contains(rd.RoleId.Value)))
                        .ToList();

                if (validActiveDomainsForPortal.Count < activePortalDomainIds.Count())
                {
                    Logger.Warn($"The user {user.Id} has lost some rights since his last connection, so we remove the inaccessible domains from the parameter");
                    UserSetting portalDomainSetting = userSettings.FirstOrDefault(us => us.SettingKey == "Usr_SelectedPortalStartupDomains" && us.UserId == user.Id);
                    if (portalDomainSetting != null)
                    {
                        portalDomainSetting.SettingRawValue = string.Join(',', validActiveDomainsForPortal);
                        _userSettingService.Save(portalDomainSetting);
                    }
                }
                //if it's now empty, the default domains will be included later on in this method
                if (!validActiveDomainsForPortal.Any())
                {
                    // This fallback is not saved. For example, role 3 on domains 10 and 11 plus
                    // role 8 on domain 11 gives 10,11.
                    validActiveDomainsForPortal = allRolesDomains.Where(rd => startupRolesFilteredWithExistingRights.Contains(rd.RoleId.Value)).Select(rd => rd.DomainId.Value).Distinct().ToList();
                }

                activePortalDomainIds = validActiveDomainsForPortal;
            }
            else
            {
                //no default portal domains set, uses all domains with the user current roles
                activePortalDomainIds = allRolesDomains.Where(rd => startupRolesFilteredWithExistingRights.Contains(rd.RoleId.Value))
                    .Select(rd => rd.DomainId.Value)
                    .Distinct()
                    .ToList();
            }
        }
        else
        {
            // Deletes the saved domain, role and portal choices and continues with the default
            // rights.
            Logger.Warn($"The default roles has been deleted, we will delete the default roles and domains for the user {user.Id}");
            ResetDefaultRights(user, userSettings, ref activeDomainId, ref activeRoles, ref activePortalDomainIds);
        }

        // Throws if no domain id was found, so the context is never built without a startup
        // domain.
        Domain startupDomain = _domainService.GetById(activeDomainId.GetValueOrThrow($"Startup domain for user with id {user.Id} was not found"), true, false);
        //load parameters for the front
        SettingUsage settingUsageUser = _settingUsageService.GetUserSettingsUsage();
        ISettingDefinition settingDefinitionTimeZone = _settingDefinitionService.GetByKey("Usr_SelectedTimeZone", settingUsageUser);
        // Matched by setting definition id. A missing time zone is passed on as null.
        UserSetting timeZoneSetting = userSettings.FirstOrDefault(f => f.SettingDefinitionId == settingDefinitionTimeZone.Id);

        //The roles selected are only the valid roles for user
        IEnumerable<long> validStartupRoles = activeRoles;
        // These are the active roles that hold the startup domain. For example, roles 3 and 8,
        // where only 8 is paired with the startup domain, give 8.
        IEnumerable<long> validDomainForRole = activeRoles.Intersect(allRolesDomains.Where(rd => rd.DomainId == startupDomain.Id).SelectRoleIds());
        //if the domain doesn't have any valid roles, if we reset default for the both domain and role
        if (validDomainForRole == null || !validDomainForRole.Any())
        {
            Logger.Warn($"The roles for user don't contains the defaults roles selected, we will delete the default roles and domains for the user {user.Id}");
            // After this second reset the result is used as is, with no further check.
            ResetDefaultRights(user, userSettings, ref activeDomainId, ref activeRoles, ref activePortalDomainIds);
            startupDomain = _domainService.GetById(activeDomainId.GetValueOrThrow($"Startup domain for user with id {user.Id} was not found"), true, false);
            validStartupRoles = activeRoles;
            validDomainForRole = activeRoles.Intersect(allRolesDomains.Where(rd => rd.DomainId == startupDomain.Id).SelectRoleIds());
        }

        ISettingDefinition settingDefinitionDefaultStartPage = _settingDefinitionService.GetByKey("Usr_SelectedStartPage", settingUsageUser);
        UserSetting startPageSetting = userSettings.FirstOrDefault(f => f.SettingDefinitionId == settingDefinitionDefaultStartPage.Id);

        ISettingDefinition settingDefinitionDefaultStartPageParameter = _settingDefinitionService.GetByKey("Usr_SelectedStartPageParameter", settingUsageUser);
        UserSetting startPageParameterSetting = userSettings.FirstOrDefault(f => f.SettingDefinitionId == settingDefinitionDefaultStartPageParameter.Id);

        // Uses the full valid role list, not only the roles on the startup domain.
        List<long> idsRolesWithMarketplaceAccess = _userSecurityService.GetDomainIdsWithMarketplaceAccess(validStartupRoles, allRolesDomains);
        _navigationContextManager.Set(user, user.DefaultLanguage, startupDomain, validStartupRoles, validDomainForRole, activePortalDomainIds,
            idsRolesWithMarketplaceAccess, timeZoneSetting?.SettingRawValue, startPageSetting?.GetValueAs<long>(), startPageParameterSetting?.SettingRawValue);

    }

    /// <summary>
    /// Reset the default rights for the user from the database parameters (users droits and domains)
    /// </summary>
    private void ResetDefaultRights(IUserExtendedInfos user, List<UserSetting> userSettings, ref long? startupDomainId, ref IEnumerable<long> startupRoles, ref IEnumerable<long> startupPortalDomainIds)
    {
        // Rows are deleted physically and only for this user, so the next load starts from the
        // defaults.
        List<UserSetting> settingsToDelete = userSettings.Where(us => (us.SettingKey == "Usr_SelectedStartupDomain" ||
                                                                        us.SettingKey == "Usr_SelectedStartupRoles" ||
                                                                        us.SettingKey == "Usr_SelectedPortalStartupDomains") && us.UserId == user.Id).ToList();
        _userSettingService.DeleteListPhysical(settingsToDelete);

        //Resetting the user object and retriving the default settings
        user.UserSettings.ResetStartUpRights();
        // The ref parameters are replaced, so the caller continues with the defaults instead of
        // the rejected values.
        StartUpRights defaultRights = _userSecurityService.GetDefaultStartupRightsForUser(user);
        startupDomainId = defaultRights.Domain.Id;
        startupRoles = defaultRights.RoleIds;
        startupPortalDomainIds = defaultRights.PortalDomainIds;
    }
}
