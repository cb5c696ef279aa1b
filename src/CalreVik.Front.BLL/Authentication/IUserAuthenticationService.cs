/*
 * Contract that looks up a user for authentication by login and password, by id or by email, each
 * returning an authentication result.
 */
namespace CalreVik.Front.BLL.Authentication
{
    public interface IUserAuthenticationService
    {
        UserAuthenticationResult GetByLoginAndPassword(string login, string password);
        UserAuthenticationResult GetById(long userId);
        UserAuthenticationResult GetByEmail(string preferredUsername);
    }
}
