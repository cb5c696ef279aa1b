/*
 * Supplies fixed connection settings as compile-time constants: a connect descriptor, a user name,
 * a password and a schema name, which callers embed when they compile.
 */
namespace CalreVik.Connectivity.Informatica.UnitTests
{
    static class ConnectionParameter
    {
        public const string Intance = "(DESCRIPTION = (ADDRESS_LIST = (ADDRESS = (PROTOCOL = TCP)(HOST = 192.168.20.53)(PORT = 1521)))(CONNECT_DATA = (SID = ORCL)(SERVER = DEDICATED)))";
        public const string User = "C##INFORMATICA";
        public const string Password = "<password>";
        public const string Schema = "C##INFORMATICA";
    }
}
