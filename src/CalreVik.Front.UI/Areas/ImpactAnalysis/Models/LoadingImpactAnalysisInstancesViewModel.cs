/*
 * Groups impact analysis entries into three lists (published ones, the user's own ones and a
 * general list), plus a flag for whether loading came from the impact analysis page. The
 * constructor starts all three lists empty, so views can enumerate them without null checks.
 */
namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    public class LoadingImpactAnalysisInstancesViewModel
    {
        public List<ImpactAnalysisInstanceViewModel> ImpactAnalysisInstancesPublished { get; set; }

        public List<ImpactAnalysisInstanceViewModel> ImpactAnalysisInstancesForUser { get; set; }

        public List<ImpactAnalysisInstanceViewModel> ImpactAnalysisInstances { get; set; }

        public bool FromImpactAnalysis { get; set; }

        public LoadingImpactAnalysisInstancesViewModel()
        {
            ImpactAnalysisInstances = new List<ImpactAnalysisInstanceViewModel>();
            ImpactAnalysisInstancesPublished = new List<ImpactAnalysisInstanceViewModel>();
            ImpactAnalysisInstancesForUser = new List<ImpactAnalysisInstanceViewModel>();
        }
    }
}
