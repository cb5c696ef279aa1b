/*
 * Reads association records, each method opening a prepared context in a using block and calling
 * ToList before the context is disposed. A query filters either on the two delete columns or on a
 * predicate built by a criteria object. It then loads elements and field values, elements only, or
 * neither. One method runs raw SQL that pairs association elements for a business report.
 */
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.DAL.Types.SpecializedTypes;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using Z.EntityFramework.Plus;

namespace CalreVik.DAL.Repository
{
    public class AssociationsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, AssociationsRecord>, IAssociationsRecordRepository
    {
        public AssociationsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider) { }

        public AssociationsRecord GetById(long id)
        {
            return GetFirst(e => e.AssociationId == id);
        }

        public IList<AssociationsRecord> GetAllNonDeleted()
        {
            return GetAllNonDeleted<AssociationsRecord>();
        }

        public IList<AssociationsRecord> GetAllNonDeletedOptimized()
        {
            using (var context = GetPreparedContext())
            {
                // Both DeleteUserId and DeleteTime must be null, so a row with only one of them
                // set is left out. IncludeOptimized, from Z.EntityFramework.Plus, loads
                // AssociationElements and FieldValues for the filtered rows.
                var entity = context.Associations
                    .Where(e => e.DeleteUserId == null && e.DeleteTime == null)
                    .IncludeOptimized(i => i.AssociationElements)
                    .IncludeOptimized(i => i.FieldValues).AsQueryable();
                TraceQuery(entity);

                return entity.ToList();
            }
        }

        public IList<AssociationsRecord> GetNonDeletedByCriteria(AssociationCriteria associationCriteria)
        {
            using (var context = GetPreparedContext())
            {
                var query = GetQuery(context);
                // AsNoTracking means the context does not track the returned entities. Which rows
                // match is decided by the criteria predicate together with GetQuery.
                query = query.AsNoTracking().Where(associationCriteria.WherePredicate());

                // Each path from IncludesList is applied in turn by reassigning query inside the
                // lambda, so both AssociationElements and FieldValues are loaded.
                IncludesList().ForEach(i => query = query.Include(i));

                TraceQuery(query);
                return query.ToList();
            }
        }

        public IList<AssociationsRecord> GetNonDeletedByCriteriaWithoutFieldValues(AssociationCriteria associationCriteria)
        {
            using (var context = GetPreparedContext())
            {
                var query = GetQuery(context);
                query = query.AsNoTracking().Where(associationCriteria.WherePredicate());

                // Same as GetNonDeletedByCriteria but without FieldValues: only
                // AssociationElements is included.
                IncludesOnlyElements().ForEach(i => query = query.Include(i));

                TraceQuery(query);
                return query.ToList();
            }
        }

        public IList<AssociationsRecord> GetNonDeletedByWorkflowCriteria(AssociationWorkflowCriteria associationWorkflowCriteria)
        {
            using (var context = GetPreparedContext())
            {
                var query = GetQuery(context);
                // No Include is added here, so the element and field value collections are not
                // eagerly loaded.
                query = query.AsNoTracking().Where(associationWorkflowCriteria.WherePredicate());

                TraceQuery(query);
                return query.ToList();
            }
        }

        public IList<BuisnessReportAssociationRecord> GetAllAssociationRecordsForBuisnessReport()
        {
            using (var context = GetPreparedContext())
            {
                // The SQL self-joins AssociationElements on the same AssociationId with differing
                // element definitions. It keeps pairs whose first end has the termination Parent
                // or Source. Both definitions must belong to the association's own definition,
                // which must be visible, and neither that definition nor the association may be
                // deleted. Example: Parent element A and Child element B give one row, A source
                // and B target. Column aliases must match BuisnessReportAssociationRecord's
                // properties.
                var entity = context.Set<BuisnessReportAssociationRecord>().FromSqlRaw(
                @"SELECT AE1.""MetadataId"" AS ""ideSrcMeta"",
                ALT1.""InternalName"" AS ""ALT1_InternalName"", 
                AE2.""MetadataId"" AS ""ideTargetMeta"", 
                ALT2.""InternalName"" AS ""ALT2_InternalName"" 
                FROM ""metadata"".""AssociationElements"" AE1
                INNER JOIN ""metadata"".""AssociationElements"" AE2 on AE1.""AssociationId"" = AE2.""AssociationId"" and AE1.""AssociationElementDefinitionId"" <> AE2.""AssociationElementDefinitionId""
                INNER JOIN ""metadata"".""AssociationElementDefinitions"" AED1 on AE1.""AssociationElementDefinitionId"" = AED1.""AssociationElementDefinitionId""
                INNER JOIN ""metadata"".""AssociationLinkTerminations"" ALT1 on ALT1.""AssociationLinkTerminationId"" = AED1.""AssociationLinkTerminationId"" and ALT1.""InternalName"" in ('Parent', 'Source')
                INNER JOIN ""metadata"".""AssociationElementDefinitions"" AED2 on AE2.""AssociationElementDefinitionId"" = AED2.""AssociationElementDefinitionId""
                INNER JOIN ""metadata"".""AssociationLinkTerminations"" ALT2 on ALT2.""AssociationLinkTerminationId"" = AED2.""AssociationLinkTerminationId""
                INNER JOIN ""metadata"".""Associations"" ASS on ASS.""AssociationId"" = AE2.""AssociationId"" and AE1.""AssociationId"" = ASS.""AssociationId"" 
				INNER JOIN ""metadata"".""AssociationDefinitions"" AD on AD.""AssociationDefinitionId"" = ASS.""AssociationDefinitionId"" AND AED1.""AssociationDefinitionId"" = AD.""AssociationDefinitionId"" AND AED2.""AssociationDefinitionId"" = AD.""AssociationDefinitionId""
                Where AD.""IsVisible"" = 'True' AND ASS.""DeleteTime"" IS NULL AND ASS.""DeleteUserId"" IS NULL AND AD.""DeleteTime"" IS NULL AND AD.""DeleteUserId"" IS NULL ").ToList();

                return entity;
            }
        }

        /// <summary>
        /// Overrides the base's navigation path list. GetNonDeletedByCriteria includes each entry.
        /// </summary>
        protected override List<string> IncludesList()
        {
            return new List<string>() { "AssociationElements", "FieldValues" };
        }

        /// <summary>
        /// Not an override: only GetNonDeletedByCriteriaWithoutFieldValues uses this list.
        /// </summary>
        protected List<string> IncludesOnlyElements()
        {
            return new List<string>() { "AssociationElements"};
        }
    }
}
