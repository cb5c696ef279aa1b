/*
 * Holds the group-by choice for an analysis report, an integer enum id plus its selectable
 * options, with the option list starting empty.
 */
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    [Serializable]
    public class AnalysisReportResultViewModel
    {
        public AnalysisReportResultViewModel()
        {
            GroupByFilterOptions = new List<SelectListItem>();
        }

        public int GroupByFilterEnumId { get; set; }

        public IEnumerable<SelectListItem> GroupByFilterOptions { get; set; }
    }
}
