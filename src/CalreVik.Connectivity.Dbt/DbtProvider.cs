/*
 * Holds the root directory that the dbt discovery service scans for manifests. GetFullPath
 * resolves a path against that directory. When no logger is given, the provider falls back to
 * NLog's logger for the current class.
 */
using NLog;

namespace CalreVik.Connectivity.Dbt
{
    public class DbtProvider
    {
        #region Fields

        private readonly ILogger _logger;
        public readonly string PathDirectory;

        #endregion Fields

        #region Constructors

        public DbtProvider(string pathDirectory, ILogger? logger = null)
        {
            PathDirectory = pathDirectory;
            _logger = logger ?? LogManager.GetCurrentClassLogger();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// For example, "/data/dbt" and "a/m.json" give "/data/dbt/a/m.json". A rooted path
        /// argument is returned as it is.
        /// </summary>
        public string GetFullPath(string path)
        {
            return Path.Combine(PathDirectory, path);
        }
        #endregion Methods
    }
}
