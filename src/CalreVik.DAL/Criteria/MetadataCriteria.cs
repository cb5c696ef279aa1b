/*
 * Builds a LINQ predicate over metadata records from optional filter properties, starting from an
 * always-true LinqKit expression and adding one AND clause per property that is set. Deletion
 * handling always adds exactly one clause, chosen by AllowDeletedMetadata and then
 * NonDeletedBeforeDateTime. The state filter resolves the event trigger repository through the
 * global container and loads its entity ids into a list before the predicate is built. That list
 * and the domain id set are captured in anonymous objects, so the returned expression carries them
 * as constants.
 */
using Autofac;
using LinqKit;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace CalreVik.DAL.Criteria
{
    public class MetadataCriteria
    {
        /// <summary>
        /// Only four properties can be set here. DomainIds, family, category, composite key and
        /// sorting keep their defaults until assigned.
        /// </summary>
        public MetadataCriteria(long? metadataTypeId = null, IEnumerable<long> stateIds = null, bool allowDeleted = false, DateTime? nonDeletedBeforeDate = null)
        {
            MetadataTypeId = metadataTypeId;
            StateIds = stateIds;
            NonDeletedBeforeDateTime = nonDeletedBeforeDate;
            AllowDeletedMetadata = allowDeleted;
        }


        public long? MetadataTypeId { get; set; }
        public IEnumerable<long> StateIds { get; set; }
        public IEnumerable<long> DomainIds { get; set; }
        public long? MetadataFamilyId { get; set; }
        public long? MetadataCategoryId { get; set; }
        public string CompositeKey { get; set; }
        public bool EnableMainLabelSorting { get; set; }
        public DateTime? NonDeletedBeforeDateTime { get; set; }
        public bool AllowDeletedMetadata { get; set; }

        public Expression<Func<MetadataRecord, bool>> WherePredicate()
        {
            ExpressionStarter<MetadataRecord> predicate = PredicateBuilder.New<MetadataRecord>(true);

            // Exactly one deletion clause is added. AllowDeletedMetadata takes precedence over the
            // cut-off date, and with neither set only undeleted rows match.
            if (AllowDeletedMetadata)
            {
                // Keeps undeleted rows plus any row that carries a DeletionId, whatever its delete
                // user or time.
                predicate = predicate.And(e => e.DeletionId != null || (e.DeleteUserId == null && e.DeleteTime == null));
            }
            else if (NonDeletedBeforeDateTime.HasValue)
            {
                // Also keeps rows deleted after the cut-off. For example, a cut-off of noon keeps
                // a row deleted at 1 pm and drops one deleted at 11 am.
                predicate = predicate.And(e => (e.DeleteUserId == null && e.DeleteTime == null) || e.DeleteTime > NonDeletedBeforeDateTime);
            }
            else
            {
                predicate = predicate.And(e => e.DeleteUserId == null && e.DeleteTime == null);
            }

            if (MetadataTypeId != null) predicate = predicate.And(c => c.MetadataTypeId == MetadataTypeId);
            // A key of only spaces still adds the filter, because IsNullOrEmpty is false for it.
            if (!string.IsNullOrEmpty(CompositeKey) || !string.IsNullOrWhiteSpace(CompositeKey)) predicate = predicate.And(m => m.CompositeKey == CompositeKey);
            if (MetadataCategoryId != null) predicate = predicate.And(m => m.MetadataTypes.MetadataCategoryId == MetadataCategoryId);
            if (MetadataFamilyId != null) predicate = predicate.And(m => m.MetadataTypes.MetadataCategories.MetadataFamilyId == MetadataFamilyId);

            // A record passes if it has no state, or has an event trigger that is not in the
            // repository's entity id list, or has a state listed in StateIds.
            if (StateIds != null && StateIds.Any())
            {
                var anonymous = new
                {
                    createOperationEventTriggerIds = DependencyLocator.Container.Resolve<IEventTriggersRecordRepository>().GetAll().Select(e => e.EntityId.Value)
                        .ToList(),
                    stateIds = new SortedSet<long>(StateIds)
                };

                predicate = predicate.And(
                    m => m.StateId == null
                    || (m.EventTriggerId != null && !anonymous.createOperationEventTriggerIds.Contains(m.EventTriggerId.Value))
                    || anonymous.stateIds.Contains(m.StateId.Value));

            }

            if (DomainIds != null && DomainIds.Any())
            {
                var anonymous = new
                {
                    domainIds = new SortedSet<string>(DomainIds.Select(x => x.ToString()))
                };

                // The ids are compared as strings against the value of the record's first
                // undeleted field whose internal name is DomainId. For example, DomainIds {5, 12}
                // becomes {"12", "5"} and matches a field value of "5".
                predicate = predicate.And(m => anonymous.domainIds.Contains(m.FieldValues.FirstOrDefault(fv => fv.Fields.InternalName == "DomainId" && fv.DeleteTime == null).Value));
            }


            return predicate;
        }

        private long? GetDomainId(MetadataRecord metadata)
        {
            return GetMetadataDomainId(metadata.FieldValues);
        }

        private long GetMetadataDomainId(ICollection<FieldValuesRecord> fieldValues)
        {
            string param = fieldValues.FirstOrDefault(fv => fv.Fields.InternalName == "DomainId" && fv.DeleteTime != null)?.Value;
            if (param == null) throw new InvalidOperationException();
            return long.Parse(param);
        }
    }


   

}
