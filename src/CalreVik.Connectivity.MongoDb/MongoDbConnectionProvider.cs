/*
 * Holds the user, password, server host and app name for a MongoDB connection and builds an SRV
 * connection URI from them whenever asked.
 */
using System;
using System.Security.Cryptography;

namespace CalreVik.Connectivity.MongoDb;
public class MongoDbConnectionProvider
{
    private string _connectionString;

    public string User { get; }
    public string Password { get; }
    public string Server { get; }
    public string AppName { get; }
    public string Login => User;
    public string DatabaseName { get; set; }


    /// <param name="user"></param>
    /// <param name="password"></param>
    /// <param name="server"></param>
    /// <param name="appName"></param>
    public MongoDbConnectionProvider(string user, string password, string server, string appName)
    {
        User = user;
        Password = password;
        Server = server;
        AppName = appName;

    }

    public string GetConnectionString()
    {
        // Ensure the password is URL-encoded
        var encodedPassword = Uri.EscapeDataString(Password);

        // Construct the connection string
        _connectionString = $"mongodb+srv://{User}:{encodedPassword}@{Server}/{AppName}";
        return _connectionString;
    }
}
