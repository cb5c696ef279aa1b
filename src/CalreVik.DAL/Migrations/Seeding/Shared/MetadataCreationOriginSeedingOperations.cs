/*
 * Makes sure a metadata creation origin with a given internal name exists.
 * GetOrCreateMetadataCreationOrigin looks it up through GetMetadataCreationOrigin, and only when
 * it is absent saves a new record with the name and description and logs its id. An existing
 * origin is returned unchanged even when the description argument differs from the stored one.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared;

public class MetadataCreationOriginSeedingOperations : IMetadataCreationOriginSeedingOperations
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    
    private readonly IMetadataCreationOriginsRecordRepository _metadataCreationOriginsRecordRepository;

    public MetadataCreationOriginSeedingOperations(
        IMetadataCreationOriginsRecordRepository metadataCreationOriginsRecordRepository)
    {
        _metadataCreationOriginsRecordRepository = metadataCreationOriginsRecordRepository;
    }
    
    public MetadataCreationOriginsRecord GetOrCreateMetadataCreationOrigin(string internalName, string internalDescription)
    {
        var toReturn = GetMetadataCreationOrigin(internalName);

        if (toReturn == null)
        {
            toReturn = new MetadataCreationOriginsRecord
            {
                InternalName = internalName,
                InternalDescription = internalDescription
            };
            _metadataCreationOriginsRecordRepository.Save(toReturn);
            Logger.Info("Created MetadataCreationOriginsRecord with id "+toReturn.EntityId);
        }

        return toReturn;
    }
    
    /// <summary>
    /// Exact match on internal name; null on a miss, which is what triggers creation in the method
    /// above.
    /// </summary>
    public MetadataCreationOriginsRecord? GetMetadataCreationOrigin(string internalName)
    {
        return _metadataCreationOriginsRecordRepository.GetFirst(e => e.InternalName == internalName);
    }
}
