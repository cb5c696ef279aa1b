/*
 * Builds an expression filter over association records from optional id lists and flags. The
 * filter starts as true and each populated criterion is ANDed onto it, so empty lists add no
 * restriction, and soft-deleted rows are always excluded. Callers set the properties, then call
 * WherePredicate to get an expression they can apply to a query.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.Criteria;
using LinqKit;
using System.Linq.Expressions;

namespace CalreVik.DAL.Criteria;

public class AssociationCriteria
{
    /// <summary>
    /// Lists start empty so WherePredicate can call Any() on them without null checks.
    /// </summary>
    public AssociationCriteria()
    {
        AssociationDefinitionsIds = new List<long>();
        LinkTerminationIds = new List<long>();
        MetadataInstanceIds = new List<long>();
        ExclusiveMetadataTypeIds = new List<long>();
    }

    #region Properties

    public bool SearchOnAllMetadataInstances { get; set; }
    public IList<long> AssociationDefinitionsIds { get; set; }
    public IList<long> LinkTerminationIds { get; set; }
    public IList<long> MetadataInstanceIds { get; set; }
    public IList<long> ExclusiveMetadataTypeIds { get; set; }
    public string CompositeKey { get; set; }
    public long? EventTriggerId { get; set; }
    public bool IsWorkflowCreation { get; set; }

    #endregion Properties

    #region Methods
    /// <summary>
    /// A null id is ignored, so callers can pass an optional id without checking it first.
    /// </summary>
    public void AddMetadataInstanceId(long? metadataId)
    {
        if (!metadataId.HasValue)
        {
            return;
        }

        MetadataInstanceIds.Add(metadataId.Value);
    }

    public Expression<Func<AssociationsRecord, bool>> WherePredicate()
    {
        // Starting from true lets each And narrow the match; with no criteria set, only the
        // deletion check below applies.
        var predicate = PredicateBuilder.New<AssociationsRecord>(true);

        // A row with a delete user or a delete time counts as deleted and never matches.
        predicate = predicate.And(collection => collection.DeleteUserId == null && collection.DeleteTime == null);

        if (CompositeKey != null)
            predicate = predicate.And(m => m.CompositeKey == CompositeKey);

        if (AssociationDefinitionsIds.Any())
        {
            // The ids are copied into a new set, so later edits to the list do not change this
            // predicate.
            var ids = new SortedSet<long>(AssociationDefinitionsIds);
            predicate = predicate.And(ai => ids.Contains(ai.AssociationDefinitionId));
        }

        // Applies only when both metadata ids and termination ids are given. A record matches if
        // one of its elements has one of those metadata ids and a definition with one of those
        // termination ids; e.g. metadata {5} and termination {2} need an element with MetadataId 5
        // whose termination id is 2.
        if (LinkTerminationIds != null && MetadataInstanceIds.Any())
        {
            var metadataIds = new SortedSet<long>(MetadataInstanceIds);
            var linkTerminationIds = new SortedSet<long>(LinkTerminationIds);
            if (linkTerminationIds.Any())
            {
                predicate = predicate.And(ai => ai.AssociationElements.Where(ie => metadataIds.Contains(ie.MetadataId))
                                                                      .Any(ie => linkTerminationIds.Contains(ie.AssociationElementDefinitions.AssociationLinkTerminationId)));
            }
        }

        if (ExclusiveMetadataTypeIds.Any())
        {
            // Every element's metadata type must be listed; a record with no elements still
            // passes, since All is true on an empty sequence.
            predicate = predicate.And(ai => ai.AssociationElements.All(aie => ExclusiveMetadataTypeIds.Contains(aie.Metadata.MetadataTypeId)));
        }

        if (EventTriggerId != null)
        {
            predicate = predicate.And(m => m.EventTriggerId == EventTriggerId);
        }

        // When no trigger id is set, workflow creation keeps only records that have no trigger.
        if (EventTriggerId == null && IsWorkflowCreation)
        {
            predicate = predicate.And(m => m.EventTriggerId == null);
        }

        return predicate;
    }
    #endregion Methods
}
