/*
 * Read and create/update contract for MetadataTasksRecord, extended with a lookup by long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IMetadataTasksRepository : IReadDataRepository<MetadataTasksRecord>, ICreateUpdateDataRepository<MetadataTasksRecord>
    {
        public MetadataTasksRecord GetById(long id);
    }
}
