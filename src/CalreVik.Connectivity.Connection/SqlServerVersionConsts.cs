/*
 * Markers searched for in @@VERSION text to classify the server.
 */
namespace CalreVik.Connectivity.Connection;

public class SqlServerVersionConsts
{
    public const string SqlAzure = "Microsoft SQL Azure";
    public const string SqlServer = "Microsoft SQL Server";
}
