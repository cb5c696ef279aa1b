/*
 * Supplies the password policy in force and checks passwords against it.
 */
namespace CalreVik.Front.BLL.Security.UserManagement.Password
{
    public class UserPasswordPolicyService : IUserPasswordPolicyService
    {
        /// <summary>
        /// Returns a fresh default PasswordPolicy on every call, so a change to one instance's
        /// MinLength does not affect later calls.
        /// </summary>
        public PasswordPolicy GetActivePolicy()
        {
            return new PasswordPolicy();
        }

        public bool ValidatePolicy(PasswordPolicy policy, string password)
        {
            return policy.Validate(password);
        }

        public bool ValidatePolicy(string password)
        {
            var policy = GetActivePolicy();
            return ValidatePolicy(policy, password);
        }
    }
}
