/*
 * Read and create/update contract for ScheduleExecutionDetailHistoriesRecord, extended with one
 * lookup by a long id value.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IScheduleExecutionDetailHistoriesRecordRepository : IReadDataRepository<ScheduleExecutionDetailHistoriesRecord>, ICreateUpdateDataRepository<ScheduleExecutionDetailHistoriesRecord>
    {
        public ScheduleExecutionDetailHistoriesRecord GetById(long id);
    }
}
