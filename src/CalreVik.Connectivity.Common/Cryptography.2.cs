/*
 * Returns a fixed salt string and a fixed key string, each built through a StringBuilder and
 * handed back as a plain string.
 */
using System.Security;
using System.Text;

namespace CalreVik.Connectivity.Common
{
	public static class Cryptography
	{
		public static string ConnectorSalt()
		{
			SecureString ss = new SecureString();
			return new StringBuilder("CONNECTOR_SALT_PLACEHOLDER").ToString();
		}

		public static string ConnectorKey()
		{
			return new StringBuilder("CONNECTOR_KEY_PLACEHOLDER").ToString();
		}
	}
}
