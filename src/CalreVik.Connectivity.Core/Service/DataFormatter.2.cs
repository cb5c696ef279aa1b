/*
 * Maps technology keys to display names, ignoring case. For example, "SQLSERVER" gives "Sql
 * Server", while an unknown name such as "MySQL" comes back unchanged.
 */
namespace CalreVik.Connectivity.Core.Service;

public static class DataFormatter
{
    public static string GetFormattedTechnologyName(string technology)
    {
        switch (technology.ToLower())
        {
            case "sqlserver":
                return "Sql Server";
            case "oracle":
                return "Oracle";
            case "snowflake":
                return "Snowflake";
            case "postgres":
                return "PostgreSQL";
            default:
                return technology;
        }
    }
}
