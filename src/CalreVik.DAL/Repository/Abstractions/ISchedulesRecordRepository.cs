/*
 * Read and create/update contract for SchedulesRecord, extended with a lookup by long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ISchedulesRecordRepository : IReadDataRepository<SchedulesRecord>, ICreateUpdateDataRepository<SchedulesRecord>
    {
        public SchedulesRecord GetById(long id);
    }
}
