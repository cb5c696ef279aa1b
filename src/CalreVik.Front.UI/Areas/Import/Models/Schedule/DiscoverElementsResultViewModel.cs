/*
 * Carries the outcome of a discovery step: rendered HTML, whether it completed, and whether and
 * where to redirect.
 */
namespace CalreVik.Front.UI.Areas.Import.Models.Schedule;

public class DiscoverElementsResultViewModel
{
    public bool RedirectToScheduleList { get; set; }
    
    public bool IsComplete { get; set; }
    
    public string Html { get; set; }
    
    public string UrlToRedirect { get; set; }
}
