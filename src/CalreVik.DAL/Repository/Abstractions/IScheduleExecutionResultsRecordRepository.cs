/*
 * Read and create/update contract for ScheduleExecutionResultsRecord, adding an id lookup and list
 * queries keyed on a schedule execution id. The metadata and association queries each come as a
 * pair of overloads.
 */
using System.Collections.Generic;
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IScheduleExecutionResultsRecordRepository : IReadDataRepository<ScheduleExecutionResultsRecord>, ICreateUpdateDataRepository<ScheduleExecutionResultsRecord>
    {
        public ScheduleExecutionResultsRecord GetById(long id);
        public IList<ScheduleExecutionResultsRecord> GetList(long id);
        public IList<ScheduleExecutionResultsRecord> GetAllUnboundResults(long scheduleExecutionId);
        public IList<ScheduleExecutionResultsRecord> GetAllMetadataResults(long scheduleExecutionId);
        /// <summary>
        /// Overload of the method above; passing a second long also supplies a result status id,
        /// and the compiler picks the variant by argument count.
        /// </summary>
        public IList<ScheduleExecutionResultsRecord> GetAllMetadataResults(long scheduleExecutionId, long scheduleExecutionResultStatusId);
        public IList<ScheduleExecutionResultsRecord> GetAllAssociationsResults(long scheduleExecutionId);
        /// <summary>
        /// Same pairing as the metadata overloads: one argument selects the form above, two add the
        /// result status id.
        /// </summary>
        public IList<ScheduleExecutionResultsRecord> GetAllAssociationsResults(long scheduleExecutionId, long scheduleExecutionResultStatusId);
    }
}
