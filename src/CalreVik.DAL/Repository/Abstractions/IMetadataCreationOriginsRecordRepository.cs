/*
 * Repository contract for metadata creation origin records: shared read and create/update
 * operations plus lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IMetadataCreationOriginsRecordRepository : IReadDataRepository<MetadataCreationOriginsRecord>, ICreateUpdateDataRepository<MetadataCreationOriginsRecord>
{
    MetadataCreationOriginsRecord GetById(long id);
}
