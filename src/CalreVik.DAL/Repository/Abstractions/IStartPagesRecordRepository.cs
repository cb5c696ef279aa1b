/*
 * Read and create/update contract for StartPagesRecord, with lookups by long id and by a string
 * passed as internalName.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IStartPagesRecordRepository : IReadDataRepository<StartPagesRecord>, ICreateUpdateDataRepository<StartPagesRecord>
    {
        public StartPagesRecord GetById(long id);
        public StartPagesRecord GetByName(string internalName);
    }
}
