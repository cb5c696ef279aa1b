/*
 * Read and create/update contract for ScheduleExecutionStatusesRecord, with single-record lookups
 * by long id and by an internal name string.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IScheduleExecutionStatusesRecordRepository : IReadDataRepository<ScheduleExecutionStatusesRecord>, ICreateUpdateDataRepository<ScheduleExecutionStatusesRecord>
    {
        public ScheduleExecutionStatusesRecord GetById(long id);
        public ScheduleExecutionStatusesRecord GetByInternalName(string internalName);
    }
}
