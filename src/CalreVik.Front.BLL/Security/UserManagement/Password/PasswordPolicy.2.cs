/*
 * Password rule: the password must not be blank and must be at least MinLength characters long
 * once trimmed.
 */
namespace CalreVik.Front.BLL.Security.UserManagement.Password
{
    public class PasswordPolicy
    {
        public int MinLength;
       
        public PasswordPolicy()
        {
            this.MinLength = 6;
        }

        public bool Validate(string? password)
        {
            if (string.IsNullOrWhiteSpace(password))
            {
                return false;
            }
            // Surrounding spaces are not counted. With the default MinLength of 6, "  abc12  "
            // trims to 5 characters and fails, while "abc123" passes.
            if (password.Trim().Length < this.MinLength)
                return false;

            return true;
        }
    }
}
