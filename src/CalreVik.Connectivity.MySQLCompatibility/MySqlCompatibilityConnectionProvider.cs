/*
 * Builds a MySQL connection string from server, credentials, port and an optional schema, and
 * hands out MySqlConnector connections that use it. The string is cached in ConnectionString and
 * rebuilt both in the constructor and in SetSchema, so a schema change applies to every connection
 * created afterwards.
 */
using System;
using System.Data.Common;
using CalreVik.Connectivity.Core;
using MySqlConnector;
using NLog;

namespace CalreVik.Connectivity.MySQLCompatibility;

public class MySqlCompatibilityConnectionProvider : IConnectionProvider<DbConnection>
{ 
    private readonly ILogger _logger;
    
    public MySqlCompatibilityConnectionProvider(string server, string user, string password, string port, string schema = null, ILogger logger = null)
    {
        Server = server;
        User = user;
        Password = password;
        // A non-numeric port throws FormatException, and a negative or too-large port throws
        // OverflowException, before any other field is used; a null port becomes 0.
        Port = Convert.ToUInt32(port);
        Schema = schema;
        _logger = logger ?? LogManager.GetCurrentClassLogger();
        // The connection string is built here and rebuilt by SetSchema, so GetConnection uses
        // the current schema.
        ConnectionString = CreateConnectionString();
    }
    
    public string Server { get; }
    public string User { get; }
    public string Login => User;
    public string Password { get; }
    public uint Port { get; }
    public string Schema { get; private set; }
    public string ConnectionString { get; private set; }
    
    /// <summary>
    /// Reads the current property values, so Schema must be assigned before this is called.
    /// </summary>
    private string CreateConnectionString()
    {
        var connStringBuilder = new MySqlConnectionStringBuilder();
        
        // User, Password and Schema are left out of the string when null or empty, while Server
        // and Port are always written; for example, schema "" produces no Database entry.
        if (!string.IsNullOrEmpty(User))
        {
            connStringBuilder.UserID = User;
        }
        
        if (!string.IsNullOrEmpty(Password))
        {
            connStringBuilder.Password = Password;
        }
        
        connStringBuilder.Server = Server;
        
        if (!string.IsNullOrEmpty(Schema))
        {
            connStringBuilder.Database = Schema;
        }
        connStringBuilder.Port = Port;

        return connStringBuilder.ConnectionString;
    }
    
    /// <summary>
    /// Each call returns a new, unopened connection that the provider keeps no reference to, so the
    /// caller opens and disposes it.
    /// </summary>
    public DbConnection GetConnection()
    {
        _logger.Info("Create connection to MySqlCompatiblity");
        return new MySqlConnection
        {
            ConnectionString = ConnectionString,
        };
    }

    /// <summary>
    /// Passing null or empty removes the database entry from connections created after this call.
    /// </summary>
    public void SetSchema(string schema)
    {
        Schema = schema;
        ConnectionString = CreateConnectionString();
    }
}
