/*
 * Read, create/update and deletable-entity read contract for TransitionsRecord, extended with one
 * lookup by a long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ITransitionsRecordRepository : IReadDataRepository<TransitionsRecord>, ICreateUpdateDataRepository<TransitionsRecord>, IReadDeletableEntityRepository<TransitionsRecord>
    {
        public TransitionsRecord GetById(long id);
    }
}
