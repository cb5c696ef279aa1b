/*
 * Token usage names set by nameof, so each value equals its member name.
 */
namespace CalreVik.Contracts.Constants.User;

public static class UserTokensUsageKeys
{
    public const string ResetPassword = nameof(ResetPassword);
    public const string ApiAccess = nameof(ApiAccess);
}
