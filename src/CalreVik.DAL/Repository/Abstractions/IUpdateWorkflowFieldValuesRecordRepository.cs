/*
 * Read and create/update contract for UpdateWorkflowFieldValuesRecord, extended with one lookup by
 * a long id value.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IUpdateWorkflowFieldValuesRecordRepository : IReadDataRepository<UpdateWorkflowFieldValuesRecord>, ICreateUpdateDataRepository<UpdateWorkflowFieldValuesRecord>
    {
        public UpdateWorkflowFieldValuesRecord GetById(long id);
    }
}
