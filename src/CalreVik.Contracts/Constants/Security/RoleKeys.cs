/*
 * Names the security roles; values may differ from names, e.g. DataAnalyst is "Data Analyst" with
 * a space and SimpleUser is "User".
 */
namespace CalreVik.Contracts.Constants.Security;

public class RoleKeys
{
    public const string Administrator = "Administrator";
    public const string DataAnalyst = "Data Analyst";
    public const string DataSteward = "Data Steward";
    public const string SimpleUser = "User";
    public const string Everyone = "Everyone";
}
