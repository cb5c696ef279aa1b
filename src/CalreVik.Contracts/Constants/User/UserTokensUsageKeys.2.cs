/*
 * String keys naming the two usages a user token can carry.
 */
namespace CalreVik.Contracts.Constants.User
{
    public static class UserTokensUsageKeys
    {
        public const string ResetPassword = "ResetPassword";
        public const string ApiAccess = "ApiAccess";
    }
}
