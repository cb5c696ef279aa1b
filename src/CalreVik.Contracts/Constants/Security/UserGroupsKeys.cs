namespace CalreVik.Contracts.Constants.Security;

public static class UserGroupsKeys
{
    // warning not permission profile standard like super admin, technical admin, functional admin,...
    // the value of these constant is used to do a simple filter in each cards of usergroups page
    public const string Administrator = "Administrator";
    /// <summary>
    /// SimpleUser filters on "User", not on "SimpleUser".
    /// </summary>
    public const string SimpleUser = "User";
}
