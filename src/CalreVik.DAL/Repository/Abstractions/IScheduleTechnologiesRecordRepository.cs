/*
 * Read and create/update contract for ScheduleTechnologiesRecord, with single-record lookups by
 * long id and by internal name.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IScheduleTechnologiesRecordRepository : IReadDataRepository<ScheduleTechnologiesRecord>, ICreateUpdateDataRepository<ScheduleTechnologiesRecord>
    {
        public ScheduleTechnologiesRecord GetById(long id);
        public ScheduleTechnologiesRecord GetByInternalName(string internalName);
    }
}
