/*
 * Pairs a metadata instance with an event type and the time it happened; the constructor sets all
 * three values, and each can still be replaced later.
 */
using System;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Meta.Favorite;

namespace CalreVik.BLL.Services.Favorite
{
    public class FavoriteEventTime
    {
        public FavoriteEventTime(MetadataInstance metadataInstance, MetadataEventType eventType, DateTime eventTime)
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
