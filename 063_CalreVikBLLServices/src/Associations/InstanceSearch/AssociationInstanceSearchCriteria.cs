using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.Framework.Criteria;

namespace CalreVik.BLL.Services.Associations.InstanceSearch
{
    /// <summary>
    /// Criteria for finding associations; by default deleted instances are excluded and no
    /// instance, definition or exclusive type is set.
    /// </summary>
    public class AssociationInstanceSearchCriteria : IWherePredicate<AssociationInstance>
    {
        // =======================================================================
        // =======================================================================
        public AssociationInstanceSearchCriteria()
        {
            MetadataInstances = new List<MetadataInstance>();
            AssociationDefinitions = new List<AssociationDefinition>();
            ExclusiveMetadataTypes = new List<MetadataType>();
            ExcludeDeletedInstances = true;
        }
        // =======================================================================
        // =======================================================================
        public AssociationInstanceSearchCriteria(MetadataRightFilter? metadataRightFilter = null)
        {
            // A null filter is kept as is, so no right filtering is implied by the criteria.
            RightFilter = metadataRightFilter;
            MetadataInstances = new List<MetadataInstance>();
            AssociationDefinitions = new List<AssociationDefinition>();
            ExclusiveMetadataTypes = new List<MetadataType>();
            ExcludeDeletedInstances = true;
        }
        // =======================================================================
        // =======================================================================
        public MetadataRightFilter? RightFilter { get; set; }

        // =======================================================================
        // =======================================================================
        public bool SearchOnAllMetadataInstances { get; set; }
        // =======================================================================
        // =======================================================================
        public IEnumerable<AssociationLinkTermination>? AssociationLinkTerminations { get; set; }
        // =======================================================================
        // =======================================================================
        public IEnumerable<AssociationDefinition> AssociationDefinitions { get; set; }
        // =======================================================================
        // =======================================================================
        public IEnumerable<MetadataInstance> MetadataInstances { get; set; }
        // =======================================================================
        // =======================================================================
        public IEnumerable<MetadataType> ExclusiveMetadataTypes { get; set; }
        // =======================================================================
        // =======================================================================
        public bool ExcludeDeletedInstances { get; set; }
        // =======================================================================
        // =======================================================================
        public string? CompositeKey { get; set; }
        // =======================================================================
        // =======================================================================
        public void AddMetadataInstance(MetadataInstance? metadata)
        {
            if (metadata == null)
            {
                return;
            }

            ((List<MetadataInstance>)MetadataInstances).Add(metadata);
        }
        // =======================================================================
        // =======================================================================
        public void AddAssociationDefinition(AssociationDefinition? association)
        {
            if (association == null)
            {
                return;
            }


            ((List<AssociationDefinition>)AssociationDefinitions).Add(association);
        }
    }
}
