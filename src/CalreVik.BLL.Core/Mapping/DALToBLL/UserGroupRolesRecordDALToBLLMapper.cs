/*
 * Converts user group role records into UserGroupRole entities and back. Each record ties a user
 * group and a role to a domain. The three ids are copied directly in both directions, with no
 * lookups or checks.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Mapper for DAL -> BLL conversion of <see cref="UserGroupRolesRecord"/>
    /// </summary>
    public class UserGroupRolesRecordDALToBLLMapper : BaseMapper<UserGroupRolesRecord, UserGroupRole>
    {
        /// <inheritdoc/>
        public override UserGroupRole Map(UserGroupRolesRecord source)
        {
            var target = new UserGroupRole();
            MapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override UserGroupRolesRecord ReverseMap(UserGroupRole source)
        {
            var target = new UserGroupRolesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override void MapToInstance(UserGroupRolesRecord source, UserGroupRole target)
        {
            // The key is renamed from UserGroupRoleId to Id; the group, role and domain ids keep
            // their names.
            target.Id = source.UserGroupRoleId;
            target.UserGroupId = source.UserGroupId;
            target.RoleId = source.RoleId;
            target.DomainId = source.DomainId;
        }

        /// <inheritdoc/>
        public override void ReverseMapToInstance(UserGroupRole source, UserGroupRolesRecord target)
        {
            // Only an entity that already has an Id writes it back, so new assignments keep the
            // record's default key.
            if (source.Id.HasValue)
            {
                target.UserGroupRoleId = source.Id.Value;
            }

            // Unlike the nesting and membership mappers, none of these ids is validated before
            // being written to the record.
            target.UserGroupId = source.UserGroupId;
            target.RoleId = source.RoleId;
            target.DomainId = source.DomainId;
        }
    }
}
