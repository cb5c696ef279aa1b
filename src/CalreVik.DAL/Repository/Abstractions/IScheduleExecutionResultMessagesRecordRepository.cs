/*
 * Read and create/update contract for ScheduleExecutionResultMessagesRecord, with single-record
 * lookups by long id and by an internal name string.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IScheduleExecutionResultMessagesRecordRepository : IReadDataRepository<ScheduleExecutionResultMessagesRecord>, ICreateUpdateDataRepository<ScheduleExecutionResultMessagesRecord>
    {
        public ScheduleExecutionResultMessagesRecord GetById(long id);
        public ScheduleExecutionResultMessagesRecord GetByInternalName(string internalName);
    }
}
