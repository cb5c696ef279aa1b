/*
 * Holds one graph's nodes, as tree nodes, and its links, as link view models.
 */
using CalreVik.Front.BLL.Graph.Model.Common;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Graph.Model.Telerik
{
    public class TelerikGraphModel
    {
        public IEnumerable<ITreeNode> Nodes { get; set; }
        public IEnumerable<TelerikLinkViewModel> Links { get; set; }
    }
}
