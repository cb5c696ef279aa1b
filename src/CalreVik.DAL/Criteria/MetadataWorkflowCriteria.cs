/*
 * Builds a metadata record predicate for workflow queries from type, event trigger and state id
 * lists. The constructor initialises all three lists as empty. A list that stays empty adds no
 * clause.
 */
using LinqKit;
using CalreVik.DAL.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace CalreVik.DAL.Criteria
{
    public class MetadataWorkflowCriteria
    {
        public MetadataWorkflowCriteria()
        {
            this.MetadataTypeIds = new List<long>();
            this.EventTriggerIds = new List<long>();
            this.StateIds = new List<long>();
        }

        public List<long> MetadataTypeIds { get; set; }
        public List<long> EventTriggerIds { get; set; }
        public List<long> StateIds { get; set; }

        public bool IsWorkflowCreation { get; set; }

        public Expression<Func<MetadataRecord, bool>> WherePredicate()
        {
            ExpressionStarter<MetadataRecord> predicate = PredicateBuilder.New<MetadataRecord>(true);


            if (MetadataTypeIds.Any())
            {
                SortedSet<long> ids = new SortedSet<long>(MetadataTypeIds);
                SortedSet<long> eventTriggerIds = new SortedSet<long>(EventTriggerIds);
                // Both the type and the event trigger must be listed. If EventTriggerIds is empty
                // while type ids are given, this clause matches nothing.
                predicate = predicate.And(ai => ids.Contains(ai.MetadataTypeId) && eventTriggerIds.Contains(ai.EventTriggerId.Value));
            }

            if (MetadataTypeIds.Any() && this.IsWorkflowCreation)
            {
                SortedSet<long> ids = new SortedSet<long>(this.MetadataTypeIds);
                // This OR joins the whole predicate so far, so a listed type with no event trigger
                // passes regardless of the trigger clause. The state clause added below still
                // applies to both branches.
                predicate = predicate.Or(ai => ids.Contains(ai.MetadataTypeId) && ai.EventTriggerId == null);
            }

            if (StateIds.Any())
            {
                HashSet<long> ids = new HashSet<long>(StateIds);
                predicate = predicate.And(ai => ids.Contains(ai.StateId.Value));
            }

            return predicate;
        }
    }
}
