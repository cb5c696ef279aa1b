/*
 * Read and create/update contract for ScheduleAgentsRecord, with one lookup by long id and one by
 * a name string.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IScheduleAgentsRecordRepository : IReadDataRepository<ScheduleAgentsRecord>, ICreateUpdateDataRepository<ScheduleAgentsRecord>
    {
        public ScheduleAgentsRecord GetById(long id);
        public ScheduleAgentsRecord GetByName(string name);
    }
}
