/*
 * Groups impact analysis view models into published analyses and the user's own; neither list is
 * created here.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    public class LoadingImpactAnalysisInstancesViewModel
    {
        public List<ImpactAnalysisInstanceViewModel> ImpactAnalysisInstancesPublished { get; set; }
        public List<ImpactAnalysisInstanceViewModel> ImpactAnalysisInstancesForUser { get; set; }
    }
}
