namespace CalreVik.BLL.Core.Services.Features
{
    /// <summary>
    /// Interface to rebuild hierarchy cache for perf reason
    /// </summary>
    public interface IMenuHierarchyBuilder
    {
        /// <summary>
        /// Subscribe cache event to rebuild the menu hierarchy cache when a relevant change is done
        /// </summary>
        void SubscribeCacheEvent();

        /// <summary>
        /// Loads the repository and rebuild the hierarchy
        /// </summary>
        void RestoreHierarchicalData();
    }
}
