/*
 * Holds the Vega node and link view models of one graph.
 */
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Graph.Model.Vega;

public class VegaGraphModel
{
    public IEnumerable<VegaNodeViewModel> Nodes { get; set; }
    public IEnumerable<VegaLinkViewModel> Links { get; set; }
}
