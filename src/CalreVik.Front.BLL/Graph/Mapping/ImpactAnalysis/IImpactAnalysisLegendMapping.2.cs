/*
 * Builds the legend of the impact analysis graph from the list of metadata types given.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Graph.Model.Common;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis
{
    public interface IImpactAnalysisLegendMapping
    {
        GraphLegendModel GetImpactAnalysisLegend(List<MetadataType> metadataTypes);
    }
}
