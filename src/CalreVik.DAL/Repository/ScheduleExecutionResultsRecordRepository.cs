/*
 * Reads the results of one schedule execution and sorts them into groups by which of MetadataId
 * and AssociationId is set. Each method builds a predicate and hands it to the base class's
 * GetFirst or GetList. The class keeps no state of its own.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Class providing all the methods for dealing with database in ScheduleExecutionResultRepository
    /// </summary>
    public class ScheduleExecutionResultsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ScheduleExecutionResultsRecord>,
        IScheduleExecutionResultsRecordRepository
    {
        public ScheduleExecutionResultsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }
        public ScheduleExecutionResultsRecord GetById(long id)
        {
            return GetFirst(e => e.ScheduleExecutionResultId == id);
        }
        /// <summary>
        /// The parameter is a schedule execution id, not a result id. The method returns every
        /// result of that execution, whatever its links or status.
        /// </summary>
        public IList<ScheduleExecutionResultsRecord> GetList(long id)
        {
            return GetList(e => e.ScheduleExecutionId == id);
        }
        /// <summary>
        /// The three group filters split results by which links are null. Unbound results have both
        /// ids null, metadata results have only MetadataId set, and association results have only
        /// AssociationId set. A row with both ids set matches none of the groups and is returned
        /// only by GetList(id).
        /// </summary>
        public IList<ScheduleExecutionResultsRecord> GetAllUnboundResults(long scheduleExecutionId)
        {
            return GetList(e => e.ScheduleExecutionId == scheduleExecutionId && e.MetadataId == null && e.AssociationId == null);
        }
        public IList<ScheduleExecutionResultsRecord> GetAllMetadataResults(long scheduleExecutionId)
        {
            return GetList(e => e.ScheduleExecutionId == scheduleExecutionId && e.MetadataId != null && e.AssociationId == null);
        }
        /// <summary>
        /// This overload adds a status condition to the metadata filter. For example, passing 3
        /// keeps only metadata results whose ScheduleExecutionResultStatusId equals 3.
        /// </summary>
        public IList<ScheduleExecutionResultsRecord> GetAllMetadataResults(long scheduleExecutionId, long scheduleExecutionResultStatusId)
        {
            return GetList(e => e.ScheduleExecutionId == scheduleExecutionId && e.MetadataId != null && e.AssociationId == null && e.ScheduleExecutionResultStatusId == scheduleExecutionResultStatusId);
        }
        public IList<ScheduleExecutionResultsRecord> GetAllAssociationsResults(long scheduleExecutionId)
        {
            return GetList(e => e.ScheduleExecutionId == scheduleExecutionId && e.MetadataId == null && e.AssociationId != null);
        }
        /// <summary>
        /// This overload narrows the association group to one status id in the same way.
        /// </summary>
        public IList<ScheduleExecutionResultsRecord> GetAllAssociationsResults(long scheduleExecutionId, long scheduleExecutionResultStatusId)
        {
            return GetList(e => e.ScheduleExecutionId == scheduleExecutionId && e.MetadataId == null && e.AssociationId != null && e.ScheduleExecutionResultStatusId == scheduleExecutionResultStatusId);
        }
    }
}
