using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using Xunit;

namespace CalreVik.Tests.BLLServices
{
    public class HierarchyDirectionTests
    {
        private static MetadataInstanceHierarchyNode<SimplifyAssociationInstance> Node(MetadataInstanceHierarchyNode<SimplifyAssociationInstance> parent = null)
        {
            var node = new MetadataInstanceHierarchyNode<SimplifyAssociationInstance> { Parent = parent };
            parent?.Subnodes.Add(node);
            return node;
        }

        [Fact]
        public void Bottom_to_top_yields_only_the_leaves_below_and_top_to_bottom_the_node_and_its_ascendants()
        {
            var root = Node();
            var branch = Node(root);
            var leafUnderBranch = Node(branch);
            var leafUnderRoot = Node(root);

            Assert.Equal(new[] { leafUnderBranch, leafUnderRoot }, root.GetParentsOrChildren(AssociationHierarchySearchDirection.BottomToTop));
            Assert.Equal(new[] { leafUnderBranch, branch, root }, leafUnderBranch.GetParentsOrChildren(AssociationHierarchySearchDirection.TopToBottom));
        }
    }
}
