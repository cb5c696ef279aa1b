namespace CalreVik.Framework.Cache
{
    /// <summary>
    /// Returns a lifetime of a cached collection, in minutes.
    /// </summary>
    public interface ICacheLifetimeManager
    {
        /// <summary>
        /// The result is used as an absolute expiry in minutes from first load.
        /// </summary>
        int GetCollectionLifetime(string collectionKey);
    }
}
