/*
 * Contract building one graph legend from a list of metadata types.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis;

public interface IImpactAnalysisLegendMapping
{
    GraphLegendModel GetImpactAnalysisLegend(List<MetadataType> metadataTypes);
}
