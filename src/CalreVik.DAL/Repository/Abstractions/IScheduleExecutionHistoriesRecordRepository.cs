/*
 * Read and create/update contract for ScheduleExecutionHistoriesRecord, extended with one lookup
 * by a long id value.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IScheduleExecutionHistoriesRecordRepository : IReadDataRepository<ScheduleExecutionHistoriesRecord>, ICreateUpdateDataRepository<ScheduleExecutionHistoriesRecord>
    {
        public ScheduleExecutionHistoriesRecord GetById(long id);
    }
}
