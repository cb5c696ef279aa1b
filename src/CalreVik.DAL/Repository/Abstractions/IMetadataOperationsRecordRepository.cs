/*
 * Repository contract for metadata operation records: shared read and create/update operations
 * plus lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IMetadataOperationsRecordRepository : IReadDataRepository<MetadataOperationsRecord>, ICreateUpdateDataRepository<MetadataOperationsRecord>
{
    MetadataOperationsRecord GetById(long id);
}
