/*
 * Maps user group nesting records, each linking a parent group to a child group, to
 * UserGroupInUserGroup entities and back. Reading builds the entity around the user group service
 * and copies the two group ids. Writing requires both ids, so a nesting row is never written with
 * a missing side.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Mapper for mapping between DALRecord and BLL entity
    /// </summary>
    public class UserGroupInUserGroupsRecordDALToBLLMapper : BaseMapper<UserGroupInUserGroupsRecord, UserGroupInUserGroup>
    {
        /// <summary>
        /// Only handed to each new UserGroupInUserGroup; the mapper itself never calls it.
        /// </summary>
        private readonly IUserGroupService _userGroupService;

        public UserGroupInUserGroupsRecordDALToBLLMapper(IUserGroupService userGroupService)
        {
            _userGroupService = userGroupService;
        }

        /// <inheritdoc/>
        public override UserGroupInUserGroup Map(UserGroupInUserGroupsRecord source)
        {
            // The service goes into the constructor, and the record's ids are copied into the
            // entity afterwards.
            var target = new UserGroupInUserGroup(_userGroupService);
            MapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override UserGroupInUserGroupsRecord ReverseMap(UserGroupInUserGroup source)
        {
            var target = new UserGroupInUserGroupsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override void MapToInstance(UserGroupInUserGroupsRecord source, UserGroupInUserGroup target)
        {
            target.Id = source.UserGroupInUserGroupId;
            target.ParentUserGroupId = source.ParentUserGroupId;
            target.ChildUserGroupId = source.ChildUserGroupId;
        }

        /// <inheritdoc/>
        public override void ReverseMapToInstance(UserGroupInUserGroup source, UserGroupInUserGroupsRecord target)
        {
            // The link id is copied only when the entity has been saved before.
            if (source.Id.HasValue)
            {
                target.UserGroupInUserGroupId = source.Id.Value;
            }

            // The entity's group ids are nullable, but the record needs both, so a missing parent
            // or child stops the mapping with its own message, parent first.
            target.ParentUserGroupId = source.ParentUserGroupId.GetValueOrThrow("Parent group id must be set");
            target.ChildUserGroupId = source.ChildUserGroupId.GetValueOrThrow("Child group id must be set");
        }
    }
}
