/*
 * Converts between the data-layer MetadataSubscriptionsRecord and the business
 * MetadataSubscription in both directions. Map and ReverseMap create an empty target and hand it
 * to the matching *ToInstance method, so each direction's field list is written only once.
 * ReverseMapToInstance needs MetadataId and UserId to be set on the entity.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Maps MetadataSubscriptionsRecord rows to MetadataSubscription entities and back.
    /// </summary>
    public class MetadataSubscriptionsRecordDALToBLLMapper : BaseMapper<MetadataSubscriptionsRecord, MetadataSubscription>
    {

        public override MetadataSubscription Map(MetadataSubscriptionsRecord source)
        {
            var target = new MetadataSubscription();
            MapToInstance(source, target);
            return target;
        }

        public override MetadataSubscriptionsRecord ReverseMap(MetadataSubscription source)
        {
            var target = new MetadataSubscriptionsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(MetadataSubscriptionsRecord source, MetadataSubscription target)
        {
            target.Id = source.MetadataSubscriptionId;
            target.MetadataId = source.MetadataId;
            target.UserId = source.UserId;
            target.IsParentMetadata = source.IsParentMetadata;
        }

        public override void ReverseMapToInstance(MetadataSubscription source, MetadataSubscriptionsRecord target)
        {
            // The key is written only when the entity already has one; for a new entity the record
            // keeps the key it held, which is the default for a record freshly created by
            // ReverseMap.
            if (source.Id.HasValue)
            {
                target.MetadataSubscriptionId = source.Id.Value;
            }

            // Value throws InvalidOperationException when MetadataId or UserId is null, so the
            // entity must carry both ids before it is reverse mapped.
            target.MetadataId = source.MetadataId.Value;
            target.UserId = source.UserId.Value;
            target.IsParentMetadata = source.IsParentMetadata;
        }
    }
}
