/*
 * Contract for reading the active password policy and checking a password against that policy or
 * against one passed in.
 */
namespace CalreVik.Front.BLL.Security.UserManagement.Password
{
    public interface IUserPasswordPolicyService
    {
        PasswordPolicy GetActivePolicy();
        bool ValidatePolicy(PasswordPolicy policy, string password);
        bool ValidatePolicy(string password);
    }
}
