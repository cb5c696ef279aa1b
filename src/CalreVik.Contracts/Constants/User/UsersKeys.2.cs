/*
 * Three login name strings, one of them for deleted users.
 */
namespace CalreVik.Contracts.Constants.User
{
    public class UsersKeys
    {
        public const string UserAdminLogin = "Admin";
        public const string UserLogin = "User";
        public const string DeleteUserLogin = "Deleted_User";
    }
}
