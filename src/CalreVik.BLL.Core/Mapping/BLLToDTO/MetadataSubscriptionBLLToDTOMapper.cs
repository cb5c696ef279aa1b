/*
 * Converts MetadataSubscription entities to and from MetadataSubscriptionDTO by copying Id,
 * MetadataId, UserId and IsParentMetadata one to one. Map and ReverseMap create a fresh target and
 * hand it to the matching ToInstance method. That method overwrites those four properties on an
 * existing target, so a round trip keeps all four values, null ids included.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;


namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

public class MetadataSubscriptionBLLToDTOMapper : BaseMapper<MetadataSubscription, MetadataSubscriptionDTO>
{
    public override MetadataSubscriptionDTO Map(MetadataSubscription source)
    {
        var target = new MetadataSubscriptionDTO();
        MapToInstance(source, target);
        return target;
    }

    public override MetadataSubscription ReverseMap(MetadataSubscriptionDTO source)
    {
        var target = new MetadataSubscription();
        ReverseMapToInstance(source, target);
        return target;
    }

    /// <summary>
    /// Nullable ids are copied as they are, so a new entity with a null Id yields a DTO with a null
    /// Id.
    /// </summary>
    public override void MapToInstance(MetadataSubscription source, MetadataSubscriptionDTO target)
    {   


      
            target.Id = source.Id;
        
        
        
            target.MetadataId = source.MetadataId;
        
        
        
            target.UserId = source.UserId;
        
        
        
            target.IsParentMetadata = source.IsParentMetadata;
        
        
                
    }

    public override void ReverseMapToInstance(MetadataSubscriptionDTO source, MetadataSubscription target)
    {   


      
            target.Id = source.Id;
        
        
        
            target.MetadataId = source.MetadataId;
        
        
        
            target.UserId = source.UserId;
        
        
        
            target.IsParentMetadata = source.IsParentMetadata;
        
        
                
    }
}
