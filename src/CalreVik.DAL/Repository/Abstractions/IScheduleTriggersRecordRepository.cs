/*
 * Read and create/update contract for ScheduleTriggersRecord, extended with one lookup by a long
 * id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IScheduleTriggersRecordRepository : IReadDataRepository<ScheduleTriggersRecord>, ICreateUpdateDataRepository<ScheduleTriggersRecord>
    {
        public ScheduleTriggersRecord GetById(long id);
    }
}
