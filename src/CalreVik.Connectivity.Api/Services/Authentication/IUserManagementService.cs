/*
 * Contract for checking whether a username and password pair is valid.
 */
namespace CalreVik.Connectivity.Api.Services.Authentication
{
    public interface IUserManagementService
    {
        bool IsValidUser(string username, string password);
    }
}
