/*
 * Fixed Oracle connection settings held as compile-time constants for the unit tests in this
 * namespace.
 */
namespace CalreVik.Connectivity.Informatica.UnitTests
{
    internal static class ConnectionParameter
    {
        /// <summary>
        /// A full Oracle connect descriptor, so no TNS alias lookup is needed to connect.
        /// </summary>
        public const string Intance = "(DESCRIPTION = (ADDRESS_LIST = (ADDRESS = (PROTOCOL = TCP)(HOST = 192.168.20.53)(PORT = 1521)))(CONNECT_DATA = (SID = ORCL)(SERVER = DEDICATED)))";
        public const string User = "C##INFORMATICA";
        public const string Password = "<password>";
        public const string Schema = "C##INFORMATICA";
    }

}
