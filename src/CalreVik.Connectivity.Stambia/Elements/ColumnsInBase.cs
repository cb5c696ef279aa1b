/*
 * Holds a column's full name, technology and server name, with an optional provider comment.
 */
namespace CalreVik.Connectivity.Stambia.Elements
{
    public class ColumnsInBase
    {
        public ColumnsInBase(string fullName, string technology, string serverName)
        {
            FullName = fullName;
            Technology = technology;
            ServerName = serverName;
        }

        /// <summary>
        /// The four-argument overload chains to the three-argument one, so ProviderComment is set
        /// only here and stays null otherwise.
        /// </summary>
        public ColumnsInBase(string fullName, string technology, string providerComment, string serverName) : this(fullName, technology, serverName)
        {
            ProviderComment = providerComment;
        }

        public string FullName { get; set; }

        public string Technology { get; set; }

        public string ProviderComment { get; set; }

        public string ServerName { get; set; }
    }
}
