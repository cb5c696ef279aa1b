/*
 * Plain property bags that each hold one connector type's connection parameters for the
 * connectivity API. They carry no logic, so their meaning lies wholly in the property names that
 * parameters are matched against.
 */
namespace CalreVik.Connectivity.Api.Settings
{
    /// <summary>
    /// Connection settings of a connector; the factory reads each connectivity parameter under
    /// the name of its property.
    /// </summary>
    public class SnowflakeSettings
    {
        public string Account { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string Role { get; set; }
        public string Server { get; set; }
        public string WareHouse { get; set; }
        public string AuthenticationTypeSnowflake { get; set; }
        public string ClientSecret { get; set; }
        public string TokenPat { get; set; }
        public string PrivateKey { get; set; }
        public string PrivateKeyPwd { get; set; }
    }

    /// <summary>
    /// Each class stands alone with no shared base, so a parameter common to several connectors,
    /// such as Login or Password, is declared again in each one.
    /// </summary>
    public class StarburstSettings
    {
        public string Cluster { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string DatabaseName { get; set; }
    }

    public class StrategySettings
    {
        public string Server { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
    }

    public class TableauSettings
    {
        public string Server { get; set; }
        public string Address { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string Version { get; set; }
        public string AuthenticationTypeTableau { get; set; }
    }

    /// <summary>
    /// TalendSettings and DbtSettings have the same single Path property but remain separate types.
    /// </summary>
    public class TalendSettings
    {
        public string Path { get; set; }
    }

    public class DbtSettings
    {
        public string Path { get; set; }
    }
}
