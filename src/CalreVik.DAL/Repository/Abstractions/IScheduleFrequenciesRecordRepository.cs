/*
 * Read and create/update contract for ScheduleFrequenciesRecord, with single-record lookups by
 * long id and by internal name.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IScheduleFrequenciesRecordRepository : IReadDataRepository<ScheduleFrequenciesRecord>, ICreateUpdateDataRepository<ScheduleFrequenciesRecord>
    {
        public ScheduleFrequenciesRecord GetById(long id);
        public ScheduleFrequenciesRecord GetByInternalName(string internalName);
    }
}
