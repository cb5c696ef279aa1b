/*
 * Read, create/update and deletable-entity read contract for TasksRecord, extended with a lookup
 * by long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ITasksRecordRepository : IReadDataRepository<TasksRecord>, ICreateUpdateDataRepository<TasksRecord>, IReadDeletableEntityRepository<TasksRecord>
    {
        public TasksRecord GetById(long id);
    }
}
