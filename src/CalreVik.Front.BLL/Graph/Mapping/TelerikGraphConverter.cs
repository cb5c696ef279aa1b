/*
 * Converts the common graph model into the Telerik model. Every node becomes a
 * TelerikNodeViewModel, positioned from the optional x and y indices. Links first lose reversed
 * duplicate neutral links, then each one becomes a TelerikLinkViewModel.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Front.BLL.Graph.Model.Telerik;

namespace CalreVik.Front.BLL.Graph.Mapping
{
  public class TelerikGraphConverter
  {
    public TelerikGraphModel Get(GraphModel graphModel, bool displayLegend = false, long? xIndex = null, long? yIndex = null)
    {
      var telerikGraph = new TelerikGraphModel
      {
        Nodes = GetNodes(graphModel.Nodes, xIndex, yIndex),
        Links = GetLinks(graphModel.Links)
      };

      return telerikGraph;
    }

    private ITreeNode GetLegendNode(GraphLegendModel legendModel)
    {
      var legendNode = new TelerikLegendNodeViewModel();
      legendNode.LoadFromGraphLegendModel(legendModel);
      return legendNode;
    }

    private IEnumerable<ITreeNode> GetNodes(IEnumerable<GraphNodeModel> nodeModels, long? xIndex = null, long? yIndex = null)
    {
      // The Select is deferred, so each enumeration of Nodes builds fresh view models from the
      // source nodes.
      var nodes = nodeModels.Select(n =>
      {
        var node = new TelerikNodeViewModel();
        node.LoadFromGraphNodeModel(n, xIndex, yIndex);
        return node;
      });

      return nodes;
    }

    private IEnumerable<TelerikLinkViewModel> GetLinks(IEnumerable<GraphLinkModel> linkModels)
    {
      var links = FilterDuplicateNeutralLink(linkModels);
      var telerikLinks = links.Select(l =>
      {
        var telerikLink = new TelerikLinkViewModel();
        telerikLink.LoadFromGraphLinkModel(l);
        return telerikLink;
      });

      return telerikLinks;
    }

    /// <summary>
    /// A neutral link is dropped when its reverse neutral link was already kept: with A to B and
    /// then B to A, only A to B stays. Non-neutral links are collected first, so the result lists
    /// them before the neutral ones.
    /// </summary>
    private IEnumerable<GraphLinkModel> FilterDuplicateNeutralLink(IEnumerable<GraphLinkModel> links)
    {
      var neutralLinks = links.Where(l => l.LinkType == "Neutral");
      var filteredLinks = links.Where(l => l.LinkType != "Neutral").ToList();

      foreach (var neutralLink in neutralLinks)
      {
        if (!filteredLinks.Any(l => l.From == neutralLink.To && l.To == neutralLink.From && l.LinkType == "Neutral"))
        {
          filteredLinks.Add(neutralLink);
        }
      }

      return filteredLinks;
    }
  }
}
