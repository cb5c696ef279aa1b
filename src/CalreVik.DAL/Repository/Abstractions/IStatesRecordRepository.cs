/*
 * Read, create/update and deletable-entity read contract for StatesRecord, with an id lookup and
 * two yes/no checks taking an id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IStatesRecordRepository : IReadDataRepository<StatesRecord>, ICreateUpdateDataRepository<StatesRecord>, IReadDeletableEntityRepository<StatesRecord>
    {
        public StatesRecord GetById(long id);
        public bool IsAssignedToMetadata(long id);
        public bool IsHistorized(long id);
    }
}
