/*
 * Carries the outcome of a password reset step as a PasswordResetResultEnum, plus the matched User
 * when a lookup succeeds; both values are read-only after construction.
 */
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.Front.BLL.Password
{
    public class UserPasswordResetResult
    {
        public UserPasswordResetResult(PasswordResetResultEnum result)
        {
            Result = result;
        }

        public UserPasswordResetResult(PasswordResetResultEnum result, User user = null)
        {
            Result = result;
            User = user;
        }

        public User User { get; }
        public PasswordResetResultEnum Result { get; }
    }
}
