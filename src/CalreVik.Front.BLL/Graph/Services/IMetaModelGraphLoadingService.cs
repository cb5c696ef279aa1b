/*
 * Contract loading the meta model graph, with or without metadata type ids.
 */
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Services;

public interface IMetaModelGraphLoadingService
{
    GraphModel GetGraph();
    GraphModel GetGraph(List<long> metadataTypeIds);
}
