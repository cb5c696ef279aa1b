using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.Front.BLL.Password
{
    /// <summary>
    /// Manage user password changes
    /// </summary>
    public interface IUserPasswordResetService
    {
        /// <summary>
        /// Update current user's password if current password is valid, <paramref name="passwordResetInfos"/> are allowed
        /// and current user name is in advanced mode in <paramref name="userToResetPassword"/>
        /// </summary>
        /// <param name="passwordResetInfos">Current, New password and confirmation</param>
        /// <param name="userToResetPassword">User to reset password</param>
        /// <param name="actingUserId">Current user</param>
        /// <returns>User and operation result</returns>
        UserPasswordResetResult ResetPassword(IUserPasswordResetInfos passwordResetInfos, User userToResetPassword, long actingUserId);

        /// <summary>
        /// Get user by login and email
        /// </summary>
        /// <param name="login">user's login</param>
        /// <param name="email">user's email</param>
        UserPasswordResetResult GetUserByLoginAndEmail(string login, string email);
    }
}
