/*
 * Pairs the domain context with the metadata categories shown on the impact analysis parameter
 * view; the caller sets both.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.UI.Areas.Administration.Models.MetaModel;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    /// <summary>
    /// Class to to display the parameter view
    /// </summary>
    public class ParameterImpactAnalysisViewModel
    {
        public DomainImpactAnalysisViewModel DomainsContext { get; set; }
        public List<MetadataCategoryForMetaModelViewModel> MetadataCategories { get; set; }
    }
}
