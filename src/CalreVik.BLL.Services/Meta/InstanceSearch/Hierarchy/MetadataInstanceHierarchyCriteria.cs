/*
 * Holds the options for building a metadata instance hierarchy: search direction, starting type,
 * depth and child limits, exclusion lists, allowed states and rights data. The constructor starts
 * every list empty and enables all three association kinds. ActivateSourceToTarget and
 * ActivateParentToChild narrow browsing to one kind, and DisableNeutralAssociationType drops only
 * the neutral kind. Each of these calls overwrites the flags left by earlier calls, so a later
 * ActivateAllAssociationsTypes undoes any narrowing. LoadRightsForAdvancedAnalysis turns on rights
 * checking and fills the rights and role lists from the navigation services.
 */
using System;
using System.Collections.Generic;

using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;

namespace CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy
{
    /// <summary>
    /// Criteria to find instance hierarchy
    /// </summary>
    public class MetadataInstanceHierarchyCriteria
    {
        /// <summary>
        /// Collections start empty rather than null, so they can be enumerated before anything is
        /// assigned.
        /// </summary>
        public MetadataInstanceHierarchyCriteria()
        {
            this.ExclusiveMetadataTypes = new List<MetadataType>();
            this.ExclusiveAssociationDefinitions = new List<AssociationDefinition>();
            this.Roles = new List<Int64>();
            this.Domains = new List<Int64>();
            this.DomainRoleMetadataRights = new List<DomainRoleMetadataRights>();
            this.AllowedStateIds = new List<Int64>();
            //Par défaut on active tous les types d'associations
            ActivateAllAssociationsTypes();
        }

        /// <summary>
        /// These three flags have private setters and change only through the Activate and Disable
        /// methods below.
        /// </summary>
        public bool EnableSourceToTarget { get; private set; }

        public bool EnableParentToChild { get; private set; }

        public bool EnableNeutral { get; private set; }

        public AssociationHierarchySearchDirection SearchDirection { get; set; }

        public MetadataType InitialMetadataType { get; set; }

        public IEnumerable<Int64> Domains { get; set; }

        public IEnumerable<Int64> Roles { get; set; }

        public List<DomainRoleMetadataRights> DomainRoleMetadataRights { get; set; }
        public Int16? MaxDeepness { get; set; }
        
        public Int16? LimitChildren { get; set; }
        
        public bool MainLabelOrdered { get; set; }

        public bool ConsiderationOfRights { get; set; }

        public IEnumerable<Int64> AllowedStateIds { get; set; }

        /// <summary>
        /// Active that only source to target in association type would be browsable
        /// </summary>
        public void ActivateSourceToTarget()
        {
            //Association has source to target
            this.EnableSourceToTarget = true;
            // The other two kinds are cleared, so calling this after ActivateParentToChild leaves
            // only source-to-target enabled.
            this.EnableParentToChild = false;
            this.EnableNeutral = false;
        }

        /// <summary>
        /// Active that only parent to child in association type would be browsable
        /// </summary>
        public void ActivateParentToChild()
        {
            //Association has parent to child
            this.EnableParentToChild = true;
            this.EnableSourceToTarget = false;
            this.EnableNeutral = false;
        }

        public void ActivateAllAssociationsTypes()
        {
            this.EnableParentToChild = true;
            this.EnableSourceToTarget = true;
            this.EnableNeutral = true;
        }

        /// <summary>
        /// Not browsale neutral relationship
        /// </summary>
        public void DisableNeutralAssociationType()
        {
            // Only the neutral flag changes, and the other two keep their current values.
            this.EnableNeutral = false;
        }

        /// <summary>
        /// These are public fields, not properties, and they start as empty lists.
        /// </summary>
        public IEnumerable<AssociationDefinition> ExclusiveAssociationDefinitions;

        public IEnumerable<MetadataType> ExclusiveMetadataTypes;

        /// <summary>
        /// Sets ConsiderationOfRights and replaces any earlier DomainRoleMetadataRights and Roles
        /// with the values from the services, while Domains is left as it was.
        /// </summary>
        public void LoadRightsForAdvancedAnalysis(INavigationContextManager navigationContextManager, INavigationRightsCache navigationRightsCache)
        {
            this.ConsiderationOfRights = true;
            this.DomainRoleMetadataRights = navigationRightsCache.AllUserDomainRoleMetadataRights;
            this.Roles = navigationContextManager.SelectedRoleIds;
        }
    }
}
