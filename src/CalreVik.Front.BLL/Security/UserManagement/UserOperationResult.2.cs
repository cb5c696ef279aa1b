/*
 * Outcome of a user operation: its result code, the affected user when set, and the existing user
 * holding a login on conflict.
 */
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.Front.BLL.Security.UserManagement
{
    public class UserOperationResult
    {
        
        public UserOperationResult(RegistrationResultEnum result , User user = null )
        {
            Result = result;
            User = user;
        }
        
        public User User { get; }
        public User ConflictingUser { get; internal set; }
        public RegistrationResultEnum Result { get; }
    }
}
