/*
 * Read and create/update contract for StatesHistoriesRecord, extended with one lookup by a long
 * id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IStatesHistoriesRecordRepository : IReadDataRepository<StatesHistoriesRecord>, ICreateUpdateDataRepository<StatesHistoriesRecord>
    {
        public StatesHistoriesRecord GetById(long id);
    }
}
