/*
 * Reconciles a user's saved startup roles, startup domain and portal domains with the (role,
 * domain) pairs the user holds now, then passes the result to the navigation context with the time
 * zone and start page settings. InitializeContextForUser reads the user's rights and setting rows
 * once, at the start. It filters the stored choices against those rights and saves the trimmed
 * lists. Settings that no longer fit are physically deleted. When no startup roles are stored, it
 * deletes all three startup settings and asks the security service for default rights instead. Its
 * only output is the final Set call on the navigation context manager.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.Extensions;
using NLog;
using System.Diagnostics.CodeAnalysis;
// ReSharper disable InconsistentNaming

namespace CalreVik.Front.BLL.Authentication
{
    /// <summary>
    /// Service that manages the recovery of user-related contextual information (rights, preferences, sessions etc.).
    /// </summary>
    [SuppressMessage("Blocker Code Smell", "S2933:Fields that are only assigned in the constructor should be \"readonly\"", Justification = "<En attente>")]
    public class UserContextManager : IUserContextManager
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IUserSecurityService _userSecurityService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IUserSettingService _userSettingService;
        private readonly ISettingDefinitionService _settingDefinitionService;
        private readonly IDomainService _domainService;
        private readonly ISettingUsageService _settingUsageService;

        public UserContextManager(IUserSecurityService userSecurityService, INavigationContextManager navigationContextManager, 
            IUserSettingService userSettingService, ISettingDefinitionService settingDefinitionService, IDomainService domainService, ISettingUsageService settingUsageService)
        {
            _userSecurityService = userSecurityService;
            _navigationContextManager = navigationContextManager;
            _userSettingService = userSettingService;
            _settingDefinitionService = settingDefinitionService;
            _domainService = domainService;
            _settingUsageService = settingUsageService;
        }

        /// <summary>
        /// Startup values are read from user.UserSettings, while the rows changed or deleted come
        /// from the userSettings list loaded below. Both must describe the same user.
        /// </summary>
        public void InitializeContextForUser(User user)
        {
            // Retrieve all (role, domain) couples for which user has rights.
            var allRolesDomains = _userSecurityService.GetOwnedRoleAndDomains(user).ToList();

            // This list is loaded once. It is the source of every row saved or deleted here and of
            // the time zone and start page values read at the end.
            var userSettings = _userSettingService.GetForUser(user.Id);

            // Get and check startup parameters
            long? startupDomainId = user.UserSettings.StartupDomain;
            IEnumerable<long> startupPortalDomainIds = user.UserSettings.StartupPortalDomainIds; // enregistré uniquement si l'utilisateur a des rattachements à des entités portail et si le domaine de départ est de type portal.
            IEnumerable<long> startupRoleIds = user.UserSettings.StartupRoles;

            if (startupRoleIds.Any())
            {
                // Keeps a stored role only if at least one (role, domain) pair carries it.
                // Example: stored roles 3,7,9 with rights on 3 and 9 gives [3,9]. The count 2 is
                // below 3, so the setting is rewritten as "3,9".
                var startupRolesFilteredWithExistingRights = startupRoleIds.Where(r => allRolesDomains.Any(rd => rd.RoleId == r)).ToList();
                if (startupRolesFilteredWithExistingRights.Count < startupRoleIds.Count())
                {
                    Logger.Warn($"The user {user.Id} has lost some rights since his last connection, so we remove the inaccessible roles from the parameter");
                    var settingStartupRoleIds = userSettings.FirstOrDefault(us => us.SettingKey == "Usr_SelectedStartupRoles" && user.Id == us.UserId);
                    // The filtered list is saved before the fallback below. The stored setting
                    // keeps only the surviving roles even when the in-memory list is replaced.
                    settingStartupRoleIds.SettingRawValue = String.Join(',', startupRolesFilteredWithExistingRights);
                    _userSettingService.Save(settingStartupRoleIds);

                    // J'utilise le résultat du filtrage des roles pour obtenir les domaines pour lesquels il a des droits (il arrive qu'il n'ait plus de droits sur aucun des domaines précédemment sélectionnés)
                    if (!startupRolesFilteredWithExistingRights.Any())
                    {
                        // When no stored role survives, every role the user holds is used for this
                        // session. This fallback is not saved.
                        startupRolesFilteredWithExistingRights = allRolesDomains.SelectRoleIds().ToList();
                    }
                }

                startupRoleIds = startupRolesFilteredWithExistingRights;

                // Now checking domain
                if (allRolesDomains.All(rd => rd.DomainId != startupDomainId))
                {
                    // Picks the domain of the first pair whose role is among the kept roles. First
                    // throws if no pair matches.
                    startupDomainId = allRolesDomains.First(rd => startupRolesFilteredWithExistingRights.Contains(rd.RoleId.Value)).DomainId;
                    Logger.Warn($"The user {user.Id} no longer has rights to the default domain, so we remove this parameter");
                    // The startup domain setting is deleted rather than rewritten, so the
                    // replacement domain applies only to this session.
                    var settingSelectedStartupDomain = userSettings.Where(us => us.SettingKey == "Usr_SelectedStartupDomain" && user.Id == us.UserId).ToList();
                    _userSettingService.DeleteListPhysical(settingSelectedStartupDomain);
                }

                // Checking portalDomains
                if (startupPortalDomainIds.Any())
                {
                    // A portal domain survives only if some pair links it to one of the kept
                    // roles, not just to any role. Example: stored 10,20 with pairs (3,10) and
                    // (5,20) and kept roles [3] gives [10].
                    var startupPortalDomainIdsFilteredWithExisting = startupPortalDomainIds.Where(d => allRolesDomains.Any(rd => rd.DomainId == d && startupRolesFilteredWithExistingRights.Contains(rd.RoleId!.Value))).ToList();
                    if (startupPortalDomainIdsFilteredWithExisting.Count < startupPortalDomainIds.Count())
                    {
                        Logger.Warn($"The user {user.Id} has lost some rights since his last connection, so we remove the inaccessible domains from the parameter");
                        var settingSelectedPortalStartupDomains = userSettings.FirstOrDefault(us => us.SettingKey == "Usr_SelectedPortalStartupDomains" && user.Id == us.UserId);
                        settingSelectedPortalStartupDomains.SettingRawValue = String.Join(',', startupPortalDomainIdsFilteredWithExisting);
                        _userSettingService.Save(settingSelectedPortalStartupDomains);
                    }

                    // J'utilise le résultat du filtrage des roles pour obtenir les domaines pour lesquels il a des droits (il arrive qu'il n'ait plus de droits sur aucun des domaines précédemment sélectionnés)
                    if (!startupPortalDomainIdsFilteredWithExisting.Any())
                    {
                        // If nothing survives, all distinct domains reachable through the kept
                        // roles are used. This fallback is not saved.
                        startupPortalDomainIdsFilteredWithExisting = allRolesDomains.Where(rd => startupRolesFilteredWithExistingRights.Contains(rd.RoleId!.Value)).Select(rd => rd.DomainId!.Value).Distinct().ToList();
                    }

                    startupPortalDomainIds = startupPortalDomainIdsFilteredWithExisting;
                }
                else
                {
                    // With no stored portal domains, the list is derived the same way from the
                    // kept roles.
                    startupPortalDomainIds = allRolesDomains.Where(rd => startupRolesFilteredWithExistingRights.Contains(rd.RoleId!.Value)).Select(rd => rd.DomainId!.Value).Distinct().ToList();
                }
            }
            else
            {
                Logger.Warn($"The default roles has been deleted, we will delete the default roles and domains for the user {user.Id}");
                // All three startup settings are removed together, so no partial startup choice
                // remains stored.
                var settingsStartUp = userSettings.Where(us => (us.SettingKey == "Usr_SelectedStartupDomain" || us.SettingKey == "Usr_SelectedStartupRoles" || us.SettingKey == "Usr_SelectedPortalStartupDomains") && user.Id == us.UserId).ToList();
                _userSettingService.DeleteListPhysical(settingsStartUp);
                // Clears the in-memory startup values on the user entity as well, so they match
                // the deleted rows.
                user.UserSettings.ResetStartUpRights();//reset user's value
                var startupRights = _userSecurityService.GetDefaultStartupRightsForUser(user);
                startupDomainId = startupRights.Domain.Id; // Here GetDefaultStartupRights garantees that we will have a valid domainId (we need to return inited domain and role in this case)
                startupRoleIds = startupRights.RoleIds;
                startupPortalDomainIds = startupRights.PortalDomainIds;
            }

            var startupDomain = _domainService.GetById(startupDomainId.GetValueOrThrow($"Startup domain for user with id {user.Id} was not found"), true, false);

            //Get tite of others business parameters
            var usage = _settingUsageService.GetUserSettingsUsage();
            // Each setting definition is looked up by key within the user-settings usage. It is
            // then matched by definition id against the loaded rows. A user without such a row
            // yields null, which reaches Set as a null value.
            var settingDefinitionTimeZone =
                this._settingDefinitionService.GetByKey("Usr_SelectedTimeZone", usage);
            var currentUserTimeZone =
                userSettings.FirstOrDefault(f => f.SettingDefinitionId == settingDefinitionTimeZone.Id);
            var roles = startupRoleIds;
            // roles is the whole startup set, and rolesForDomain keeps only roles paired with the
            // startup domain. Example: roles [3,9], pairs (3,D1) and (9,D2), startup domain D1
            // gives rolesForDomain [3].
            var rolesForDomain = startupRoleIds.Intersect(allRolesDomains.Where(rd => rd.DomainId == startupDomain.Id).SelectRoleIds());
            var settingDefinitionDefaultStartPage = this._settingDefinitionService.GetByKey(
                "Usr_SelectedStartPage", usage);
            var defaultStartPage = userSettings.FirstOrDefault(f => f.SettingDefinitionId == settingDefinitionDefaultStartPage.Id);
            var settingDefinitionDefaultStartPageParameter = this._settingDefinitionService.GetByKey(
                "Usr_SelectedStartPageParameter", usage);
            var defaultStartPageParameter =
                userSettings.FirstOrDefault(f =>
                    f.SettingDefinitionId == settingDefinitionDefaultStartPageParameter.Id);

            // The start page is converted to a long, while the time zone and start page parameter
            // pass as raw strings.
            _navigationContextManager.Set(user, user.DefaultLanguage, startupDomain, roles, rolesForDomain, startupPortalDomainIds, currentUserTimeZone?.SettingRawValue, defaultStartPage?.GetValueAs<long>(), defaultStartPageParameter?.SettingRawValue);
        }
    }
}
