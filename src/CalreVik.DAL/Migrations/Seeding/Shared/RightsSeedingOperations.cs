/*
 * Links users to groups and roles, and grants roles feature and metadata rights during seeding,
 * writing a row only when it is missing or different. AddUserToGroup and AddUserToRole check for
 * an identical row before saving. The two collection methods loop over features, or over metadata
 * types crossed with field categories, and delegate to the single-item methods. Both paths do
 * nothing when the role result's Operation is AlreadyExisting. Metadata rights that already exist
 * are updated in place when their four flags differ from the requested ones.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Seeding.Shared.Enum;
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class RightsSeedingOperations : IRightsSeedingOperations
    {
        private readonly IUserRolesRecordRepository _userRolesRepository;
        private readonly IUserInUserGroupsRecordRepository _userInUserGroupsRepository;
        private readonly IRoleRightFeaturesRecordRepository _roleRightFeaturesRepository;
        private readonly IRoleRightMetadataRecordRepository _roleRightMetadataRepository;
        private readonly IFieldCategorizationSeedingOperations _fieldCategorizationOperation;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public RightsSeedingOperations
        (
            IUserRolesRecordRepository userRolesRepository
            , IUserInUserGroupsRecordRepository userInUserGroupsRepository
            , IRoleRightFeaturesRecordRepository roleRightFeaturesRepository
            , IRoleRightMetadataRecordRepository roleRightMetadataRepository
            , IFieldCategorizationSeedingOperations fieldCategorizationOperation
        )
        {
            _userRolesRepository = userRolesRepository;
            _userInUserGroupsRepository = userInUserGroupsRepository;
            _roleRightFeaturesRepository = roleRightFeaturesRepository;
            _roleRightMetadataRepository = roleRightMetadataRepository;
            _fieldCategorizationOperation = fieldCategorizationOperation;
        }

        /// <summary>
        /// A second call with the same user and group finds the existing row and saves nothing.
        /// </summary>
        public void AddUserToGroup(UsersRecord user, UserGroupsRecord group)
        {
            bool alreadyExists = _userInUserGroupsRepository.Any(ui => ui.UserId == user.UserId && ui.UserGroupId == group.UserGroupId);
            if (!alreadyExists)
            {
                var newEntity = new UserInUserGroupsRecord
                {
                    UserId = user.UserId,
                    UserGroupId = group.UserGroupId
                };

                _userInUserGroupsRepository.Save(newEntity);
            }
        }

        /// <summary>
        /// Duplicates are judged on the full user, role and domain triple, so the same user and
        /// role in another domain gets its own row.
        /// </summary>
        public void AddUserToRole(UsersRecord user, RolesRecord role, DomainsRecord domain)
        {
            bool alreadyExists = _userRolesRepository.Any(ur => ur.UserId == user.UserId && ur.RoleId == role.RoleId && ur.DomainId == domain.DomainId);
            if (!alreadyExists)
            {
                var newEntity = new UserRolesRecord
                {
                    UserId = user.UserId,
                    RoleId = role.RoleId,
                    DomainId = domain.DomainId
                };

                _userRolesRepository.Save(newEntity);
            }
        }

        /// <summary>
        /// There is no AlreadyExisting check here. Each CreateRoleFeatureRight call makes that
        /// check and returns, so an existing role gets no writes.
        /// </summary>
        public void CreateRoleFeatureRights(RoleSeedingResult roleSeedingResult, IEnumerable<ApplicationFeaturesRecord> features)
        {
            foreach (var feature in features)
            {
                CreateRoleFeatureRight(roleSeedingResult, feature);
            }
        }

        public void CreateRoleMetadataRights(RoleSeedingResult roleSeedingResult, IEnumerable<MetadataTypesRecord> types, bool reading, bool creation, bool update, bool disabling)
        {
            // Returns before categories are read, so an already existing role keeps whatever
            // metadata rights it has.
            if (roleSeedingResult.Operation == EntitiesOperationEnum.AlreadyExisting)
            {
                return;
            }

            // Materialized once so the category query is not repeated for each type. With 3 types
            // and 4 categories, CreateRoleMetadataRight runs 12 times.
            var categories = _fieldCategorizationOperation.GetAllCategoriesDeliveredWithApplication().ToList();

            foreach (var type in types)
            {
                foreach (var category in categories)
                {
                    CreateRoleMetadataRight(roleSeedingResult.Role, type, category, reading, creation, update, disabling);
                }
            }
        }

        /// <summary>
        /// The lookup key is role, type and field category; GetByRoleAndMetadataTypeId takes the
        /// category as its third argument. This public method has no AlreadyExisting check, so
        /// calling it directly can change the rights of an existing role.
        /// </summary>
        public void CreateRoleMetadataRight(RolesRecord role, MetadataTypesRecord type, FieldCategoriesRecord fieldCategory, bool read, bool edition, bool extendedEdition, bool delete)
        {
            var existing = _roleRightMetadataRepository.GetByRoleAndMetadataTypeId(role.RoleId, type.MetadataTypeId, fieldCategory.FieldCategoryId);
            // Saves when no row exists or any of the four flags differs. A row with identical
            // flags causes no write and no log entry.
            if (existing == null || existing.AllowRead != read || existing.AllowEdition != edition || existing.AllowExtendedEdition != extendedEdition || existing.AllowDelete != delete)
            {
                // For update
                string entityAction = existing == null ? "Created " : "Updated ";
                // Reusing the loaded record makes the save update that row instead of adding a
                // second row for the same key.
                var roleRightMetadata = existing ?? new RoleRightMetadataRecord();
                roleRightMetadata.RoleId = role.RoleId;
                roleRightMetadata.MetadataTypeId = type.MetadataTypeId;
                roleRightMetadata.FieldCategoryId = fieldCategory.FieldCategoryId;
                roleRightMetadata.AllowRead = read;
                roleRightMetadata.AllowEdition = edition;
                roleRightMetadata.AllowExtendedEdition = extendedEdition;
                roleRightMetadata.AllowDelete = delete;

                _roleRightMetadataRepository.Save(roleRightMetadata);
                Logger.Info($"{entityAction}RoleRightMetadataRecord with id " + roleRightMetadata.EntityId);
            }
        }

        /// <summary>
        /// Only creates rights. An existing right for the same role and feature is left untouched,
        /// and nothing is ever removed.
        /// </summary>
        public void CreateRoleFeatureRight(RoleSeedingResult roleSeedingResult, ApplicationFeaturesRecord feature)
        {
            if (roleSeedingResult.Operation == EntitiesOperationEnum.AlreadyExisting)
            {
                return;
            }

            var existing = _roleRightFeaturesRepository.GetByRoleAndFeatureId
            (
                roleSeedingResult.Role.RoleId, feature.ApplicationFeatureId
            );

            if (existing == null)
            {
                var newEntity = new RoleRightFeaturesRecord
                {
                    RoleId = roleSeedingResult.Role.RoleId,
                    ApplicationFeatureId = feature.ApplicationFeatureId
                };

                _roleRightFeaturesRepository.Save(newEntity);
                Logger.Info("Created RoleRightFeaturesRecord with id " + newEntity.EntityId);
            }
        }
    }
}
