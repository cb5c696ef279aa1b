/*
 * Builds the legend of the meta model graph from the list of metadata categories given.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Graph.Model.Common;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Graph.Mapping.MetaModel
{
    public interface IMetaModelLegendMapping
    {
        GraphLegendModel GetMetaModelLegend(List<MetadataCategory> metadataCategories);
    }
}
