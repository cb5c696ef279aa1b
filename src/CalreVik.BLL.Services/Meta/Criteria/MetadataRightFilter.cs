/*
 * Builds in-memory predicates that restrict metadata instances by owning domain and by workflow
 * state. WherePredicate tests instance objects, while WherePredicateById tests ids and loads each
 * instance from the database inside the predicate. Both start from an always-true predicate and
 * add clauses with And, so a filter with neither list set accepts everything. The domain clause is
 * added only for a non-empty DomainIds. The state clause is added whenever StateIds is non-null,
 * so an empty StateIds still rejects instances whose state it governs.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.BLL.Services.Meta.Criteria
{
    public class MetadataRightFilter : IWherePredicate<MetadataInstance>
    {
        public IEnumerable<long> DomainIds { get; set; }
        public IEnumerable<long> StateIds { get; set; }
        public MetadataRightFilter() { }
        public MetadataRightFilter(IEnumerable<long> domainIds, IEnumerable<long> stateIds = null)
        {
            DomainIds = domainIds;
            StateIds = stateIds;
        }
        /// <summary>
        /// A null domain list leaves DomainIds null and so adds no domain clause; the Select is
        /// deferred, so each Id.Value is read only when WherePredicate or WherePredicateById
        /// enumerates the list.
        /// </summary>
        public MetadataRightFilter(IEnumerable<IDomain> domains, IEnumerable<long> stateIds = null) : this(domains?.Select(d => d.Id.Value), stateIds) { }
        public System.Func<MetadataInstance, bool> WherePredicate()
        {
            var criteria = PredicateBuilderFunc.New<MetadataInstance>(true);
            if (DomainIds != null && DomainIds.Any())
            {
                // Copying into a set removes duplicates and fixes the ids when the predicate is
                // built, so later changes to DomainIds do not reach a predicate already returned.
                var owningDomainIds = new System.Collections.Generic.SortedSet<long>(DomainIds);
                // An instance with no domain id fails this clause, so it is rejected whenever a
                // domain restriction is active.
                criteria = criteria.And(m => (m.GetDomainId().HasValue) && owningDomainIds.Contains(m.GetDomainId().Value));
            }
            if (StateIds != null)
            {
                // The trigger ids are read once here, when the predicate is built, and not again
                // for each instance tested.
                var eventTriggerService = DependencyLocator.Container.Resolve<IEventTriggerService>();
                var createOperationEventTriggerIds = eventTriggerService.GetAll().Select(e => e.Id.Value).ToList();
            
                System.Collections.Generic.SortedSet<long> stateIds = new System.Collections.Generic.SortedSet<long>(StateIds);
                criteria = criteria.And(m =>
                {
                    // An instance without a state always passes, and so does one whose trigger id
                    // is missing from the loaded list; only the remaining instances must have a
                    // listed state. For example, with StateIds {3}, an instance in state 5 with no
                    // trigger is rejected, and one in state 3 passes.
                    if (m.StateId.HasValue)
                    {
                        if (!m.EventTriggerId.HasValue || createOperationEventTriggerIds.Contains(m.EventTriggerId.Value))
                        {
                            return stateIds.Contains(m.StateId.Value);
                        }
                    }
                    return true;
                });
            }
            return criteria;
        }
        
        public System.Func<long, bool> WherePredicateById()
        {
            // Each call of the returned predicate queries the database once per active clause, so
            // with both filters set every id is loaded twice.
            var metadataInstanceService = DependencyLocator.Container.Resolve<IMetadataInstanceService>();
            var criteria = PredicateBuilderFunc.New<long>(true);
            if (DomainIds != null && DomainIds.Any())
            {
                var owningDomainIds = new System.Collections.Generic.SortedSet<long>(DomainIds);
                criteria = criteria.And(m => (CheckDomainAccessibility(metadataInstanceService, m, owningDomainIds)));
            }
            if (StateIds != null)
            {
                var eventTriggerService = DependencyLocator.Container.Resolve<IEventTriggerService>();
                var createOperationEventTriggerIds = eventTriggerService.GetAll().Select(e => e.Id.Value).ToList();
                System.Collections.Generic.SortedSet<long> stateIds = new System.Collections.Generic.SortedSet<long>(StateIds);
                criteria = criteria.And(m => (CheckStateVisibility(metadataInstanceService, m, createOperationEventTriggerIds, stateIds)));
            }
            return criteria;
        }

        /// <summary>
        /// Applies the same state rule as the lambda in WherePredicate, but to an instance that is
        /// first loaded by id.
        /// </summary>
        private static bool CheckStateVisibility(IMetadataInstanceService metadataInstanceService, long m, List<long> createOperationEventTriggerIds, System.Collections.Generic.SortedSet<long> stateIds)
        {
            var metadataInstance = metadataInstanceService.GetByIdFromDataBase(m);
            if (metadataInstance.StateId.HasValue)
            {
                if (!metadataInstance.EventTriggerId.HasValue || createOperationEventTriggerIds.Contains(metadataInstance.EventTriggerId.Value))
                {
                    return stateIds.Contains(metadataInstance.StateId.Value);
                }
            }
            return true;
        }

        /// <summary>
        /// Mirrors the domain clause of WherePredicate: an instance without a domain id is reported
        /// as not accessible.
        /// </summary>
        private static bool CheckDomainAccessibility(IMetadataInstanceService metadataInstanceService, long m, System.Collections.Generic.SortedSet<long> domainIds)
        {
            var metadataInstance = metadataInstanceService.GetByIdFromDataBase(m);
            var metadataInstanceDomainId = metadataInstance.GetDomainId();
            if (metadataInstanceDomainId.HasValue)
            {
                return domainIds.Contains(metadataInstanceDomainId.Value);
            }
            return false;
        }
    }
}
