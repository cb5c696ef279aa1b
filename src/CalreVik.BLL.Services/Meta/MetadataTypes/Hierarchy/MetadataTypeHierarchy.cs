/*
 * Tree node for a metadata type reached through association definitions: it holds the type, the
 * definition that led to it (null at a root) and its child nodes.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using System.Linq;

namespace CalreVik.BLL.Services.Meta.MetadataTypes.Hierarchy
{
    public class MetadataTypeHierarchy
    {
        public MetadataTypeHierarchy()
        {
            Nodes = new List<MetadataTypeHierarchy>();
        }
        public MetadataType MetadataType { get; set; }
        public AssociationDefinition AssociationDefinition { get; set; }
        public IList<MetadataTypeHierarchy> Nodes { get; set; }

        public void AddHierarchy(MetadataTypeHierarchy hierarchy)
        {
            Nodes.Add(hierarchy);
        }


        public IEnumerable<MetadataTypeHierarchy> AllChildren()
        {
            // Lists every direct child first, then each child's descendants in order, recursively;
            // nothing is evaluated until enumerated.
            return Nodes.Concat(Nodes.SelectMany(n => n.AllChildren()));
        }
    }
}
