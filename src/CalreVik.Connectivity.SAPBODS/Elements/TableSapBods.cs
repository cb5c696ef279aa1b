/*
 * Table entry of a datastore. It holds a type and a database id next to the base Name and Id, and
 * it runs no queries itself.
 */
using System.Data.Common;
using NLog;

namespace CalreVik.connectivity.SAPBODS.Elements;

public class TableSapBods : SapBodsElement
{
    public TableSapBods(DbConnection dbConnection, string connectionDatabaseType, ILogger  logger) : base(dbConnection, connectionDatabaseType, logger)
    {
    }

    public string Type { get; set; }
    
    public string IdDatabase { get; set; }

}
