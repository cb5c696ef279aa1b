using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Services.Abstractions;

/// <summary>
/// For describing business operations related to MetadataSubscription
/// </summary>
public interface IMetadataSubscriptionService
{
    /// <summary>
    /// Gets all metadataSubscriptions
    /// </summary>
    IEnumerable<MetadataSubscription> GetAll();
    
    /// <summary>
    /// Gets a metadataSubscription by its id
    /// </summary>
    MetadataSubscription? GetById(long id, bool allowNonExisting = true);
    
    /// <summary>
    /// True when the given user already has a subscription to the given metadata item.
    /// </summary>
    bool Exists(long userId, long metadataId);
    
    /// <summary>
    /// Saves a metadataSubscription
    /// </summary>
    void Save(MetadataSubscription metadataSubscription);

    /// <summary>
    /// Validates every item first, saves them together, then sets each item's id from the saved
    /// result in the same order.
    /// </summary>
    void SaveList(IList<MetadataSubscription> metadataSubscriptions);


    /// <summary>
    /// Deletes a metadataSubscription
    /// </summary>
    void DeletePhysical(MetadataSubscription metadataSubscription);

    /// <summary>
    /// Deletes a metadataSubscription
    /// </summary>
    void DeletePhysical(long metadataSubscriptionId);
    
    /// <summary>
    /// Deletes a list of metadataSubscription
    /// </summary>
    void DeleteListPhysical(IList<MetadataSubscription> metadataSubscriptions);
    
    /// <summary>
    /// Returns the subscription for this user and metadata item, or null if none.
    /// </summary>
    MetadataSubscription? GetByValues(long userId, long metadataId);
    
    /// <summary>
    /// Returns every subscription to one metadata item, unpaged.
    /// </summary>
    IEnumerable<MetadataSubscription> GetByMetadata(long metadataId);
    
    /// <summary>
    /// Returns subscriptions whose metadata id is in the set; an empty set gives an empty result.
    /// </summary>
    IEnumerable<MetadataSubscription> GetByMetadata(HashSet<long> metadataIds);
    
    /// <summary>
    /// Returns every subscription held by the given user.
    /// </summary>
    IEnumerable<MetadataSubscription> GetForUser(long userId);
}
