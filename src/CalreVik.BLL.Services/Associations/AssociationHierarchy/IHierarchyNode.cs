using System.Collections.Generic;

namespace CalreVik.BLL.Services.Associations.AssociationHierarchy
{
    /// <summary>
    /// The self-referencing constraint makes Parent, Subnodes and the traversal results all use the
    /// concrete node type.
    /// </summary>
    public interface IHierarchyNode<TNode> where TNode : IHierarchyNode<TNode>
    {
        /// <summary>
        /// Collection of childs TNode
        /// </summary>
        List<TNode> Subnodes { get; set; }
        /// <summary>
        ///  The parent TNode
        /// </summary>
        TNode Parent { get; set; }
        /// <summary>
        /// The node depth from root
        /// </summary>
        short Depth { get; set; }

        /// <summary>
        /// To get all ascendants and current TNode
        /// </summary>
        /// <returns> All ancestors from the start node or the specified node's Tnode </returns>
        IEnumerable<TNode> AscendantsAndSelf();

        /// <summary>
        /// To get all the descendants of the specified TNode
        /// </summary>
        /// <param name="includeOneself">Ask to include the current TNode</param>
        /// <returns> All descendants from the specified Tnode</returns>
        IEnumerable<TNode> Descendants(bool includeOneself = false, bool onlyLeaf = false);
    }
}
