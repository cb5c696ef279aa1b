/*
 * Read and create/update contract for ScheduleConnectorRecord, extended with a lookup by long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IScheduleConnectorRepository : IReadDataRepository<ScheduleConnectorRecord>, ICreateUpdateDataRepository<ScheduleConnectorRecord>
    {
        public ScheduleConnectorRecord GetById(long id);
    }
}
