/*
 * Form model for subscribing to a metadata instance's notifications. Load copies the
 * subscription's identifiers and works out whether subscribing for children is offered.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;

namespace CalreVik.Front.UI.Areas.Common.Models.MetadataSubscription
{
    public class SubscriptionActionViewModel
    {
        public long? Id { get; set; }

        public long MetadataId { get; set; }

        public bool IsMetadataFunctional { get; set; }

        public bool IsMetadataParent { get; set; }

        public bool AllowSubscriptionForChildren { get; set; }

        public bool FromRecapPage { get; set; }

        public List<UserNotification> Notifications { get; set; } = new List<UserNotification>();

        public void Load(CalreVik.BLL.Core.Entities.Meta.MetadataSubscription metadataSubscription, bool isMetadataFunctional, bool fromRecapPage)
        {
            // Subscribing for children is offered only from the recap page, and only when the
            // subscription exists and is on a parent metadata.
            AllowSubscriptionForChildren = fromRecapPage && metadataSubscription != null && metadataSubscription.IsParentMetadata;
            IsMetadataFunctional = isMetadataFunctional;

            // With no subscription, only the two flags are set: Id stays null and MetadataId stays
            // 0, which leaves the form in the state for a new subscription.
            if (metadataSubscription == null)
            {
                return;
            }

            MetadataId = metadataSubscription.MetadataId.Value;
            Id = metadataSubscription.Id;
        }

    }
}
