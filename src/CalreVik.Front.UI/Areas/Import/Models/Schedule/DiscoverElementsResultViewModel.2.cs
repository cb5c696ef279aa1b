/*
 * Result of an element discovery request: the rendered HTML, a completion flag, and whether and
 * where to redirect.
 */
namespace CalreVik.Front.UI.Areas.Import.Models.Schedule
{
    public class DiscoverElementsResultViewModel
    {
        public bool RedirectToScheduleList { get; set; }
        public bool IsComplete { get; set; }
        public string Html { get; set; }
        public string UrlToRedirect { get; set; }
    }
}
