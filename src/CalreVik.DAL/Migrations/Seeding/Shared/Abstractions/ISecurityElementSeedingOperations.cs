/*
 * Declares name lookups for user groups, roles and domains, their creation, nesting of one user
 * group under another, and granting a role to a group within a domain. Role creation returns the
 * RoleSeedingResult that the rights operations take.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface ISecurityElementSeedingOperations {

        UserGroupsRecord GetUserGroup(string userGroupName);

        RolesRecord GetRole(string roleName);

        DomainsRecord GetDomain(string common);

        UserGroupsRecord CreateUserGroup(string userGroupName, string description = null, bool userDeletable = true, bool visibleForCustomer = true, bool isAdministrator = false, bool isTechnicalAdministrator = false);

        DomainSeedingResult CreateDomain(string domainName, string description, bool isDeletable = true, bool isCommon = false);

        RoleSeedingResult CreateRole(string roleName, string description, int priorityOrder, bool userDeletable = true, bool isVisible = true);

        void AssociateGroups(UserGroupsRecord parent, UserGroupsRecord child);

        void AddGroupToRole(UserGroupsRecord group, RolesRecord role, DomainsRecord domain);
    }
}
