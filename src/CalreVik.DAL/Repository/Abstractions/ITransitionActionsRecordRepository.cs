/*
 * Read and create/update contract for TransitionActionsRecord, extended with one lookup by a long
 * id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ITransitionActionsRecordRepository : IReadDataRepository<TransitionActionsRecord>, ICreateUpdateDataRepository<TransitionActionsRecord>
    {
        public TransitionActionsRecord GetById(long id);
    }
}
