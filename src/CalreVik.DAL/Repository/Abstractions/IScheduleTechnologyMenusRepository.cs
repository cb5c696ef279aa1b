/*
 * Read and create/update contract for ScheduleTechnologyMenusRecord, extended with one lookup by a
 * long id value.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IScheduleTechnologyMenusRepository : IReadDataRepository<ScheduleTechnologyMenusRecord>, ICreateUpdateDataRepository<ScheduleTechnologyMenusRecord>
    {
        public ScheduleTechnologyMenusRecord GetById(long id);
    }
}
