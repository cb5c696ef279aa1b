namespace CalreVik.Connectivity.Strategy
{
    /// <summary>
    /// The Strategy server's address and login; the session token is kept here once the login
    /// has given it.
    /// </summary>
    public class StrategyConnectionProvider
    {
        public StrategyConnectionProvider(string serverName, string login, string password)
        {
            ServerName = serverName;
            Login = login;
            Password = password;
        }

        public string ServerName { get; }
        public string Login { get; }
        public string Password { get; }
        public string AuthenticateToken { get; set; }
    }
}
