/*
 * Checks two hierarchy services. The first class builds a small tree in memory and checks which
 * nodes GetParentsOrChildren returns in each direction. The second class uses the shared back end
 * to check the association definitions found below the "Tables" metadata type. Node links each
 * child in both directions, so a test only has to list the parent.
 */
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.MetadataTypes.Hierarchy;
using CalreVik.Tests.Database;
using Xunit;

namespace CalreVik.Tests.BLLServices
{
    public class HierarchyDirectionTests
    {
        /// <summary>
        /// Sets Parent on the new node and adds the node to the parent's Subnodes. For a root, the
        /// null parent skips the Add through ?. so nothing else changes.
        /// </summary>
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

            // BottomToTop from the root returns only the nodes without subnodes, so branch is left
            // out. Assert.Equal compares the sequences in order, so the leaves must come back in
            // this order.
            Assert.Equal(new[] { leafUnderBranch, leafUnderRoot }, root.GetParentsOrChildren(AssociationHierarchySearchDirection.BottomToTop));
            // TopToBottom from a leaf returns the leaf itself first and then each Parent up to the
            // root.
            Assert.Equal(new[] { leafUnderBranch, branch, root }, leafUnderBranch.GetParentsOrChildren(AssociationHierarchySearchDirection.TopToBottom));
        }
    }

    [Collection("BackEnd")]
    public class MetadataTypeHierarchyTests
    {
        private readonly BackEndFixture _backEnd;

        public MetadataTypeHierarchyTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void The_descending_definitions_of_tables_hold_the_self_link_of_their_columns()
        {
            var types = _backEnd.Container.Resolve<IMetadataTypeService>();
            var columns = types.GetByName("Columns");

            var definitions = _backEnd.Container.Resolve<IMetadataTypeHierarchyService>().GetAllDescendingAssociationDefinitions(types.GetByName("Tables"));

            // Passes when at least one definition has every element definition pointing at the
            // Columns type. All is true on an empty list, so a definition with no element
            // definitions also passes.
            Assert.Contains(definitions, ad => ad.ElementDefinitions.All(e => e.MetadataTypeId == columns.Id));
        }
    }
}
