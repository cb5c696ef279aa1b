/*
 * Read and create/update contract for TransitionsStartStatesRecord, extended with one lookup by a
 * long id value.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ITransitionsStartStatesRecordRepository : IReadDataRepository<TransitionsStartStatesRecord>, ICreateUpdateDataRepository<TransitionsStartStatesRecord>
    {
        public TransitionsStartStatesRecord GetById(long id);
    }
}
