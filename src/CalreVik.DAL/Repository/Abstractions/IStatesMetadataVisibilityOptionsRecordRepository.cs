/*
 * Read and create/update contract for StatesMetadataVisibilityOptionsRecord, extended with one
 * lookup by a long id value.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IStatesMetadataVisibilityOptionsRecordRepository : IReadDataRepository<StatesMetadataVisibilityOptionsRecord>, ICreateUpdateDataRepository<StatesMetadataVisibilityOptionsRecord>
    {
        public StatesMetadataVisibilityOptionsRecord GetById(long id);
    }
}
