namespace CalreVik.Front.BLL.MVC.Models
{
    /// <summary>
    ///     This interface manage the action tracking component in the view
    /// </summary>
    public interface IComponentActionTrackingViewModel
    {
        /// <summary>
        /// Does the page is in action tracking mode
        /// </summary>
        bool ActiveActionTracking { get; set; }

        /// <summary>
        /// The action context to track
        /// </summary>
        string ActionTrackingContext { get; set; }

        /// <summary>
        /// The Metadata id we track the action
        /// </summary>
        long? MetadataIdActionTracking { get; set; }

        /// <summary>
        /// The search content for Ai Search or Simple Search
        /// </summary>
        string SearchContentActionTracking { get; set; }        
    }
}
