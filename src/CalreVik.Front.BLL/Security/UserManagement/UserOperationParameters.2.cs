/*
 * Options for saving a user or changing account state: target state, who manages the account,
 * acting user, welcome email.
 */
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.Front.BLL.Security.UserManagement
{
    public class UserOperationParameters
    {
        public AccountStatesEnum AccountState { get; set; }
        public AccountManagedByEnum OperationDoneBy { get; set; }
        public IUserInfos ActingUser { get; set; }
        public bool SendWelcomeEmail { get; set; }
    }
}
