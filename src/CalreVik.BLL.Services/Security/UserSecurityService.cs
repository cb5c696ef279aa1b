/*
 * Works out what a user may do from the roles they hold in each domain, either directly or through
 * user groups and the groups those inherit from. GetOwnedRoleAndDomains is the base: it reloads
 * the user, merges direct and group role/domain pairs, then drops duplicates and invalid pairs,
 * and most user-level methods start from its result. Role ids are then mapped to application
 * features through role-feature links, and to metadata rights through role-metadata links filtered
 * by visible field category and read right. GetUserRights bundles these results, and
 * GetDefaultStartupRightsForUser picks a startup domain and roles from user settings. A few
 * methods read a prebuilt navigation rights cache instead, and one runs a stored procedure to list
 * users.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Domains.Associations;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.StoredProcedureExecution;
using CalreVik.Framework.Consts;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.StoredProcedure;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using NLog;

namespace CalreVik.BLL.Services.Security
{
    /// <summary>
    ///     This service is used for computing user rights, through its groups, roles, domain
    /// </summary>
    public class UserSecurityService : IUserSecurityService
    {
        #region Attributes

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IDomainService _domainService;
        private readonly IDomainInDomainGroupService _domainInDomainGroupService;
        private readonly IUserGroupService _userGroupService;
        private readonly IUserGroupInUserGroupService _userGroupInUserGroupService;
        private readonly IApplicationFeatureService _applicationFeatureService;
        private readonly IUserGroupRoleService _userGroupRoleService;
        private readonly IRoleService _roleService;
        private readonly IRoleRightFeatureService _roleRightFeatureService;
        private readonly IRoleRightMetadataService _roleRightMetadataService;
        private readonly IUserService _userService;
        private readonly IUserRoleService _userRoleService;
        /// <summary>
        /// Supplies the DbContext instance handed to the stored procedure call in
        /// GetAllUsersForRoleDomainUsingTheUserGroups.
        /// </summary>
        private readonly CalreVikContextProvider _contextProvider;
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;
        private readonly IStoredProcedureExecutionHandlerService _storedProcedureExecutionHandlerService;
        private readonly IFieldCategoryService _fieldCategoryService;

        #endregion

        #region Constructors

        public UserSecurityService(IDomainService domainService, IDomainInDomainGroupService domainInDomainGroupService, IUserGroupService userGroupService, IUserGroupInUserGroupService userGroupInUserGroupService, IApplicationFeatureService applicationFeatureService, IUserGroupRoleService userGroupRoleService, IRoleService roleService, IRoleRightFeatureService roleRightFeatureService, IRoleRightMetadataService roleRightMetadataService, IUserService userService, IUserRoleService userRoleService, CalreVikContextProvider contextProvider, IApplicationSettingHelperService applicationSettingHelperService, IStoredProcedureExecutionHandlerService storedProcedureExecutionHandlerService, IFieldCategoryService fieldCategoryService)
        {
            _domainService = domainService;
            _domainInDomainGroupService = domainInDomainGroupService;
            _userGroupService = userGroupService;
            _userGroupInUserGroupService = userGroupInUserGroupService;
            _applicationFeatureService = applicationFeatureService;
            _userGroupRoleService = userGroupRoleService;
            _roleService = roleService;
            _roleRightFeatureService = roleRightFeatureService;
            _roleRightMetadataService = roleRightMetadataService;
            _userService = userService;
            _userRoleService = userRoleService;
            _contextProvider = contextProvider;
            _applicationSettingHelperService = applicationSettingHelperService;
            _storedProcedureExecutionHandlerService = storedProcedureExecutionHandlerService;
            _fieldCategoryService = fieldCategoryService;
        }

        #endregion

        /// <summary>
        /// Builds a groups-by-domains grid for the user, with one cell per pair. When a list is
        /// null, every group or every domain is loaded from its service. Empty lists give a
        /// zero-sized array.
        /// </summary>
        public UserSecurityMatrix GetMatrixForUser(User user, List<UserGroup> groups = null, List<Domain> domains = null)
        {
            if (groups == null)
            {
                groups = _userGroupService.GetAll().ToList();
            }
            if (domains == null)
            {
                domains = _domainService.GetAll().ToList();
            }
            // Cell [i, j] always holds groups[i] and domains[j], so rows and columns keep the
            // order of the lists passed in.
            var domainRoles = new UserGroupDomainRight[groups.Count, domains.Count];
            for (var i = 0; i < groups.Count; i++)
            {
                var group = groups[i];
                for (var j = 0; j < domains.Count; j++)
                {
                    var domain = domains[j];
                    domainRoles[i, j] = new UserGroupDomainRight(group, domain, user, UserHasDomainRight(user, group, domain));
                }
            }
            return new UserSecurityMatrix(groups, domains, user, domainRoles);
        }

        private bool UserHasDomainRight(User user, UserGroup group, Domain domain)
        {
            return false;
        }

        /// <summary>
        /// Stops at the first feature whose Is check matches. Because the feature query is lazy,
        /// features after that match are never loaded.
        /// </summary>
        public bool RolesHaveApplicationFeature(IEnumerable<long> roles, string featureName)
        {
            return GetAllowedApplicationFeatures(roles).Any(af => af.Is(featureName));
        }

        /// <summary>
        /// Null or empty input gives an empty list. Otherwise the query is lazy: it collects the
        /// links of every role, removes duplicate feature ids and resolves each id by GetById. The
        /// services are called again each time the result is enumerated. Example: roles 1 and 2
        /// both linked to feature 7 lead to a single lookup of 7.
        /// </summary>
        public IEnumerable<ApplicationFeature> GetAllowedApplicationFeatures(IEnumerable<long> roleIds)
        {
            if (roleIds == null || !roleIds.Any())
            {
                return new List<ApplicationFeature>();
            }
            return roleIds
                .SelectMany(r => _roleRightFeatureService.GetForRoleId(r))
                .Select(rrf => rrf.ApplicationFeatureId)
                .Distinct()
                .Select(af => _applicationFeatureService.GetById(af));
        }

        /// <summary>
        /// Yields one entry per owned (domain, role) pair whose role is in roleIds, times each
        /// feature of that role. roleIds must not be null. Example: role 3 held in domains 10 and
        /// 11, with features 5 and 6, gives four entries.
        /// </summary>
        public IEnumerable<DomainRoleApplicationFeature> GetAllDomainRoleApplicationFeatures(IEnumerable<long> roleIds, IUserExtendedInfos user)
        {
            var res = new List<DomainRoleApplicationFeature>();

            foreach (var userRole in GetOwnedRoleAndDomains(user).Where(ur => roleIds.Contains(ur.RoleId.Value)).DistinctBy(ur => new { ur.DomainId, ur.RoleId }))
            {
                var rrfs = _roleRightFeatureService.GetForRoleId(userRole.RoleId.Value);
                res.AddRange(rrfs.Select(rrf => new DomainRoleApplicationFeature
                {
                    ApplicationFeatureId = rrf.ApplicationFeatureId,
                    RoleId = userRole.RoleId,
                    DomainId = userRole.DomainId
                }));
            }
            return res;
        }

        /// <summary>
        /// An unknown feature key throws MissingElementException instead of returning false. A null
        /// domainId matches only cached entries whose DomainId is also null, because of lifted
        /// nullable equality.
        /// </summary>
        public bool CheckUserAccessForApplicationFeature(string featureKey, long? domainId, INavigationRightsCache navigationRights)
        {
            var feature = _applicationFeatureService.GetByInternalName(featureKey);
            if (feature == null)
            {
                throw new MissingElementException(featureKey, typeof(ApplicationFeature));
            }
            return navigationRights.UserDomainRoleApplicationFeature.Any(
                draf => draf.ApplicationFeatureId == feature.Id && draf.DomainId == domainId);
        }

        /// <summary>
        /// Resolves features exactly as GetAllowedApplicationFeatures does: null or empty input
        /// gives an empty list, and the lazy lookup has duplicate feature ids removed.
        /// </summary>
        public IEnumerable<ApplicationFeature> GetRoleApplicationFeatures(IEnumerable<long> roleIds)
        {
            if (roleIds == null || !roleIds.Any())
            {
                return new List<ApplicationFeature>();
            }
            return roleIds
                .SelectMany(r => _roleRightFeatureService.GetForRoleId(r))
                .Select(rrf => rrf.ApplicationFeatureId)
                .Distinct()
                .Select(af => _applicationFeatureService.GetById(af));
        }

        /// <summary>
        /// Flattens the metadata rights of every role without removing duplicates, so the same
        /// metadata type can appear once per role. The filters are deferred and run only when the
        /// result is enumerated. With the category filter on, a right with a null FieldCategoryId
        /// throws.
        /// </summary>
        public IEnumerable<RoleRightMetadata> GetAllMetadataRightsForRoles(IEnumerable<long> roleIds, bool requireAtLeastReadRight = true, bool excludeInvisibleFieldCategory = true)
        {
            if (roleIds == null || !roleIds.Any())
            {
                return new List<RoleRightMetadata>();
            }
            IEnumerable<RoleRightMetadata> res = roleIds.SelectMany(r => _roleRightMetadataService.GetForRoleId(r));

            if (excludeInvisibleFieldCategory)
            {
                // exclude all right on metadatas which are invisible
                var visibleFieldCategoryIds = _fieldCategoryService.GetAll().Where(fc => fc.IsVisible).Select(fc => fc.Id);
                res = res.Where(rrm => visibleFieldCategoryIds.Contains(rrm.FieldCategoryId.Value));
            }

            if (requireAtLeastReadRight)
            {
                res = res.Where(rrm => rrm.AllowRead);
            }

            return res;
        }

        /// <summary>
        /// As an iterator, nothing runs until the result is enumerated. Rights are merged per
        /// (field category, metadata type) pair by OR-ing each flag across roles, and rights
        /// without read are included. Example: role A can only read and role B can only edit the
        /// same pair, so the merged right has both read and edit set to true.
        /// </summary>
        public IEnumerable<IMetadataRight> GetAggregateMetadataRightsForRoles(IEnumerable<long> roleIds)
        {
            if (roleIds == null)
            {
                yield break;
            }
            if (!roleIds.Any())
            {
                yield break;
            }
            var groups = GetAllMetadataRightsForRoles(roleIds, false, true).GroupBy(r => new { r.FieldCategoryId, r.MetadataTypeId });
            foreach (var g in groups)
            {
                var right = new MetadataRight(g.Key.MetadataTypeId.Value, g.Key.FieldCategoryId.Value);
                right.AllowDelete = g.Any(g => g.AllowDelete);
                right.AllowEdition = g.Any(g => g.AllowEdition);
                right.AllowExtendedEdition = g.Any(g => g.AllowExtendedEdition);
                right.AllowRead = g.Any(g => g.AllowRead);
                yield return right;
            }
        }

        /// <summary>
        /// True when the user holds at least one role in any domain, either directly or through
        /// visible groups.
        /// </summary>
        public bool UserHaveSomeRights(IUserExtendedInfos user)
        {
            if (!GetOwnedRoles(user).Any<long>())
            {
                return false;
            }
            return true;
        }

        public bool RolesHaveMetadataTypeRight(IEnumerable<long> roleIds, long? domainId, MetadataType metadataType)
        {
            return GetAllMetadataRightsForRoles(roleIds).Any(rrm => rrm.MetadataTypeId == metadataType.Id);
        }

        /// <summary>
        /// Loads the readable, visible-category rights for every role the user owns, then joins on
        /// RoleId with the given pairs. Each right is repeated for every pair holding its role, and
        /// roles not in userRoleDomains drop out. Example: a right on type 4 for role 2, with role
        /// 2 in domains 8 and 9, gives two entries.
        /// </summary>
        public List<DomainRoleMetadataRights> GetCurrentDomainRoleMetadataRights(List<RoleAndDomain> userRoleDomains, IUserExtendedInfos user)
        {
            var userRoleIds = GetOwnedRoles(user).ToList();
            return GetAllMetadataRightsForRoles(userRoleIds).Join(userRoleDomains, a => a.RoleId, b => b.RoleId,
                (a, b) => new DomainRoleMetadataRights
                {
                    MetadataTypeId = a.MetadataTypeId,
                    FieldCategoryId = a.FieldCategoryId,
                    RoleId = a.RoleId,
                    DomainId = b.DomainId,
                    AllowRead = a.AllowRead,
                    AllowEdition = a.AllowEdition,
                    AllowExtendedEdition = a.AllowExtendedEdition,
                    AllowDelete = a.AllowDelete
                }).ToList();
        }

        /// <summary>
        /// Lists the distinct domains where the user holds any role, with common domains first and
        /// then in label order. Distinct relies on the Domain type's equality.
        /// </summary>
        public IEnumerable<Domain> GetAllUserDomains(IUserExtendedInfos user)
        {
            var res = GetOwnedRoleAndDomains(user).Select(d => d.Domain).Distinct().OrderByDescending(c => c.IsCommon)
                .ThenBy(c => c.GetLabel());
            return res;
        }

        /// <summary>
        /// Lists the distinct role ids the user holds in any domain.
        /// </summary>
        public IEnumerable<long> GetOwnedRoles(IUserExtendedInfos user)
        {
            return GetOwnedRoleAndDomains(user).Select(r => r.RoleId.Value).Distinct();
        }

        /// <summary>
        /// Collects the pairs granted to the group and to every group it inherits from. Unlike
        /// GetOwnedRoleAndDomains, there is no visibility check and no de-duplication here, so
        /// repeats can occur.
        /// </summary>
        public IEnumerable<RoleAndDomain> GetOwnedRolesAndDomainsForUserGroup(long userGroupId)
        {
            var res = new List<RoleAndDomain>();
            var groups = new List<UserGroup>();
            groups.AddRange(_userGroupInUserGroupService.GetInheritedGroupsByChild(userGroupId));
            groups.Add(_userGroupService.GetById(userGroupId));

            foreach (var group in groups)
            {
                var roleAndDomains = _userGroupRoleService.GetForUserGroup(group.Id)
                                               .Select(ur => new RoleAndDomain(_roleService, _domainService) { RoleId = ur.RoleId, DomainId = ur.DomainId });
                res.AddRange(roleAndDomains);
            }
            return res;
        }

        /// <summary>
        /// Each helper below calls GetOwnedRoleAndDomains again, so the user is reloaded several
        /// times. AllRoleRightMetadata holds distinct metadata type ids, not the rights themselves.
        /// Portal and advanced module access come from fixed internal feature names.
        /// </summary>
        public UserRights GetUserRights(IUserExtendedInfos user)
        {
            var userRights = new UserRights();
            var userRoleDomains = GetOwnedRoleAndDomains(user).ToList();
            userRights.AllUserRoleAndDomains = userRoleDomains;
            var userRoleIds = userRights.AllUserRoleAndDomains.SelectRoleIds().ToList();
            userRights.SelectedRoleIds = userRoleIds;
            userRights.AllRoleRightMetadata = GetAllMetadataRightsForRoles(userRoleIds).Select(mdt => mdt.MetadataTypeId.Value).Distinct().ToList();
            userRights.AllowedApplicationFeatures = GetAllDomainRoleApplicationFeatures(userRoleIds, user).Distinct().ToList();
            userRights.HaveAdvancedModuleAccess = RolesHaveApplicationFeature(userRoleIds, "FunctionalityAccess_AdvancedModule");
            userRights.HavePortalAccess = RolesHaveApplicationFeature(userRoleIds, "FunctionalityAccess_Portal");
            userRights.AllUserDomainRoleMetadataRights = GetCurrentDomainRoleMetadataRights(userRoleDomains, user);

            return userRights;
        }

        /// <summary>
        /// user is passed as a parameter for supporting overload of the class
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public IEnumerable<RoleAndDomain> GetOwnedRoleAndDomains(IUserExtendedInfos user)
        {
            // Only the Id of the argument is used, and it must have a value. The reloaded user
            // provides the UserRoles and UserInUserGroups collections.
            user = _userService.GetById(user.Id.Value, false, true);
            var res = user.UserRoles.Select(ur => new RoleAndDomain(_roleService, _domainService) { RoleId = ur.RoleId, DomainId = ur.DomainId })
                .ToList();
            Logger.Trace("User " + user.PrintableIdentifier + " is directly associated to " + res.Count + " roles");
            var userGroups = new List<UserGroup>();
            var roleAndDomains = new List<RoleAndDomain>();

            // For all groups for active user
            foreach (var ug in user.UserInUserGroups)
            {
                // An invisible group is skipped together with its inherited groups. Groups
                // inherited by a visible group are added without checking their own visibility,
                // and repeats are left for the final de-duplication.
                if (!ug.UserGroup.IsVisible)
                {
                    continue;
                }
                userGroups.Add(ug.UserGroup);
                // Add groups inherited by groups associated to user
                //  so that we can retrieve role associations of nested inherited groups
                userGroups.AddRange(_userGroupInUserGroupService.GetInheritedGroupsByChild(ug.UserGroupId.Value));
            }

            Logger.Trace("User " + user.PrintableIdentifier + " is also in " + userGroups.Count + " groups");
            // For all groups of active user
            foreach (var group in userGroups)
            {
                // get all role and domains from user groups
                // the same role can be associated to different user groups
                var inGroupRoleAndDomains = _userGroupRoleService.GetForUserGroup(group.Id)
                    .Select(ur => new RoleAndDomain(_roleService, _domainService) { RoleId = ur.RoleId, DomainId = ur.DomainId });
                roleAndDomains.AddRange(inGroupRoleAndDomains);
            }
            Logger.Trace("User " + user.PrintableIdentifier + " has " + roleAndDomains.Count + " roles and domains granted through group associations");
            // return distinct relations
            // then filter those containing null which are invalid
            var rdRes = res.Concat(roleAndDomains).Distinct(new RoleAndDomainEqualityComparer()).Where(r => r.IsValid()).ToList();
            Logger.Trace("User " + user.PrintableIdentifier + " has finally " + rdRes.Count + " roles and domains");
            return rdRes;
        }

        /// <summary>
        /// Tries the cases in order. First, startup role and domain settings that match owned
        /// pairs. Second, a startup domain with its startup roles, or with all owned roles if none
        /// are set. Third, no domain and no roles. Fourth, roles without a domain. Portal domains
        /// are resolved afterwards.
        /// </summary>
        public StartUpRights GetDefaultStartupRightsForUser(IUserExtendedInfos user)
        {
            var allRolesDomains = GetOwnedRoleAndDomains(user).ToList();
            var definedRoleAndDomains = ReadUserStartupInfo(user, allRolesDomains);
            var domainId = user.UserSettings.StartupDomain;
            var roleIds = user.UserSettings.StartupRoles?.ToList() ?? new List<long>();
            IEnumerable<RoleAndDomain> usefulRoleAndDomains;

            if (definedRoleAndDomains.Any()) // default roles and domains are defined on user
            {
                usefulRoleAndDomains = definedRoleAndDomains;
            }
            else if (domainId.HasValue) // default domain is specified
            {
                if (!roleIds.Any())
                {
                    roleIds = allRolesDomains.Select(rd => rd.RoleId.Value).ToList();
                }
                // Example: startup domain 5 with no startup roles, so roleIds becomes every owned
                // role and the useful pairs are all owned pairs in domain 5.
                usefulRoleAndDomains = allRolesDomains.Where(rd => rd.DomainId == domainId && roleIds.Contains(rd.RoleId.Value));
            }
            else if (!roleIds.Any())
            {
                // there is no role. We must force user on a domain 
                // he have roles in
                // and select a domain maching role IDs
                var defaultDomain = allRolesDomains.SelectDomains().FirstOrDefault(d => d.IsCommon) 
                    ?? allRolesDomains.SelectDomains().FirstOrDefault();
                // The domain is a common one if the user has any, otherwise the first owned one.
                // All owned pairs stay useful, so the startup roles can span several domains.
                domainId = defaultDomain.Id;
                usefulRoleAndDomains = allRolesDomains;
            }
            else
            {
                // There are roles
                // we should find a domain user has right on
                usefulRoleAndDomains = allRolesDomains.Where(rd => roleIds.Contains(rd.RoleId.Value));
                var defaultDomain = usefulRoleAndDomains.SelectDomains().FirstOrDefault(d => d.IsCommon)
                    ?? usefulRoleAndDomains.SelectDomains().FirstOrDefault();
                // The domain is picked the same way, but only among pairs holding the requested
                // roles.
                domainId = defaultDomain.Id;
            }
            // First throws InvalidOperationException when no useful pair lies in domainId, for
            // example a startup domain where none of the chosen roles is held.
            var startUpDomain = usefulRoleAndDomains
                .SelectDomains()
                .First(d => d.Id == domainId);

            var startUpRoleIds = usefulRoleAndDomains.SelectRoleIds().ToList();
            var portalDomainIds = user.UserSettings.StartupPortalDomainIds.ToList();
            if (!portalDomainIds.Any())
            {
                // If no portal context, we simulate none by taking all domains user has access on
                portalDomainIds = allRolesDomains.Select(rd => rd.DomainId.Value).Distinct().ToList();
            }
            // Keeps only portal domains where some startup role is held. Example: portal ids [1,
            // 2] and startup role [7], with 7 held only in domain 1, give [1].
            var finalPortalDomainIds = portalDomainIds.Where(id => allRolesDomains.Any(rd => rd.DomainId == id && startUpRoleIds.Contains(rd.RoleId.Value))).ToList();
            Logger.Debug(
                $"Found {allRolesDomains.Count()} roles/domains associated to user or associated through groups for user {user.PrintableIdentifier}, the startup role will be : {usefulRoleAndDomains.StringSummary()}");
            return new StartUpRights { Domain = startUpDomain, RoleIds = startUpRoleIds, PortalDomainIds = finalPortalDomainIds };
        }

        /// <summary>
        /// Returns the owned valid pairs in the startup domain whose role is one of the startup
        /// roles, but only when both settings are present. Otherwise, or on any exception (which is
        /// logged at Info and not rethrown), it returns an empty list, so the caller falls through
        /// to the other cases.
        /// </summary>
        private List<RoleAndDomain> ReadUserStartupInfo(IUserExtendedInfos user, List<RoleAndDomain> allRolesDomains)
        {
            try
            {
                var definedStartupRoles = user.UserSettings.StartupRoles?.ToList();
                var definedStartupDomain = user.UserSettings.StartupDomain;
                if (definedStartupRoles != null && definedStartupDomain.HasValue && definedStartupRoles.Any())
                {
                    var definedStartUp = allRolesDomains.FindAll(rd => rd.IsValid() && rd.DomainId == definedStartupDomain.Value && definedStartupRoles.Contains(rd.RoleId.Value));
                    if (definedStartUp.Any())
                    {
                        // If we have found the effective combination in 
                        // existing rights
                        return definedStartUp;
                    }
                    Logger.Debug("User have startup role and domain set but they don't match with his existing rights");
                }
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "Unable to read user startup role and domain setting, or unable to make it match with existing role and domains.");
            }
            return new List<RoleAndDomain>();
        }

        /// <summary>
        /// Keeps the owned pairs whose role is in roleIds, which must not be null.
        /// OrderByDescending is stable, so apart from common domains being moved first the order is
        /// kept.
        /// </summary>
        public IEnumerable<RoleAndDomain> GetAllRoleDomainsForRoles(IUserExtendedInfos user, IEnumerable<long> roleIds)
        {
            return GetOwnedRoleAndDomains(user)
                .Where(rd => roleIds.Contains(rd.RoleId.Value)).OrderByDescending(rd=>rd.Domain.IsCommon); // put common first
        }

        /// <summary>
        /// Returns the union of domains where any of the roles is held, de-duplicated by Id.
        /// Grouping by role only puts each role's domains together.
        /// </summary>
        public IEnumerable<Domain> GetAllDomainsAcrossRoles(IUserExtendedInfos user, IEnumerable<long> rolesId)
        {
            return GetAllRoleDomainsForRoles(user, rolesId)
                .GroupBy(rd => rd.RoleId)
                .SelectMany(d => d.Select(group => group.Domain))
                .DistinctBy(d => d.Id.Value);
        }

        /// <summary>
        /// True only if every requested role is held in that domain. An empty roleIds gives true,
        /// because All is true on an empty sequence.
        /// </summary>
        public bool VerifyIfUserCanBrowse(IUserExtendedInfos user, IEnumerable<long> roleIds, long domainId)
        {
            var all = GetOwnedRoleAndDomains(user);
            return roleIds.All(r => all.Any(rd => rd.DomainId == domainId && r == rd.RoleId));
        }

        /// <summary>
        /// The inner joins leave out roles with no link to a security feature. A feature is listed
        /// once for each link row of the role.
        /// </summary>
        public IEnumerable<RoleAndSecurityFeatures> GetAllRolesWithSecurityFeatures()
        {
            var securityFeatures = _applicationFeatureService.GetAllFeaturesRelatedToSecurity();
            var longResult = (from role in _roleService.GetAll()
                              join roleRightFeatures in _roleRightFeatureService.GetAll() on role.Id equals roleRightFeatures.RoleId
                              join applicationFeatures in securityFeatures on roleRightFeatures.ApplicationFeatureId equals applicationFeatures.Id
                              select new { role, applicationFeatures });

            var groupedResult = from r in longResult
                                group r.applicationFeatures by r.role
                                into g
                                select new RoleAndSecurityFeatures
                                {
                                    Role = g.Key,
                                    ApplicationFeatures = g.ToList()
                                };
            return groupedResult.ToList();
        }

        public IEnumerable<IDomain> GetVisibleDomains(IUserExtendedInfos user, IDomain domain, IEnumerable<long> activeRoles)
        {
            if (domain == null)
            {
                throw new ArgumentNullException(nameof(domain));
            }
            if (activeRoles == null)
            {
                throw new ArgumentNullException(nameof(activeRoles));
            }
            // The related domains are every domain in any domain group that contains the given
            // domain, plus the domain itself, added when no group holds it.
            var relatedDomains = _domainInDomainGroupService
                .GetDomainAssociationsForDomainId(domain.Id.Value).SelectMany(didg => _domainInDomainGroupService.GetDomainsIn(didg.DomainGroup).Select(d => d.Id)).Distinct().ToList();
            if (!relatedDomains.Contains(domain.Id.Value))
            {
                relatedDomains.Add(domain.Id.Value);
            }
            // Keeps the user's pairs for the active roles whose domain is among the related
            // domains, and returns their domains.
            return GetAllRoleDomainsForRoles(user, activeRoles).Where(rd => relatedDomains.Contains(rd.DomainId.Value)).SelectDomains();
        }

        /// <summary>
        /// Keeps each cached domain id where the active roles the user holds there have a right on
        /// the metadata type. A domain with none of those roles passes an empty role set and is
        /// skipped. GetValueOrThrow throws on a null role id.
        /// </summary>
        public IEnumerable<long> GetDomainWithAccessForMetadataType(INavigationRightsCache navigationRightsCache, IEnumerable<long> activeRoleIds, MetadataType metadataType)
        {
            var userDomainRoles = navigationRightsCache.AllUserRoleAndDomains.Where(rd => rd.IsValid() && activeRoleIds.Contains(rd.RoleId.GetValueOrThrow()))
                .Distinct().ToList();
            var res = new List<long>();
            foreach (var domainId in navigationRightsCache.AllDomainsAcrossDomainGroups)
            {
                var forCurrentDomain = userDomainRoles.Where(dr => dr.DomainId == domainId).Select(dr => dr.RoleId.GetValueOrThrow());
                if (RolesHaveMetadataTypeRight(forCurrentDomain, domainId, metadataType))
                {
                    res.Add(domainId);
                }
            }
            return res;
        }

        public List<User> GetAllUsersForRoleDomain(long roleId, long metadataDomainId)
        {
            // The user ids come from the user-role service for this exact role and domain.
            var userIds = _userRoleService.GetUserIdsForRoleDomain(roleId, metadataDomainId);
            var allUsers = _userService.GetAll().Where(u => userIds.Contains(u.Id.Value)).ToList();
            return allUsers;
        }
        public List<User> GetAllUsersForRoleDomainUsingTheUserGroups(long roleId, long metadataDomainId)
        {
            var userIds = new List<long>();
            var sp_parameters = new UsersForRoleDomainProcStockParameters
            {
                DomainId = metadataDomainId,
                RoleId = roleId,
            };
            var storedProcedureData = new StoredProcedureInformations
            {
                Schema = "security",
                StoredProcedure = StoredProcedureKeys.ListUsersForRoleAndDomain,
                Timeout = _applicationSettingHelperService.GetTimeoutForStoredProcedureExecution(),
                DbContext = _contextProvider.GetContextInstance<CalreVik7Entities>(),
                ParameterName = StoredProcedureParameterKeys.Parameters,
                JsonParameter = sp_parameters
            };
            // Reads the first result table. A null UserId gives an empty string through DBNull's
            // ToString, so that row is skipped.
            var results = _storedProcedureExecutionHandlerService.SimpleExecute(storedProcedureData)[0].Select();
            foreach (var r in results)
            {
                var userId = r["UserId"].ToString();
                if (!String.IsNullOrEmpty(userId))
                {
                    // The text is parsed as a double and truncated to a long, so "42" becomes 42.
                    userIds.Add((long)Convert.ToDouble(userId));
                }
            }
            var allUsers = _userService.GetAll().Where(u => userIds.Contains(u.Id.Value)).ToList();
            return allUsers;
        }

        /// <summary>
        /// Uses the startup settings only when both the domain and the roles are set, otherwise the
        /// computed default startup rights. The result is intersected with the roles held in that
        /// domain, so stored roles the user no longer holds are dropped. Intersect also removes
        /// duplicates.
        /// </summary>
        public IEnumerable<long> GetActiveRolesForDefaultDomain(IUserExtendedInfos user)
        {
            var startUpDomainId = user.UserSettings.StartupDomain;
            var startUpRoleIds = user.UserSettings.StartupRoles;
            // default domain and roles is not set in user settings
            if (!startUpDomainId.HasValue || startUpRoleIds == null || !startUpRoleIds.Any())
            {
                var startUpRights = GetDefaultStartupRightsForUser(user);
                startUpDomainId = startUpRights.Domain.Id;
                startUpRoleIds = startUpRights.RoleIds;
            }
            var activeRolesId = GetOwnedRoleAndDomains(user).ToList()
                .Where(rd => rd.DomainId == startUpDomainId).Select(rd => rd.RoleId.Value).Intersect(startUpRoleIds);
            return activeRolesId;
        }

        public bool UserHasApplicationFeatureAccess(IUserExtendedInfos user, string applicationFeatureKey, List<long> roleIds = null)
        {
            // inject roles if not null
            IEnumerable<long> activeRolesId = roleIds ?? GetActiveRolesForDefaultDomain(user);
            return RolesHaveApplicationFeature(activeRolesId, applicationFeatureKey);
        }

        /// <summary>
        /// Takes the roles linked to the marketplace feature, intersected with the active roles,
        /// and returns the domain id of each given pair whose role qualifies. A domain appears once
        /// per such pair, so ids can repeat.
        /// </summary>
        public List<long> GetDomainIdsWithMarketplaceAccess(IEnumerable<long> activeRolesId, List<RoleAndDomain> allRolesDomains)
        {
            var marketplaceFeature = _applicationFeatureService.GetByInternalName("FunctionalityAccess_DataMarketplace");
            var roleAndDomainsWithMarketplaceAccess = _roleRightFeatureService
              .GetForApplicationFeatureId(marketplaceFeature.Id.Value)
              .Select(rrf => rrf.RoleId)
              .Distinct()
              .ToList();
            var activeRoleIdsWithMarketplaceAccess = activeRolesId
                .Intersect(roleAndDomainsWithMarketplaceAccess)
                .ToList();
            return allRolesDomains
                .Where(dr => activeRoleIdsWithMarketplaceAccess.Contains(dr.RoleId.Value))
                .Select(dr => dr.DomainId.Value)
                .ToList();
        }
    }
}
