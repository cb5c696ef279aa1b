/*
 * Holds the old password, new password and confirmation as settable strings.
 */
namespace CalreVik.Front.BLL.Password
{
    public interface IUserPasswordResetInfos
    {
        string OldPassword { get; set; }
        string Password { get; set; }
        string ConfirmPassword { get; set; }
    }
}
