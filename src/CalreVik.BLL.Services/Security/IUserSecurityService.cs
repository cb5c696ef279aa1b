/*
 * Declares the questions the security layer answers for users, groups and roles: which domains a
 * user can see or browse, which application features and metadata rights a set of role ids grants,
 * and which users hold a role in a domain. Most members take an IUserExtendedInfos user, a set of
 * role ids, or both, and return domains, features, rights or role and domain pairs. Several
 * boolean members test a single right. Two members work from an INavigationRightsCache rather than
 * from the user. The interface declares no shared state and no required call order.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;

namespace CalreVik.BLL.Services.Security;

/// <summary>
/// Service de sécurité sur les droits des utilisateurs et des groupes
/// </summary>
public interface IUserSecurityService
{
    /// <summary>
    /// Both the groups and the domains lists are optional and default to null, so a caller may pass
    /// only the user.
    /// </summary>
    UserSecurityMatrix GetMatrixForUser(User user, List<UserGroup> groups = null, List<Domain> domains= null);

    IEnumerable<Domain> GetAllUserDomains(IUserExtendedInfos user);

    /// <summary>
    /// The activeRoles set is passed alongside the user, so the result depends on which of the
    /// user's roles are currently active as well as on the given domain.
    /// </summary>
    IEnumerable<IDomain> GetVisibleDomains(IUserExtendedInfos user, IDomain domain, IEnumerable<long> activeRoles);

    /// <summary>
    /// Takes a feature key and a nullable domain id, and reads access from the navigation rights
    /// cache instead of from a user object.
    /// </summary>
    bool CheckUserAccessForApplicationFeature(string featureKey, long? domainId, INavigationRightsCache navigationRights);

    IEnumerable<ApplicationFeature> GetAllowedApplicationFeatures(IEnumerable<long> roles);

    IEnumerable<DomainRoleApplicationFeature> GetAllDomainRoleApplicationFeatures(IEnumerable<long> roleIds, IUserExtendedInfos user);

    IEnumerable<ApplicationFeature> GetRoleApplicationFeatures(IEnumerable<long> roleIds);

    bool RolesHaveApplicationFeature(IEnumerable<long> roles, string featureName);

    /// <summary>
    /// Both flags default to true, so a call with only role ids applies both filters; pass false
    /// explicitly to turn either of them off.
    /// </summary>
    IEnumerable<RoleRightMetadata> GetAllMetadataRightsForRoles(IEnumerable<long> roleIds, bool requireAtLeastReadRight = true, bool excludeInvisibleFieldCategory = true);

    /// <summary>
    /// The domain id is nullable, so a check can be made without naming a domain.
    /// </summary>
    bool RolesHaveMetadataTypeRight(IEnumerable<long> roleIds, long? domainId, MetadataType metadataType);

    List<DomainRoleMetadataRights> GetCurrentDomainRoleMetadataRights(List<RoleAndDomain> userRoleDomains, IUserExtendedInfos user);

    IEnumerable<RoleAndDomain> GetOwnedRoleAndDomains(IUserExtendedInfos user);

    StartUpRights GetDefaultStartupRightsForUser(IUserExtendedInfos user);

    IEnumerable<RoleAndDomain> GetAllRoleDomainsForRoles(IUserExtendedInfos user, IEnumerable<long> roleIds);

    IEnumerable<Domain> GetAllDomainsAcrossRoles(IUserExtendedInfos user, IEnumerable<long> rolesId);

    bool VerifyIfUserCanBrowse(IUserExtendedInfos user, IEnumerable<long> roleIds, long domainId);

    IEnumerable<RoleAndSecurityFeatures> GetAllRolesWithSecurityFeatures();

    IEnumerable<long> GetOwnedRoles(IUserExtendedInfos user);

    IEnumerable<RoleAndDomain> GetOwnedRolesAndDomainsForUserGroup(long userGroupId);

    IEnumerable<IMetadataRight> GetAggregateMetadataRightsForRoles(IEnumerable<long> roleIds);

    bool UserHaveSomeRights(IUserExtendedInfos user);

    UserRights GetUserRights(IUserExtendedInfos user);

    IEnumerable<long> GetDomainWithAccessForMetadataType(INavigationRightsCache navigationRightsCache, IEnumerable<long> activeRoleIds, MetadataType metadataType);

    List<User> GetAllUsersForRoleDomain(long roleId, long metadataDomainId);

    List<User> GetAllUsersForRoleDomainUsingTheUserGroups(long roleId, long metadataDomainId);

    IEnumerable<long> GetActiveRolesForDefaultDomain(IUserExtendedInfos user);

    /// <summary>
    /// The role ids list is optional and defaults to null, so callers may pass only the user and
    /// the feature key.
    /// </summary>
    bool UserHasApplicationFeatureAccess(IUserExtendedInfos user, string applicationFeatureKey, List<long> roleIds = null);

    /// <summary>
    /// Returns domain ids, taking the active role ids together with the full list of role and
    /// domain pairs.
    /// </summary>
    List<long> GetDomainIdsWithMarketplaceAccess(IEnumerable<long> activeRolesId, List<RoleAndDomain> allRolesDomains);
}
