/*
 * Pairs a metadata instance with the type of event that happened to it and the time it happened,
 * all set by the constructor and left writable.
 */
using System;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Meta.Subscription;

namespace CalreVik.BLL.Services.Subscription
{
    public class SubscriptionMetadataEventTime
    {
        public SubscriptionMetadataEventTime(MetadataInstance metadataInstance, MetadataEventType eventType, DateTime eventTime)
        {
            MetadataInstance = metadataInstance;
            Event = eventType;
            EventTime = eventTime;
        }

        public MetadataInstance MetadataInstance { get; set; }
        public MetadataEventType Event { get; set; }
        public DateTime EventTime { get; set; }
    }
}
