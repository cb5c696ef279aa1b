/*
 * Builds a PostgreSQL connection string once, at construction, from the host, port, database, user
 * and password, and logs it with the password masked. Each GetConnection call returns a new
 * unopened NpgsqlConnection with that string. The schema is only stored for callers and is not
 * part of the connection string, so SetSchema changes no connection.
 */
using System.Data.Common;
using CalreVik.Connectivity.Core;
using Npgsql;
using NLog;
using System.Text.RegularExpressions;

namespace CalreVik.Connectivity.Connection;

public class PostgreSQLConnectionProvider : IConnectionProvider<DbConnection>
{
    private readonly ILogger _logger;
    public string Password { get; }
    public string User { get; }
    public string ConnectionString { get; set; }
    public string Server { get; }
    public string Schema { get; private set; }
    public int Port { get; }
    public string Database { get; }
    public SslMode SslMode { get; }
    // The name under which the connectivity parameters carry the user.
    public string Login => User;

    public PostgreSQLConnectionProvider(string server, int port, string database, string user, string password, string? schema = null, ILogger? logger = null)
    {
        Server = server;
        Port = port;
        Database = database;
        User = user;
        Password = password;
        Schema = schema;
        _logger = logger ?? LogManager.GetCurrentClassLogger();

        ConnectionString = CreateConnectionString();

        _logger.Info($@"PostgreSQL ConnectionString will be {Regex.Replace(ConnectionString, @"password=(""[^""]*""|'[^']*'|[^;]*)", "password=XXXXXXXX", RegexOptions.IgnoreCase)}");
    }

    private string CreateConnectionString()
    {
        NpgsqlConnectionStringBuilder connectionString = new NpgsqlConnectionStringBuilder()
        {
            Host = Server,
            Database = Database,
            Username = User,
            Password = Password,
            Port = Port
        };
        return connectionString.ConnectionString;
    }

    public DbConnection GetConnection()
    {
        _logger.Info("Create connection to PostgreSQL");
        // Each call returns a separate, unopened connection built from whatever ConnectionString
        // holds at that moment; opening and disposing it is left to the caller.
        return new NpgsqlConnection { ConnectionString = ConnectionString};
    }

    public void SetSchema(string schema)
    {
        Schema = schema;
    }
}
