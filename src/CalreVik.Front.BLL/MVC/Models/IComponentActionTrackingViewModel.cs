/*
 * View model contract holding an action tracking flag, a context string, an optional metadata id
 * and search content.
 */
namespace CalreVik.Front.BLL.MVC.Models
{
    public interface IComponentActionTrackingViewModel
    {
        bool ActiveActionTracking { get; set; }
        string ActionTrackingContext { get; set; }
        long? MetadataIdActionTracking { get; set; }
        string SearchContentActionTracking { get; set; }
    }
}
