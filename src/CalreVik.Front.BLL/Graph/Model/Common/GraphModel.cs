/*
 * Holds a graph's nodes, links and legend, and can reorder the nodes by label and the links by
 * their end nodes.
 */
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.BLL.Graph.Model.Common
{
  public class GraphModel
  {
    public GraphLegendModel Legend { get; set; }

    public IEnumerable<GraphNodeModel> Nodes { get; set; }

    public IEnumerable<GraphLinkModel> Links { get; set; }

    public GraphModel()
    {
      Nodes = new List<GraphNodeModel>();
      Links = new List<GraphLinkModel>();
    }

    public void SortResultFromNodesLabel(string searchDirection)
    {
      var sortedNodes = Nodes.OrderBy(n => n.Label).Select(n => n.Id).ToList();

      Nodes = Nodes.OrderBy(n => sortedNodes.IndexOf(n.Id));

      // TopToBottom orders links by their To node and any other value orders them by From. A link
      // whose end is not among the nodes gets -1 and comes first.
      if (searchDirection == "TopToBottom")
      {
        Links = Links.OrderBy(l => sortedNodes.IndexOf(l.To));
      }
      else
      {
        Links = Links.OrderBy(l => sortedNodes.IndexOf(l.From));
      }
    }
  }
}
