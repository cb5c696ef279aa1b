/*
 * Read and create/update contract for ScheduleExecutionResultStatusesRecord, with single-record
 * lookups by long id and by an internal name string.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IScheduleExecutionResultStatusesRecordRepository : IReadDataRepository<ScheduleExecutionResultStatusesRecord>, ICreateUpdateDataRepository<ScheduleExecutionResultStatusesRecord>
    {
        public ScheduleExecutionResultStatusesRecord GetById(long id);
        public ScheduleExecutionResultStatusesRecord GetByInternalName(string internalName);
    }
}
