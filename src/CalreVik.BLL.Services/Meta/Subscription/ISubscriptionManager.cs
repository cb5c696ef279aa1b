/*
 * Contract for managing per-user metadata subscriptions and for notifying subscribers about
 * MetadataInstance events, each paired with a MetadataEventType.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.BLL.Services.Meta.Subscription
{
    public interface ISubscriptionManager
    {
        List<CalreVik.BLL.Core.Entities.Meta.MetadataSubscription> GetAllSubscriptionsForUser(long userId);

        /// <summary>
        /// The nullable return type lets an implementation return no id.
        /// </summary>
        long? MetadataSubscribe(long userId, long metadataInstanceId, bool isParentMetadata);

        bool MetadataUnsubscribe(long id);

        void DeleteUsersSubscriptions(List<long> userIds);

        void DeleteUserSubscriptions(long userId);

        /// <summary>
        /// The asyncExecute flag defaults to true; the Task-returning variant and the
        /// single-instance overload below cover the other call shapes.
        /// </summary>
        bool SendNotificationsToSubscribers(IEnumerable<KeyValuePair<MetadataEventType, MetadataInstance>> metadataInstances, bool asyncExecute = true);

        Task<bool> SendNotificationsToSubscribersTask(IEnumerable<KeyValuePair<MetadataEventType, MetadataInstance>> metadataInstances);

        bool SendNotificationsToSubscribers(MetadataInstance metadataInstance, MetadataEventType metadataEventType);

        IEnumerable<IGrouping<long, MetadataInstanceSubscribedByUser>> GetMetadataWithSubscriptionGroupingByUser(IEnumerable<KeyValuePair<MetadataEventType, MetadataInstance>> metadataInstances);
    }
}
