/*
 * Pairs an event trigger id with a tick flag for a checkbox list.
 */
namespace CalreVik.Front.UI.Areas.Administration.Models.Workflows
{
    public class EventTriggerViewModel
    {
        public long Id { get; set; }
        public bool IsChecked { get; set; }
    }
}
