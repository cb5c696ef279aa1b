/*
 * Holds two group names; SimpleUser's value is just User.
 */
namespace CalreVik.Contracts.Constants.Security
{
    public static class UserGroupsKeys
    {
        public const string Administrator = "Administrator";
        public const string SimpleUser = "User";
    }
}
