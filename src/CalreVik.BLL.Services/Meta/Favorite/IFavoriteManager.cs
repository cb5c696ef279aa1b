/*
 * Declares adding, removing and bulk deleting user favorites, and sending notifications for pairs
 * of event type and metadata instance. It also declares grouping favorites under long keys and
 * looking up last-update models in a dictionary keyed by long.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Meta.Subscription;
using CalreVik.BLL.Services.NavigationContext;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.BLL.Services.Meta.Favorite
{
    public interface IFavoriteManager
    {
        void DeleteFavorites(List<long> favoriteIds);
        long? AddMetadataToFavorites(long userId, long metadataInstanceId);
        bool RemoveMetadataFromFavorites(long id);
        void DeleteUsersFavorites(List<long> userIds);
        void DeleteUserFavorites(long userId);

        /// <summary>
        /// asyncExecute defaults to true; SendNotificationsToUsersTask is the Task-returning
        /// variant over the same event and metadata pairs.
        /// </summary>
        bool SendNotificationsToUsers(IEnumerable<KeyValuePair<MetadataEventType, MetadataInstance>> metadataInstances, bool asyncExecute = true);
        Task<bool> SendNotificationsToUsersTask(IEnumerable<KeyValuePair<MetadataEventType, MetadataInstance>> metadataInstances);
        IEnumerable<IGrouping<long, UserFavorite>> GetMetadataWithFavoriteGroupingByUser(IEnumerable<KeyValuePair<MetadataEventType, MetadataInstance>> metadataInstances);
        /// <summary>
        /// stateIds is a required List of long, while checkSubMetadata is optional and defaults to
        /// true.
        /// </summary>
        Dictionary<long, MetadataLastUpdateTimesModel> GetLastUpdateDatetime(List<MetadataInstance> metadataInstances, Core.Entities.Users.IUserExtendedInfos userInfos, INavigationRightsCache userRight, List<long> stateIds, bool checkSubMetadata = true);
    }
}
