/*
 * Repository contract for metadata family records: shared read and create/update operations plus
 * lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IMetadataFamiliesRecordRepository : IReadDataRepository<MetadataFamiliesRecord>, ICreateUpdateDataRepository<MetadataFamiliesRecord>
{
    MetadataFamiliesRecord GetById(long id);
}
