/*
 * Reads metadata records for listing, reporting and counting, mostly as non-deleted rows where
 * both DeleteUserId and DeleteTime are null. Each method opens its own prepared context and
 * materializes its result before the using declaration disposes that context at method end, so
 * nothing it returns needs a live context. Some methods load FieldValues with the records, through
 * GetQuery's flag or IncludeOptimized, and the rest return the records alone.
 */
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using CalreVik.DAL.Types.SpecializedTypes;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;
using Z.EntityFramework.Plus;

namespace CalreVik.DAL.Repository
{
    public class MetadataRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, MetadataRecord>, IMetadataRecordRepository
    {
        public MetadataRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        public MetadataRecord GetById(long id)
        {
            return GetFirst(e => e.MetadataId == id);
        }
        public IList<MetadataRecord> GetAllNonDeleted()
        {
            return base.GetAllNonDeleted<MetadataRecord>();
        }

        public IList<MetadataRecord> GetAllNonDeletedWithoutLinkedEntities()
        {
            return base.GetAllNonDeletedWithoutLinkedEntities<MetadataRecord>();
        }

        public IList<MetadataRecord> GetAllBySqlQuery()
        {
            using var context = GetPreparedContext();

            // Raw SQL over the whole table with no filter, so deleted rows are returned too.
            return context.Metadata
                .FromSqlRaw("SELECT * FROM \"metadata\".\"Metadata\"")
                .ToList<MetadataRecord>();
        }

        public IList<MetadataReport> GetAllMetadataReportRecordsForBuisnessReport()
        {
            using var context = GetPreparedContext();

            // Gives one row per value of the field whose InternalName is DomainId. The inner joins
            // drop metadata without such a value or whose type is not visible, and a record
            // holding two DomainId values yields two rows.
            return context.Set<MetadataReport>()
                    .FromSqlRaw(
                        @"SELECT
                ""metadata"".""MetadataId"" AS ""Id"",
                ""metadata"".""MetadataTypeId"" AS ""MetadataTypeId"",
                fv.""Value"" as ""DomainId""

                FROM""metadata"".""Metadata"" AS metadata

                INNER JOIN ""metadata"".""FieldValues"" as ""fv"" on fv.""MetadataId"" = ""metadata"".""MetadataId""
                INNER JOIN ""metadata"".""Fields"" as ""f"" on  fv.""FieldId"" = f.""FieldId""
                INNER JOIN ""metadata"".""MetadataTypes"" as ""mt"" on mt.""MetadataTypeId"" = ""metadata"".""MetadataTypeId""

                WHERE f.""InternalName"" = 'DomainId'
                AND(""metadata"".""DeleteUserId"" IS NULL)
                AND(""metadata"".""DeleteTime"" IS NULL) 
                AND mt.""IsVisible"" = 'True'")
                .ToList<MetadataReport>();
        }

        public IList<MetadataRecord> GetAllNonDeletedOptimized()
        {
            using var context = GetPreparedContext();

            // IncludeOptimized, from Z.EntityFramework.Plus, loads each record's FieldValues along
            // with the filtered records.
            var query = context.Metadata
                .Where(e => e.DeleteUserId == null && e.DeleteTime == null)
                .IncludeOptimized(i => i.FieldValues)
                .AsQueryable();

            TraceQuery(query);

            return query.ToList();
        }

        public IList<MetadataRecord> GetNonDeletedByCriteria(MetadataCriteria metadataCriteria)
        {
            using var context = GetPreparedContext();

            // With the field values: the callers read the items' labels and domains.
            var query = GetQuery(context, true)
                .AsNoTracking()
                .Where(metadataCriteria.WherePredicate());

            TraceQuery(query);

            return query.ToList();
        }

        public IList<MetadataRecord> GetNonDeletedByWorkflowCriteria(MetadataWorkflowCriteria metadataWorkflowCriteria)
        {
            using var context = GetPreparedContext();

            var query = GetQuery(context)
                .AsNoTracking()
                .Where(metadataWorkflowCriteria.WherePredicate());

            TraceQuery(query);

            return query.ToList();
        }

        public async Task<IList<MetadataRecord>> GetAllNonDeletedOptimizedAsync()
        {
            using var context = GetPreparedContext();

            var query = context.Metadata
                .Where(e => e.DeleteUserId == null && e.DeleteTime == null)
                .IncludeOptimized(i => i.FieldValues)
                .AsQueryable();

            TraceQuery(query);

            // Awaited inside the method so the query finishes before the using declaration
            // disposes the context.
            return await query.ToListAsync();
        }

        public long? GetNumberOfMetadata()
        {
            using var context = GetPreparedContext();


            // Counted on the server with LongCount, so the result is always a number despite the
            // nullable return type.
            return context.Metadata
                .Where(x => !x.DeleteUserId.HasValue)
                .Where(x => !x.DeleteTime.HasValue)
                .LongCount();
        }

        /// <summary>
        /// Replaces the base list of navigation names with FieldValues alone. The string has to
        /// match the navigation property that IncludeOptimized uses above.
        /// </summary>
        protected override List<string> IncludesList()
        {
            return new List<string>()
            { 
                "FieldValues"
            };
        }
    }
}
