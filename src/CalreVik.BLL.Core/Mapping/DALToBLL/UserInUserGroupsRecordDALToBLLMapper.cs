/*
 * Maps user-to-group membership records to UserInUserGroup entities and back. Reading builds the
 * entity around the user group service and copies the user and group ids. Writing requires both
 * ids and throws a TechnicalException when either is missing.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Mapper for DAL -> BLL conversion of <see cref="UserInUserGroupsRecord"/>
    /// </summary>
    public class UserInUserGroupsRecordDALToBLLMapper : BaseMapper<UserInUserGroupsRecord, UserInUserGroup>
    {
        /// <summary>
        /// Passed only to each new UserInUserGroup built by Map.
        /// </summary>
        private readonly IUserGroupService _userGroupService;

        public UserInUserGroupsRecordDALToBLLMapper(IUserGroupService userGroupService, IDomainService domainService)
        {
            _userGroupService = userGroupService;
        }

        /// <inheritdoc/>
        public override UserInUserGroup Map(UserInUserGroupsRecord source)
        {
            // The group service is supplied through the constructor before the record's ids are
            // copied onto the entity.
            var target = new UserInUserGroup(_userGroupService);
            MapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override UserInUserGroupsRecord ReverseMap(UserInUserGroup source)
        {
            var target = new UserInUserGroupsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override void MapToInstance(UserInUserGroupsRecord source, UserInUserGroup target)
        {
            target.Id = source.UserInUserGroupId;
            target.UserId = source.UserId;
            target.UserGroupId = source.UserGroupId;
        }

        /// <inheritdoc/>
        public override void ReverseMapToInstance(UserInUserGroup source, UserInUserGroupsRecord target)
        {
            // The membership id is copied only when the entity has been saved before.
            if (source.Id.HasValue)
            {
                target.UserInUserGroupId = source.Id.Value;
            }

            // The check runs after the membership id has been copied but before either user or
            // group id is written, so a failing entity leaves both unset on the record.
            if (!source.UserGroupId.HasValue || !source.UserId.HasValue)
            {
                throw new TechnicalException("Unable to map UserProfile when UserGroupId and/or UserId is null");
            }

            // Both ids were proven present just above, so .Value cannot throw here.
            target.UserId = source.UserId.Value;
            target.UserGroupId = source.UserGroupId.Value;
        }
    }
}
