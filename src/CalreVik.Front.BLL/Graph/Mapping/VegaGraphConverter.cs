/*
 * Converts a common GraphModel into a VegaGraphModel by turning each node into a VegaNodeViewModel
 * and each link into a VegaLinkViewModel. Both mappings are deferred Select queries, so view
 * models are built only when Nodes or Links is enumerated. Each link's load receives the full node
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Front.BLL.Graph.Model.Vega;

namespace CalreVik.Front.BLL.Graph.Mapping
{
  public class VegaGraphConverter
  {
    /// <summary>
    /// A null graphModel, Nodes or Links throws. Nodes is enumerated once by ToList here and again
    /// each time the returned Nodes is enumerated.
    /// </summary>
    public VegaGraphModel Get(GraphModel graphModel)
    {
      var telerikGraph = new VegaGraphModel
      {
        Nodes = GetNodes(graphModel.Nodes),
        Links = GetLinks(graphModel.Nodes.ToList(), graphModel.Links)
      };

      return telerikGraph;
    }

    private IEnumerable<VegaNodeViewModel> GetNodes(IEnumerable<GraphNodeModel> nodeModels)
    {
      // Deferred, so each enumeration creates fresh node instances and discards changes made to
      // earlier ones.
      var nodes = nodeModels.Select(n =>
      {
        var node = new VegaNodeViewModel();
        node.LoadFromGraphNodeModel(n);
        return node;
      });

      return nodes;
    }

    /// <summary>
    /// Unlike the other converter, neutral links are not deduplicated here.
    /// </summary>
    private IEnumerable<VegaLinkViewModel> GetLinks(List<GraphNodeModel> nodeModels, IEnumerable<GraphLinkModel> linkModels)
    {
      // The nodeModels list is captured by the lambda and shared by every link load.
      var telerikLinks = linkModels.Select(l =>
      {
        var telerikLink = new VegaLinkViewModel();
        telerikLink.LoadFromGraphLinkModel(nodeModels, l);
        return telerikLink;
      });

      return telerikLinks;
    }
  }
}
