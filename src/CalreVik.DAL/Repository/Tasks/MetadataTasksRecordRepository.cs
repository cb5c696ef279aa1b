/*
 * Provides create and update data access to MetadataTasksRecord entities through the shared
 * generic repository base, adding only a lookup by the record's key. All querying and saving comes
 * from the base class.
 */
using System;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.EF6;
using System.Linq.Expressions;
using LinqKit;


namespace CalreVik.DAL.Repository.Tasks
{
    /// <summary>
    /// Repository for MetadataTasks_Record
    /// </summary>
    public class MetadataTasksRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, MetadataTasksRecord>, IMetadataTasksRepository
    {
        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="contextProvider"></param>
        public MetadataTasksRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        /// <summary>
        /// Get By Id.
        /// </summary>
        /// <param name="id"></param>
        public MetadataTasksRecord GetById(System.Int64 id)
        {
            // The match is on MetadataTaskId alone; what is returned when no row matches is
            // decided by the base GetFirst.
            return this.GetFirst(e => e.MetadataTaskId == id);
        }
    }
}
