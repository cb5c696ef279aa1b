using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Front.BLL.Security.UserManagement;

namespace CalreVik.Front.BLL.Security.Emailing.Abstractions
{
    /// <summary>
    /// Service for sending email to inform user of account's creation
    /// </summary>
    public interface IAccountCreationMailService
    {
        /// <summary>
        /// Create the email and save it
        /// </summary>
        /// <param name="user">The user all the informations</param>
        /// <returns>A message with informations about the succes or the fail of the creation process</returns>
        string CreateEmail(IUserRegistrationInfos user);

        /// <summary>
        /// Send the email created using CreateEmail()
        /// </summary>
        /// <returns>Succes or fail</returns>
        bool SendEmail();
    }

    /// <summary>
    /// Account creation mail when the account is created by another user
    /// </summary>
    public interface IAccountCreationByAnotherUserMailService : IAccountCreationMailService
    {
    }

    /// <summary>
    /// Account creation mail when the final user creates the account
    /// </summary>
    public interface IAccountCreationByFinalUserMailService : IAccountCreationMailService
    {
    }

    /// <summary>
    /// Factory service to get good implementation of IAccountCreationMailService
    /// </summary>
    public interface IAccountCreationMailServiceFactory
    {
        /// <summary>
        /// Get the good sevice
        /// </summary>
        /// <param name="managedBy">How the account is managed</param>
        /// <returns>Good service implementation</returns>
        IAccountCreationMailService GetService(AccountManagedByEnum managedBy);
    }
}
