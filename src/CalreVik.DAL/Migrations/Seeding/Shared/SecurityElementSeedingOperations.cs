/*
 * Idempotent seeding helpers for the security model. Domains, roles and user groups are looked up
 * by internal name and inserted only when absent. Group-in-group links and group-role-domain links
 * are inserted only when the same key combination is not already stored. The records returned by
 * the Get and Create methods supply the ids that AssociateGroups and AddGroupToRole copy into link
 * rows, so groups, roles and domains must be obtained first. Existing rows are not modified:
 * calling again with different descriptions or flags returns the stored record unchanged.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Seeding.Shared.Enum;
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

using NLog;
namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class SecurityElementSeedingOperations : ISecurityElementSeedingOperations
    {
        private readonly IUserGroupsRecordRepository _userGroupRepository;
        private readonly IRolesRecordRepository _roleRepository;
        private readonly IUserGroupInUserGroupsRecordRepository _userGroupInUserGroupsRepository;
        private readonly IUserGroupRolesRecordRepository _userGroupRolesRepository;
        private readonly IDomainsRecordRepository _domainsRepository;

        public SecurityElementSeedingOperations(IUserGroupsRecordRepository userGroupRepository,
               IRolesRecordRepository roleRepository,
               IUserGroupInUserGroupsRecordRepository userGroupInUserGroupsRepository,
               IUserGroupRolesRecordRepository userGroupRolesRepository,
               IDomainsRecordRepository domainsRepository)
        {
            _userGroupRepository = userGroupRepository;
            _roleRepository = roleRepository;
            _userGroupInUserGroupsRepository = userGroupInUserGroupsRepository;
            _userGroupRolesRepository = userGroupRolesRepository;
            _domainsRepository = domainsRepository;
        }

        /// <summary>
        /// The Create methods treat a null result from these lookups as a missing row and insert
        /// one in that case.
        /// </summary>
        public UserGroupsRecord GetUserGroup(string userGroupName)
        {
            return _userGroupRepository.GetByInternalName(userGroupName);
        }

        public RolesRecord GetRole(string roleName)
        {
            return _roleRepository.GetByInternalName(roleName);
        }

        public DomainsRecord GetDomain(string domainName)
        {
            return _domainsRepository.GetByInternalName(domainName);
        }

        /// <summary>
        /// Returns the domain with a flag saying whether it was inserted (Creation) or found
        /// (AlreadyExisting), so seeders can react only to new rows. On AlreadyExisting the
        /// description, IsCommon and deletable arguments are ignored.
        /// </summary>
        public DomainSeedingResult CreateDomain(string domainName, string description, bool isDeletable = true, bool isCommon = false)
        {
            var seedingResult = new DomainSeedingResult();

            DomainsRecord record = GetDomain(domainName);

            if (record == null)
            {
                record = new DomainsRecord();
                record.InternalName = domainName;
                record.IsCommon = isCommon;
                record.UserDeletable = isDeletable;
                record.InternalDescription = description;
                record.CreationTime = DateTime.Now;
                _domainsRepository.Save(record);
                seedingResult.Operation = EntitiesOperationEnum.Creation;
                // EntityId is read after Save, so the logged id is whatever Save leaves on the
                // record.
                Logger.Info($"Created DomainsRecord with id {record.EntityId}");
            }
            else
                seedingResult.Operation = EntitiesOperationEnum.AlreadyExisting;

            seedingResult.Domain = record;
            return seedingResult;
        }
        /// <summary>
        /// Unlike CreateDomain and CreateRole, this returns the bare record, so callers cannot tell
        /// whether it was inserted. IsVisible is forced to true on insert, and all flag arguments
        /// are ignored when the group already exists.
        /// </summary>
        public UserGroupsRecord CreateUserGroup(string userGroupName, string description, bool userDeletable = true, bool visibleForCustomer = true, bool isAdministrator = false, bool isTechnicalAdministrator = false)
        {
            UserGroupsRecord record = GetUserGroup(userGroupName);

            if (record == null)
            {
                record = new UserGroupsRecord();
                record.InternalName = userGroupName;

                record.InternalDescription = description;
                record.IsAdministrator = isAdministrator;
                record.IsTechnicalAdministrator = isTechnicalAdministrator;
                record.VisibleForCustomer = visibleForCustomer;
                record.UserDeletable = userDeletable;
                record.IsVisible = true;
                _userGroupRepository.Save(record);
                Logger.Info($"Created UserGroupsRecord with id {record.EntityId}");
            }
            return record;
        }

        public void AssociateGroups(UserGroupsRecord parent, UserGroupsRecord child)
        {
            // The lookup is directional: (parent A, child B) and (parent B, child A) are different
            // keys, so calling with swapped arguments inserts a second row.
            if (_userGroupInUserGroupsRepository.GetAssociation(parent.UserGroupId, child.UserGroupId) != null)
                return;

            UserGroupInUserGroupsRecord record = new UserGroupInUserGroupsRecord();
            record.ChildUserGroupId = child.UserGroupId;
            record.ParentUserGroupId = parent.UserGroupId;

            _userGroupInUserGroupsRepository.Save(record);

            Logger.Debug($"Created new association between {parent.EntityId} and {child.EntityId}");
        }

        /// <summary>
        /// A link is unique per group, role and domain triple. Granting the same group and role in
        /// a second domain inserts another row, while repeating an identical triple does nothing.
        /// </summary>
        public void AddGroupToRole(UserGroupsRecord group, RolesRecord role, DomainsRecord domain)
        {
            if (_userGroupRolesRepository.GetAssociation(group.UserGroupId, role.RoleId, domain.DomainId) != null)
                return;

            UserGroupRolesRecord record = new UserGroupRolesRecord();
            record.UserGroupId = group.UserGroupId;
            record.RoleId = role.RoleId;
            record.DomainId = domain.DomainId;
            _userGroupRolesRepository.Save(record);

            Logger.Debug($"Created new UserGroupRoles association {record.EntityId}");
        }

        /// <summary>
        /// priorityOrder, userDeletable and isVisible are applied only on insert; an existing role
        /// keeps its stored values and is reported as AlreadyExisting.
        /// </summary>
        public RoleSeedingResult CreateRole(string roleName, string description, int priorityOrder, bool userDeletable = true, bool isVisible = true)
        {
            var seedingResult = new RoleSeedingResult();

            RolesRecord record = GetRole(roleName);

            if (record == null)
            {
                record = new RolesRecord();
                record.InternalName = roleName;
                record.InternalDescription = description;
                record.IsVisible = isVisible;
                record.PriorityOrder = priorityOrder;
                record.UserDeletable = userDeletable;
                _roleRepository.Save(record);
                seedingResult.Operation = EntitiesOperationEnum.Creation;
                Logger.Info($"Created RolesRecord with id {record.EntityId}");
            }
            else
                seedingResult.Operation = EntitiesOperationEnum.AlreadyExisting;

            seedingResult.Role = record;
            return seedingResult;
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
