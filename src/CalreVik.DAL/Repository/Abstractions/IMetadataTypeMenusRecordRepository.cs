/*
 * Read and create/update contract for MetadataTypeMenusRecord, extended with a single lookup by
 * long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IMetadataTypeMenusRecordRepository : IReadDataRepository<MetadataTypeMenusRecord>, ICreateUpdateDataRepository<MetadataTypeMenusRecord>
    {
        public MetadataTypeMenusRecord GetById(long id);
    }
}
