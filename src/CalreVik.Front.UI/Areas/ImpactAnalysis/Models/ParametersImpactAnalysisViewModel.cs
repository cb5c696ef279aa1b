/*
 * Bundles what the impact analysis parameters panel needs: the domain context, the metadata
 * categories from the meta-model area and the display settings.
 */
using CalreVik.Front.UI.Areas.Administration.Models.MetaModel;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    public class ParametersImpactAnalysisViewModel
    {
        public DomainImpactAnalysisViewModel DomainsContext { get; set; }
        public List<MetadataCategoryForMetaModelViewModel> MetadataCategories { get; set; }
        public DisplayParametersImpactAnalysisViewModel DisplayParameters { get; set; }
    }
}
