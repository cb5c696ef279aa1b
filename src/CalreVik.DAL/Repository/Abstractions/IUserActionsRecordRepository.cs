/*
 * Read and create/update contract for UserActionsRecord, extended with a lookup by long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IUserActionsRecordRepository : IReadDataRepository<UserActionsRecord>, ICreateUpdateDataRepository<UserActionsRecord>
    {
        public UserActionsRecord GetById(long id);
    }
}
