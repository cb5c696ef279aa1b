/*
 * Read and create/update contract for MetadataVisibilityOptionsRecord, extended with one lookup by
 * a long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IMetadataVisibilityOptionsRecordRepository : IReadDataRepository<MetadataVisibilityOptionsRecord>, ICreateUpdateDataRepository<MetadataVisibilityOptionsRecord>
    {
        public MetadataVisibilityOptionsRecord GetById(long id);
    }
}
