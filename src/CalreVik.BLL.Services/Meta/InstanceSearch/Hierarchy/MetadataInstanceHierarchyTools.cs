/*
 * Reduces a tree of metadata-instance hierarchy nodes to the nodes the user may read. Readable
 * descendants of unreadable nodes are lifted out so they are not lost. Also defines a minimal
 * IAssociation that holds only an id, its two endpoints and a creation time.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Meta.MetadataInstances.RightAccess;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy
{
    public static class MetadataInstanceHierarchyTools
    {
        /// <summary>
        /// Works bottom-up: each node's children are processed first, then the node's own READ
        /// access is checked. A readable node keeps its unpromoted children, and its promoted
        /// children become its siblings. An unreadable node is dropped and its processed children
        /// are returned in its place, marked as promoted. For example, A (readable) &gt; B
        /// (unreadable) &gt; C (readable) yields [A, C], with A left childless. Nodes are changed
        /// in place.
        /// </summary>
        public static List<MetadataInstanceHierarchyNode<T>> SplitHierarchiesWithRights<T>(this List<MetadataInstanceHierarchyNode<T>> hierarchies, IUserExtendedInfos user, IMetadataInstanceRightAccessService metadataInstanceRightAccessService, List<DomainRoleMetadataRights> allMetadataTypeRights, List<long> authorizedStateIds) where T : IAssociation
        {
            List<MetadataInstanceHierarchyNode<T>> newHierarchies = new List<MetadataInstanceHierarchyNode<T>>();

            foreach (MetadataInstanceHierarchyNode<T> hierarchy in hierarchies)
            {
                List<MetadataInstanceHierarchyNode<T>> subnodes = SplitHierarchiesWithRights(hierarchy.Subnodes, user, metadataInstanceRightAccessService, allMetadataTypeRights, authorizedStateIds);
                // Only AccessOk counts as readable; any other result hides the node.
                if (metadataInstanceRightAccessService.CheckRightAccessForUser(user, hierarchy.MetadataInstance, allMetadataTypeRights, authorizedStateIds, MetadataInstanceRightAccessToCheckEnum.READ).Result == MetadataInstanceRightAccessResultEnum.AccessOk)
                {
                    hierarchy.Subnodes = subnodes.Where(c => !c.IsPromoted).ToList();
                    newHierarchies.Add(hierarchy);

                    var hierarchiesToAdd = subnodes.Where(c => c.IsPromoted).ToList();
                    newHierarchies.AddRange(hierarchiesToAdd);
                }
                else
                {
                    // IsPromoted is never reset, so a promoted node keeps rising past every
                    // ancestor until it reaches the top-level list.
                    subnodes.ForEach(n => n.IsPromoted = true);
                    newHierarchies.AddRange(subnodes);
                }
            }

            return newHierarchies;
        }
    }

    public class SimplifyAssociationInstance : IAssociation
    {
        public long? Id { get; set; }
        public long MetadataFrom { get; set; }
        public long MetadataTo { get; set; }
        public DateTime? CreationTime { get; set; }

        public string PrintableIdentifier => $"SimplifyAssociationInstance:{NullableTools.SafeToString(this.Id)}";

        /// <summary>
        /// An instance counts as new until an Id is assigned.
        /// </summary>
        public bool IsNew => !Id.HasValue;
    }
}
