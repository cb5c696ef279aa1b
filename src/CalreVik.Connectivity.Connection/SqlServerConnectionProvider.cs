/*
 * Builds a SQL Server connection string from the server, credentials, authentication method,
 * encryption flag and an optional database, and hands out connections that carry it. GetConnection
 * opens each new connection once to query @@VERSION, records the server kind in Version and then
 * closes it. Callers therefore receive a closed connection, and Version reflects the most recent
 * call. SetSchema rebuilds the string, so only connections created after it target the new
 * database.
 */
using System.Data.Common;
using CalreVik.Connectivity.Core;
using Microsoft.Data.SqlClient;
using NLog;
using System.Text.RegularExpressions;

namespace CalreVik.Connectivity.Connection;

public class SqlServerConnectionProvider : IConnectionProvider<DbConnection>
{
    private readonly ILogger _logger;
    private bool _isEncrypt;
    public string Password { get; }
    public string User { get; }
    public string ConnectionString { get; set; }
    public string Server { get; }
    public string Schema { get; private set; }
    public SqlServerVersionEnum Version { get; set; }
    public SqlAuthenticationMethod Authentication { get; set; }
    // The names under which the connectivity parameters carry these values.
    public string Instance => Server;
    public string Login => User;
    public string DatabaseName => Schema;
    public bool IsEncrypt => _isEncrypt;
    
    public SqlServerConnectionProvider(string server, string user, string password, SqlAuthenticationMethod authentication,string? schema = null, ILogger? logger = null, bool isEncrypt = false)
    {
        Server = server;
        User = user;
        Password = password;
        Schema = schema;
        Authentication = authentication;
        _isEncrypt = isEncrypt;
        _logger = logger ?? LogManager.GetCurrentClassLogger();

        ConnectionString = CreateConnectionString();

        _logger.Info($@"Sql Server ConnectionString will be {Regex.Replace(ConnectionString, @"password=(""[^""]*""|'[^']*'|[^;]*)", "password=XXXXXXXX", RegexOptions.IgnoreCase)}");
    }

    private string CreateConnectionString()
    {
        SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder();
        // NotSpecified selects Windows integrated security, and User and Password are then left
        // out entirely. Any other method sends the chosen method plus whichever credentials are
        // non-empty.
        if (Authentication == SqlAuthenticationMethod.NotSpecified)
        {
            connectionString.IntegratedSecurity = true;
        }
        else
        {
            connectionString.Authentication = Authentication;
            if (!string.IsNullOrEmpty(User))
            {
                connectionString.UserID = User;
            }
            if (!string.IsNullOrEmpty(Password))
            {
                connectionString.Password = Password;
            }
        }

        connectionString.DataSource = Server;
        // Schema serves as the database name here. A null or empty value leaves Initial Catalog
        // out, so the server uses the login's default database.
        if (!string.IsNullOrEmpty(Schema))
        {
            connectionString.InitialCatalog = Schema;
        }

        connectionString.Encrypt = _isEncrypt;
        return connectionString.ConnectionString;
    }

    public DbConnection GetConnection()
    {
        _logger.Info("Create connection to Sql Server server");
        SqlConnection dbConnection = new SqlConnection();
        dbConnection.ConnectionString = ConnectionString;
        ExtractSqlServerVersion(dbConnection);
        return dbConnection;
    }

    private void ExtractSqlServerVersion(SqlConnection dbConnection)
    {
        string fullVersion = string.Empty;
        try
        {
            // Opening requires the server to be reachable. Any failure while opening or reading is
            // logged and swallowed, so GetConnection still returns the connection.
            dbConnection.Open();

            using (SqlDataReader reader = new SqlCommand("SELECT @@VERSION AS Version;", dbConnection).ExecuteReader())
            {
                if (reader.Read())
                {
                    fullVersion = (string)reader["Version"];
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error retrieving SQL Server version");
            Version = SqlServerVersionEnum.Unknown;
        }
        finally
        {
            dbConnection.Close();
        }

        // After a failure, fullVersion is still empty, and an empty string maps to Unknown.
        Version = CastSqlServerVersion(fullVersion);
    }
    
    private SqlServerVersionEnum CastSqlServerVersion(string version)
    {
        if (version.Contains(SqlServerVersionConsts.SqlAzure))
        {
            return SqlServerVersionEnum.SqlAzure;
        }

        if (version.Contains(SqlServerVersionConsts.SqlServer))
        {
            return SqlServerVersionEnum.SqlServer;
        }
        
        return SqlServerVersionEnum.Unknown;
    }

    public void SetSchema(string schema)
    {
        Schema = schema;
        ConnectionString = CreateConnectionString();
    }
}
