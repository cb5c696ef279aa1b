namespace CalreVik.Contracts.Constants.User
{
    /// <summary>
    /// Common user login names for system related activities
    /// </summary>
    public class UsersKeys
    {
        /// <summary>
        /// The user admin login
        /// </summary>
        public const string UserAdminLogin = "Admin";

        /// <summary>
        /// The user login
        /// </summary>
        public const string UserLogin = "User";

        /// <summary>
        /// The delete user login
        /// </summary>
        public const string DeleteUserLogin = "Deleted_User";
    }
}
