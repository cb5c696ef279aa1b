/*
 * Picks which account-creation mail service to use from the way the account is managed. Both
 * services are injected once and handed out as the same instances on every call.
 */
using CalreVik.Front.BLL.Security.Emailing.Abstractions;
using CalreVik.Front.BLL.Security.UserManagement;

namespace CalreVik.Front.BLL.Security.Emailing
{
    public class AccountCreationMailServiceFactory : IAccountCreationMailServiceFactory
    {
        private readonly IAccountCreationByAnotherUserMailService _byAnotherUserMailService;
        private readonly IAccountCreationByFinalUserMailService _byFinalUserMailService;

        public AccountCreationMailServiceFactory(IAccountCreationByAnotherUserMailService byAnotherUserMailService, 
            IAccountCreationByFinalUserMailService byFinalUserMailService)
        {
            _byAnotherUserMailService = byAnotherUserMailService;
            _byFinalUserMailService = byFinalUserMailService;
        }

        /// <summary>
        /// ByFinalUser yields the final-user service and ByAnotherUser the another-user service.
        /// Any other value throws NotImplementedException naming that value, for example an integer
        /// cast to AccountManagedByEnum that matches no declared member. Because the same instance
        /// comes back each time, its CreateEmail and SendEmail calls share that instance's stored
        /// user and body.
        /// </summary>
        public IAccountCreationMailService GetService(AccountManagedByEnum managedBy)
        {
            switch(managedBy)
            {
                case AccountManagedByEnum.ByFinalUser:
                    return _byFinalUserMailService;
                case AccountManagedByEnum.ByAnotherUser:
                    return _byAnotherUserMailService;
                default:
                    throw new NotImplementedException("Unhandled case : " + managedBy.ToString());
            }
        }
    }
}
