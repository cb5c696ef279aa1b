namespace CalreVik.Connectivity.SAPHana;

using System.Data.Common;
using CalreVik.Connectivity.Core;
using Sap.Data.Hana;
using NLog;
using System;


/// <summary>
/// Class connection provider SAP Hana
/// </summary>
public class SapHanaConnectionProvider : IConnectionProvider<DbConnection>
{
    private readonly ILogger _logger;

    /// <summary>
    /// Gets password
    /// </summary>
    public string Password { get; }

    /// <summary>
    /// Gets user
    /// </summary>
    public string User { get; }

    public string Login => User;

    /// <summary>
    /// Gets server
    /// </summary>
    public string Server { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="SapHanaConnectionProvider" /> class.
    /// </summary>
    /// <param name="server">Server</param>
    /// <param name="user">user</param>
    /// <param name="password">password</param>
    /// <param name="logger">nlog logger</param>
    public SapHanaConnectionProvider(string server, string user, string password, ILogger? logger = null)
    {
        Server = server;
        User = user;
        Password = password;
        // Falls back to the class logger when none is injected, so _logger is never null.
        _logger = logger ?? LogManager.GetCurrentClassLogger();
    }

    /// <summary>
    /// Create connection string.
    /// </summary>
    /// <returns>Connection string.</returns>
    private string CreateConnectionString()
    {
        // The builder escapes values such as a password holding ';' or '=' that plain
        // concatenation would split into extra keywords.
        var builder = new HanaConnectionStringBuilder
        {
            Server = this.Server,
            UserID = this.User,
            Password = this.Password,
        };

        return builder.ToString();
    }

    /// <inheritdoc />
    public DbConnection? GetConnection()
    {
        _logger.Info("Create connection to sap hana server");
        // The connection is returned unopened; the caller opens it and owns its disposal.
        return new HanaConnection(this.CreateConnectionString());
    }

    public void SetSchema(string schema)
    {
        throw new NotImplementedException();
    }
}
