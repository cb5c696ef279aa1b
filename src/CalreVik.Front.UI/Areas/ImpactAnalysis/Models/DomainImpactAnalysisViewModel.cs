/*
 * Carries the selectable domain ids for the impact analysis domain picker, with flags for the
 * parameters, new-item and import contexts.
 */
namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    public class DomainImpactAnalysisViewModel
    {
        public List<long> DomainsIdsSelectable { get; set; }
        public bool ForParameters { get; set; }
        public bool IsNew { get; set; }

        public bool ForImport { get; set; }
    }
}
