/*
 * Contract building one graph legend from a list of metadata categories.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.MetaModel;

public interface IMetaModelLegendMapping
{
    GraphLegendModel GetMetaModelLegend(List<MetadataCategory> metadataCategories);
}
