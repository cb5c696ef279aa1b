/*
 * Repository that gets its context from the injected provider and uses the create/update base for
 * storage.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

public class MetadataSubscriptionsRecordRepository(CalreVikContextProvider contextProvider) : CreateUpdateRepositoryBase<CalreVik7Entities, MetadataSubscriptionsRecord>(contextProvider), IMetadataSubscriptionsRecordRepository
{
    public MetadataSubscriptionsRecord GetById(long id)
    {
        // The inherited GetFirst runs this key predicate and returns the match it finds.
        return GetFirst(e => e.MetadataSubscriptionId == id);
    }
}
