using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Portal
{
	public class PortalMetadataHierarchy
	{
		public PortalMetadataHierarchy()
		{
			Nodes = new List<PortalMetadataHierarchyNode>();
		}

		/// <summary>
		/// Source association
		/// </summary>
		public AssociationDefinition AssociationDefinition { get; set; }

		/// <summary>
		/// Root nodes
		/// </summary>
		public List<PortalMetadataHierarchyNode> Nodes { get; set; }
	}

	/// <summary>
	/// Node of a portal hierarchy whose parent chain is walked to find earlier association
	/// instances.
	/// </summary>
	public class PortalMetadataHierarchyNode : HierarchyNodeBase<PortalMetadataHierarchyNode>
	{
		public CalreVik.BLL.Core.Entities.Meta.MetadataInstance InitialMetadataInstance
		{
			get
			{
				// The metadata instance of the parent; a root node has none and returns null.
				return Parent?.MetadataInstance;
			}
		}

		/// <summary>
		/// Provide by the same source as its children
		/// </summary>
		public AssociationInstance AssociationInstance { get; set; }

		public CalreVik.BLL.Core.Entities.Meta.MetadataInstance MetadataInstance { get; set; }

		/// <summary>
		/// Checks only the ancestors, not this node; a root node always returns false.
		/// </summary>
		/// <summary>
		/// The clone shares the metadata and association instances of this node.
		/// </summary>
		protected override PortalMetadataHierarchyNode CreateInstanceForClone()
		{
			return new PortalMetadataHierarchyNode { AssociationInstance = AssociationInstance, MetadataInstance = MetadataInstance };
		}

		public bool ParentsContain(AssociationInstance associationInstance)
		{
			if (Parent == null) return false;

			// Nodes without an association instance never match.
			return Parent.AscendantsAndSelf().Any(p => p.AssociationInstance?.Id == associationInstance.Id);
		}
	}
}
