/*
 * Read and create/update contract for TaskStatesRecord, extended with a lookup by long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ITaskStatesRecordRepository : IReadDataRepository<TaskStatesRecord>, ICreateUpdateDataRepository<TaskStatesRecord>
    {
        public TaskStatesRecord GetById(long id);

    }
}
