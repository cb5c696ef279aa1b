/*
 * Holds the filters for a search over association instances and turns them into one in-memory
 * predicate. The constructors start with empty lists and deleted instances excluded, callers fill
 * the criteria through the properties or the Add methods, and WherePredicate then combines an AND
 * clause for each filter that is set. The Add methods cast the sequence properties back to List,
 * so they need those properties to still hold a List, as the constructors leave them.
 */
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
            // The parameterless constructor sets the same defaults as the other one but always
            // leaves RightFilter null.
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
        /// <summary>
        /// The same filters as the repository search, applied to loaded association instances: metadata ids
        /// match any element (all elements with SearchOnAllMetadataInstances) unless link terminations are
        /// given, in which case one element must match both; the right filter must accept every element.
        /// </summary>
        public Func<AssociationInstance, bool> WherePredicate()
        {
            // The predicate starts as true, so criteria with no filters set match every instance,
            // and each later And only narrows it.
            var predicate = PredicateBuilderFunc.New<AssociationInstance>(true);
            if (ExcludeDeletedInstances)
            {
                predicate = predicate.And(ai => !ai.IsDeleted);
            }
            if (CompositeKey != null)
            {
                // The lambda reads the CompositeKey property each time it runs, so changing the
                // property after the predicate is built changes what it matches.
                predicate = predicate.And(ai => ai.CompositeKey == CompositeKey);
            }
            // A null collection counts as empty. ToList takes the ids once, so items added to the
            // criteria later are not seen by a predicate already built.
            var definitionIds = (AssociationDefinitions ?? new List<AssociationDefinition>()).Select(ad => ad.Id).ToList();
            if (definitionIds.Any())
            {
                predicate = predicate.And(ai => definitionIds.Contains(ai.AssociationDefinitionId));
            }
            var metadataIds = (MetadataInstances ?? new List<MetadataInstance>()).Select(m => m.Id).ToList();
            var linkTerminationIds = (AssociationLinkTerminations ?? new List<AssociationLinkTermination>()).Select(lt => lt.Id).ToList();
            // With metadata ids {5} and terminations {9}, an element must have MetadataId 5 and an
            // element definition whose termination id is 9. One element with id 5 under
            // termination 7, plus another element under termination 9, does not match.
            // SearchOnAllMetadataInstances has no effect in this branch.
            if (metadataIds.Any() && linkTerminationIds.Any())
            {
                predicate = predicate.And(ai => ai.InstanceElements.Any(e => metadataIds.Contains(e.MetadataId)
                    && linkTerminationIds.Contains(e.ElementDefinition?.AssociationLinkTerminationId)));
            }
            else if (metadataIds.Any())
            {
                // The Any() guard is needed because All over no elements is true, so in all-mode
                // an instance without elements would match. With ids {1,2} and elements 1 and 3,
                // any-mode matches and all-mode does not. The flag is read each time the predicate
                // runs.
                predicate = predicate.And(ai => ai.InstanceElements.Any() && (SearchOnAllMetadataInstances
                    ? ai.InstanceElements.All(e => metadataIds.Contains(e.MetadataId))
                    : ai.InstanceElements.Any(e => metadataIds.Contains(e.MetadataId))));
            }
            var exclusiveTypeIds = (ExclusiveMetadataTypes ?? new List<MetadataType>()).Select(mt => mt.Id).ToList();
            if (exclusiveTypeIds.Any())
            {
                // Every element must have a type in the list. An element with no Metadata gives a
                // null type id, and an instance with no elements passes this clause.
                predicate = predicate.And(ai => ai.InstanceElements.All(e => exclusiveTypeIds.Contains(e.Metadata?.MetadataTypeId)));
            }
            if (RightFilter is not null)
            {
                // The right filter's id predicate is resolved once, when WherePredicate builds the
                // predicate, not once per instance.
                var rightFilter = RightFilter.WherePredicateById();
                // An element with no MetadataId fails the check, but an instance with no elements
                // still passes because All over nothing is true.
                predicate = predicate.And(ai => ai.InstanceElements.All(e => e.MetadataId.HasValue && rightFilter(e.MetadataId.Value)));
            }
            return predicate;
        }

        /// <summary>
        /// A null argument is ignored. Otherwise the item is appended to the list behind
        /// MetadataInstances, and the cast needs that property to still hold a List.
        /// </summary>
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
            // A null argument is ignored, so calling this with null leaves the definition filter
            // unchanged.
            if (association == null)
            {
                return;
            }


            ((List<AssociationDefinition>)AssociationDefinitions).Add(association);
        }
    }
}
