/*
 * Read and create/update contract for RoleRightWorkflowTransitionsRecord, extended with one lookup
 * by a long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IRoleRightWorkflowTransitionsRecordRepository : IReadDataRepository<RoleRightWorkflowTransitionsRecord>, ICreateUpdateDataRepository<RoleRightWorkflowTransitionsRecord>
    {
        public RoleRightWorkflowTransitionsRecord GetById(long id);
    }
}
