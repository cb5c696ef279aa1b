/*
 * Builds an Oracle connection string once, at construction, from the instance, user, password and
 * timeout, and logs it with the password masked. Each GetConnection call then returns a new
 * unopened OracleConnection that carries that string. Schema and TableType are stored for callers
 * but never enter the connection string, so SetSchema has no effect on later connections.
 */
using System.Data.Common;
using CalreVik.Connectivity.Core;
using NLog;
using Oracle.ManagedDataAccess.Client;
using System.Text.RegularExpressions;

namespace CalreVik.Connectivity.Connection;

public class OracleConnectionProvider : IConnectionProvider<DbConnection>
{
    private readonly ILogger _logger;
    public string Password { get; }
    public string User { get; }
    public string ConnectionString { get; set; }
    public string Instance { get; }
    public string Schema { get; private set; }
    public string? TableType { get; set; }
    public int Timeout { get; }
    // The names under which the connectivity parameters carry these values.
    public string Server => Instance;
    public string Login => User;
    public string? TypeTable => TableType;
    public int TimeOut => Timeout;

    /// <summary>
    /// Timeout is in seconds and defaults to 60. It is assigned before CreateConnectionString runs,
    /// because that method reads it.
    /// </summary>
    public OracleConnectionProvider(string instance, string user, string password, string? schema = null, string? tableType = null, int timeout = 60, ILogger? logger = null)
    {
        Instance = instance;
        User = user;
        Password = password;
        Schema = schema;
        TableType = tableType;
        _logger = logger ?? LogManager.GetCurrentClassLogger();
        Timeout = timeout;

        ConnectionString = CreateConnectionString();

        // The regex masks the password value up to the next semicolon, whether it is bare,
        // double-quoted or single-quoted, in any letter case: "...Password=abc;Data Source=db"
        // becomes "...password=XXXXXXXX;Data Source=db".
        _logger.Info($@"Oracle ConnectionString will be {Regex.Replace(ConnectionString, @"password=(""[^""]*""|'[^']*'|[^;]*)", "password=XXXXXXXX", RegexOptions.IgnoreCase)}");
    }

    private string CreateConnectionString()
    {
        OracleConnectionStringBuilder connectionString = new OracleConnectionStringBuilder()
        {
            UserID = User,
            Password = Password,
            DataSource = Instance,
            ConnectionTimeout = Timeout
        };
        return connectionString.ConnectionString;
    }

    public DbConnection GetConnection()
    {
        _logger.Info("Create connection to Oracle server");
        return new OracleConnection {ConnectionString = ConnectionString};
    }

    public void SetSchema(string schema)
    {
        Schema = schema;
    }
}
