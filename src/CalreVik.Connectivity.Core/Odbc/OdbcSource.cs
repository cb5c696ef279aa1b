namespace CalreVik.Connectivity.Core.Odbc
{
    /// <summary>
    /// class for common keeping ODBC source properties
    /// </summary>
    public class OdbcSource
    {
        #region variables
        /// <summary>
        /// Database technology
        /// </summary>
        public string Technology = string.Empty;

        /// <summary>
        /// Database name
        /// </summary>
        public string DatabaseName = string.Empty;

        /// <summary>
        /// Database schema name
        /// </summary>
        public string SchemaName = string.Empty;

        /// <summary>
        /// Database server name
        /// </summary>
        public string ServerName = string.Empty;

        #endregion 
    }
}
