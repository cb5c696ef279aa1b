/*
 * Seeds user accounts and looks them up by login. CreateUser returns the existing user when the
 * login is already present; otherwise it saves a new enabled, customer-visible account, optionally
 * marked as deleted. GetAdminUser resolves the "Admin" account and throws SeedingException when it
 * is absent.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Technical;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class UserSeedingOperations : Abstractions.IUserSeedingOperations
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();


        private readonly IUsersRecordRepository _usersRepository;
        private IUserSettingsRecordRepository _userSettingsRepository;

        public UserSeedingOperations(IUsersRecordRepository usersRepository, IUserSettingsRecordRepository userSettingsRepository)
        {
            _usersRepository = usersRepository;
            _userSettingsRepository = userSettingsRepository;
        }

        /// <summary>
        /// An existing user is returned without any of its fields updated. Password is assigned
        /// exactly as passed, and CreationTime takes DateTime.Now, which is local time.
        /// </summary>
        public UsersRecord CreateUser(string login, string email, string firstName, string lastName, string password, long languageId, long? creationUserId, bool isDeleted = false, bool createUserInAzureAD = false)
        {
            var user = GetUser(login);
            if (user == null)
            {
                user = new Model.UsersRecord()
                {
                    Login = login,
                    Email = email,
                    FirstName = firstName,
                    LastName = lastName,
                    Password = password,
                    DefaultLanguageId = languageId,
                    CreationUserId = creationUserId,
                    CreationTime = DateTime.Now,
                    AccountEnabled = true,
                    VisibleForCustomer = true
                };


                // Marking as deleted needs creationUserId, which becomes DeleteUserId; without it
                // an Exception is thrown before anything is saved. Example: isDeleted true with
                // creationUserId 1 sets DeleteUserId 1 and DeleteTime to now.
                if(isDeleted)
                {
                    user.DeleteUserId = creationUserId ?? throw new Exception("No userid supplied for DeleteUserId");
                    user.DeleteTime = DateTime.Now;
                }
                _usersRepository.Save(user);
                

                Logger.Info($"Created UsersRecord with id {user.EntityId}");
            }

            return user;
        }

        /// <summary>
        /// Returns null when no user has this login; CreateUser relies on that null to decide
        /// whether to create.
        /// </summary>
        public UsersRecord? GetUser(string login)
        {
            return _usersRepository.GetByLogin(login, true);
        }

        /// <summary>
        /// The login "Admin" is passed to GetByLogin as written; a missing admin stops seeding with
        /// SeedingException instead of returning null.
        /// </summary>
        public UsersRecord GetAdminUser()
        {
            var user = GetUser("Admin");
            if (user is null)
                throw new SeedingException("Unable to find default user \"Admin\"");

            return user;
        }
    }
}
