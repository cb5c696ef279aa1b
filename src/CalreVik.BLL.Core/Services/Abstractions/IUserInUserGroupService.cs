/*
 * Contract for UserInUserGroup memberships linking users to groups. It offers reads by id, user,
 * group or the pair, saves and physical deletes, a pre-save validation check, replacement of a
 * user's memberships, and group-to-user id queries and counts.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Framework.IoC;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    [Contract]
    public interface IUserInUserGroupService
    {
        IEnumerable<UserInUserGroup> GetAll();
        UserInUserGroup GetById(long id, bool allowNonExisting = false);

        void Save(UserInUserGroup userInUserGroup);
        void SaveList(IList<UserInUserGroup> UserInUserGroups);

        void DeletePhysical(UserInUserGroup userInUserGroup);
        void DeletePhysical(long userInUserGroupId);
        void DeleteListPhysical(IList<UserInUserGroup> UserInUserGroups);

        IEnumerable<IEntityModelError> GetViolationsBeforeSave(UserInUserGroup userInUserGroup);
        /// <summary>
        /// userId is nullable, and newProfiles is an ICollection of UserInUserGroup.
        /// </summary>
        void ModifyProfilesForUser(long? userId, ICollection<UserInUserGroup> newProfiles);

        List<UserInUserGroup> GetForUser(long? userId);

        UserInUserGroup? Exist(long userId, long userGroupId);

        /// <summary>
        /// Like Exist, this takes the user id then the group id and returns a nullable membership.
        /// </summary>
        UserInUserGroup? GetByUserIdAndGroupId(long userId, long UserGroupId);

        IEnumerable<UserInUserGroup> GetByUserGroupId(long UserGroupId);

        /// <summary>
        /// Takes and returns plain id sequences rather than entities; GetNumberOfUsersByUserGroup
        /// returns an int count for a single nullable group id.
        /// </summary>
        IEnumerable<long> GetAllUsersByUserGroup(IEnumerable<long> userGroupIds);
        int GetNumberOfUsersByUserGroup(long? userGroupId);

        IEnumerable<long> GetAllUserGroupsWithUsers();
    }
}
