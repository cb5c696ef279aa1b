using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.Front.BLL.Security.UserManagement
{
    /// <summary>
    /// Describes the requested account change. ActingUser may be null, and then tracking and
    /// deletion are recorded without an acting user Id.
    /// </summary>
    public class UserOperationParameters
    {
        public AccountStatesEnum AccountState { get; set; }
        public AccountManagedByEnum OperationDoneBy { get; set; }

        /// <summary>
        /// Do not forget to set when relevant
        /// </summary>
        public IUserInfos? ActingUser { get; set; }

        /// <summary>
        /// Send a welcome email to the created user, if TRUE. This is to manage in code manipulation && local AD imports
        /// </summary>
        public bool SendWelcomeEmail { get; set; }
    }
}
