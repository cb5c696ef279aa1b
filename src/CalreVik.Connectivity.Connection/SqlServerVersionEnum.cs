/*
 * Server kind detected from @@VERSION; Unknown (0) is the default.
 */
namespace CalreVik.Connectivity.Connection;

public enum SqlServerVersionEnum
{
    Unknown = 0,
    SqlServer = 1,
    SqlAzure = 2
}
