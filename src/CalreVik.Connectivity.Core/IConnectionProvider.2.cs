namespace CalreVik.Connectivity.Core
{
    /// <summary>
    /// TConnection is unconstrained, so any connection type can be provided.
    /// </summary>
    public interface IConnectionProvider<TConnection>
    {
        /// <summary>
        /// Get connection
        /// </summary>
        /// <returns>Connexion</returns>
        TConnection GetConnection();
    }
}
