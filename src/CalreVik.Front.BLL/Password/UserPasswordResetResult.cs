/*
 * Pairs a password-reset outcome with a user; the reset service supplies the user only with
 * Success.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.Front.BLL.Password
{
    public class UserPasswordResetResult
    {
        /// <summary>
        /// A call that passes only the result binds to this constructor and leaves User null.
        /// </summary>
        public UserPasswordResetResult(PasswordResetResultEnum result)
        {
            Result = result;
        }
        public UserPasswordResetResult(PasswordResetResultEnum result, User user=null)
        {
            Result = result;
            User = user;
        }

        public User User { get; }
        public PasswordResetResultEnum Result { get; }
    }
}
