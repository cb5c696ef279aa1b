/*
 * Supplies the connector salt and key as fixed text taken from literals. Each call builds a new
 * string with the same content.
 */
using System.Text;

namespace CalreVik.Connectivity.Common
{
    public static class Cryptography
    {
        public static string ConnectorSalt()
        {
            var s = new System.Security.SecureString();
            return new StringBuilder(@"CONNECTOR_SALT_PLACEHOLDER").ToString();    // SECURITY_STRING
        }

        public static string ConnectorKey()
        {
            return new StringBuilder(@"CONNECTOR_KEY_PLACEHOLDER").ToString();
        }
    }
}
