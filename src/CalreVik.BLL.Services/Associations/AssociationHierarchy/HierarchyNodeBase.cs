/*
 * Provides shared tree behaviour for node types that refer to themselves through TNode: a parent
 * link, a child list, a stored depth, traversal upward and downward, and deep cloning. Subclasses
 * only supply CreateInstanceForClone to copy their own data. Clone handles depth and children.
 * Depth and Parent are plain settable properties, so callers must keep them consistent.
 */
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Associations.AssociationHierarchy
{
    public abstract class HierarchyNodeBase<TNode> : IHierarchyNode<TNode>
        where TNode : HierarchyNodeBase<TNode>
    {
        protected abstract TNode CreateInstanceForClone();

        protected HierarchyNodeBase()
        {
            Subnodes = new List<TNode>();
        }

        public TNode? Parent { get; set; }

        public List<TNode> Subnodes { get; set; }

        public short Depth { get; set; }

        /// <summary>
        /// Yields lazily, starting at this node and then each parent up to the root; for example, C
        /// under B under A yields C, B, A. Each step recurses through the parent's own
        /// AscendantsAndSelf.
        /// </summary>
        public IEnumerable<TNode> AscendantsAndSelf()
        {
            yield return (TNode)this;
            if (Parent != null)
            {
                foreach (var selfAndChild in Parent.AscendantsAndSelf())
                {
                    yield return selfAndChild;
                }
            }
        }

        /// <summary>
        /// Depth-first pre-order: each node comes before its subtree, and children keep their list
        /// order. With onlyLeaf, only the nodes without children are yielded.
        /// </summary>
        public IEnumerable<TNode> Descendants(bool includeOneself = false, bool onlyLeaf = false)
        {
            // This node is included only when requested. With onlyLeaf, it must also have no
            // children. A childless node called with includeOneself false yields nothing.
            if (includeOneself && (!onlyLeaf || Subnodes.Count == 0)) yield return (TNode)this;
            foreach (var child in Subnodes)
            {
                // Children are always asked to include themselves, so every descendant is
                // considered regardless of includeOneself.
                foreach (var tnode in child.Descendants(true, onlyLeaf))
                {
                    yield return tnode;
                }
            }
        }

        /// <summary>
        /// Makes a deep clone of this hierarchy
        /// </summary>
        /// <returns></returns>
        public TNode Clone()
        {
            // The clone's root keeps whatever Parent CreateInstanceForClone gives it. The clone is
            // detached from the original tree unless that method sets the parent.
            TNode clone = CreateInstanceForClone();
            clone.Depth = Depth;
            foreach (var childNode in Subnodes)
            {
                var clonedChild = childNode.Clone();
                // Each cloned child points to its new parent, so the cloned tree shares no node
                // objects with the original.
                clonedChild.Parent = clone;
                clone.Subnodes.Add(clonedChild);
            }
            return clone;
        }
    }
}
