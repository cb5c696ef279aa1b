/*
 * Immutable result of a forgot-password request: a result code and, optionally, the user
 * concerned.
 */
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.Front.BLL.Security.ForgotPassword
{
    public class UserPasswordForgotResult
    {
        public UserPasswordForgotResult(UserPasswordForgotResultEnum result)
        {
            Result = result;   
        }

        /// <summary>
        /// A call with only a result binds to the one-argument constructor, because C# prefers the
        /// overload that needs no default argument; both leave User null in that case.
        /// </summary>
        public UserPasswordForgotResult(UserPasswordForgotResultEnum result, User? user = null)
        {
            Result = result;
            User = user;
        }
        public User? User { get; }

        public UserPasswordForgotResultEnum Result { get; }
    }
}
