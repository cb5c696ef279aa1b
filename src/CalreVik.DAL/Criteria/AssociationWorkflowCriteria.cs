/*
 * Builds an expression filter over association records for workflow lookups from association
 * definition, event trigger and state ids. The filter starts as true, and only lists that have
 * items add a condition.
 */
using LinqKit;
using CalreVik.DAL.Model;
using System;
using System.Linq.Expressions;

namespace CalreVik.DAL.Criteria;

public class AssociationWorkflowCriteria
{
    public AssociationWorkflowCriteria()
    {
        AssociationDefinitionIds = new List<long>();
        EventTriggerIds = new List<long>();
        StateIds = new List<long>();
    }

    public List<long> AssociationDefinitionIds { get; set; }

    public List<long> EventTriggerIds { get; set; }

    public bool IsWorkflowCreation { get; set; }

    public List<long> StateIds { get; set; }

    public Expression<Func<AssociationsRecord, bool>> WherePredicate()
    {
        var predicate = PredicateBuilder.New<AssociationsRecord>(true);

        if (AssociationDefinitionIds.Any())
        {
            var ids = new SortedSet<long>(AssociationDefinitionIds);
            var eventTriggerIds = new SortedSet<long>(EventTriggerIds);

            // The definition and the trigger must both match; if EventTriggerIds is empty, no
            // record passes this condition.
            predicate = predicate.And(ai => ids.Contains(ai.AssociationDefinitionId)
                                          && eventTriggerIds.Contains(ai.EventTriggerId.Value));
        }

        // Or joins with everything built so far, so records of the listed definitions that have no
        // trigger also pass; e.g. definition 7 with a null trigger matches even though no trigger
        // id was listed.
        if (AssociationDefinitionIds.Any() && IsWorkflowCreation)
        {
            var ids = new SortedSet<long>(AssociationDefinitionIds);
            predicate = predicate.Or(ai => ids.Contains(ai.AssociationDefinitionId) && ai.EventTriggerId == null);
        }

        // The state condition is ANDed after the Or, so it narrows both branches.
        if (StateIds.Any())
        {
            var ids = new HashSet<long>(StateIds);
            predicate = predicate.And(ai => ids.Contains(ai.StateId.Value));
        }

        return predicate;
    }
}
