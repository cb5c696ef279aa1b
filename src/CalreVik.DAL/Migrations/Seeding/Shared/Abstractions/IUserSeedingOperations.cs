/*
 * Declares user creation, lookup by login and access to the admin user; by default creation
 * records no creating user and no deletion.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IUserSeedingOperations {

        UsersRecord CreateUser(string logonName, string email, string firstName, string lastName, string password, long languageId, long? creationUserId = null, bool isDeleted = false, bool createUserInAzureAD = false);

        UsersRecord GetUser(string login);

        UsersRecord GetAdminUser();
    }

}
