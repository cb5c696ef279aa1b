/*
 * Contract for turning a clear password into a hash and checking a clear password against a stored
 * hash.
 */
namespace CalreVik.Front.BLL.Security.UserManagement.Password
{
    public interface IUserPasswordHashService
    {
        string ComputeHash(string clearPassword);
        bool VerifyHash(string clearPassword, string passwordHash);
    }
}
