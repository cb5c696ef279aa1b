/*
 * Contract for reading, creating and updating subscription records, with a lookup by primary key.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IMetadataSubscriptionsRecordRepository: IReadDataRepository<MetadataSubscriptionsRecord>, ICreateUpdateDataRepository<MetadataSubscriptionsRecord>
{
    MetadataSubscriptionsRecord GetById(long id);
}
