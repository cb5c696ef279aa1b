/*
 * Manages users' subscriptions to metadata instances and emails subscribers when instances change.
 * Subscribe, unsubscribe and delete calls go straight to the subscription service. Notification
 * sending builds a task with four steps: resolve the subscribers of each changed instance, grouped
 * by user; skip disabled accounts; filter each user's items by read rights and comment-reading
 * rights; then build and send one mail per user. The mail model files each item under a
 * parent/source block or under a metadata type block. Row URLs come from the shared URL provider,
 * whose context is set per user before any row is built.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.BLL.Services.Meta.Subscription
{
    /// <summary>
    /// Every public entry point delegates persistence to the subscription service; only the
    /// notification path combines the other injected services.
    /// </summary>
    public class SubscriptionManager : ISubscriptionManager
    {
        /// <summary>
        /// One static logger is shared by all instances of this class.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IMetadataSubscriptionService _metadataSubscriptionService;
        
        private readonly IUserService _userService;

        
        private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
        private readonly IUrlProvider _genericUrlProvider;
        private readonly IMetadataSubscriptionMailService _metadataSubscriptionMailService;
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly IUserSecurityService _userSecurityService;
        private readonly IRoleRightFeatureService _roleRightFeatureService;
        private readonly IApplicationFeatureService _applicationFeatureService;
        private readonly IMetadataUrlProvider _metadataUrlProvider;

        /// <summary>
        /// Each dependency is stored as given with no null check, so a missing service only fails
        /// when a method that uses it runs.
        /// </summary>
        public SubscriptionManager(IMetadataSubscriptionService metadataSubscriptionService,
                                   IUserService userService,
                                   IMetadataInstanceSearchService metadataInstanceSearchService,
                                   IUrlProvider genericUrlProvider,
                                   IMetadataSubscriptionMailService metadataSubscriptionMailService,
                                   IApplicationSettingService applicationSettingService,
                                   IUserSecurityService userSecurityService,
                                   IRoleRightFeatureService roleRightFeatureService,
                                   IApplicationFeatureService applicationFeatureService,
                                   IMetadataUrlProvider metadataUrlProvider)
        {
            _metadataSubscriptionService = metadataSubscriptionService;
            _userService = userService;
            _metadataInstanceSearchService = metadataInstanceSearchService;
            _genericUrlProvider = genericUrlProvider;
            _metadataSubscriptionMailService = metadataSubscriptionMailService;
            _applicationSettingService = applicationSettingService;
            _userSecurityService = userSecurityService;
            _roleRightFeatureService = roleRightFeatureService;
            _applicationFeatureService = applicationFeatureService;
            _metadataUrlProvider = metadataUrlProvider;
        }

        #region ISubscriptionManager Members

        /// <summary>
        /// Get User All Subscriptions
        /// </summary>
        /// <param name="userId">The user id.</param>
        public List<MetadataSubscription> GetAllSubscriptionsForUser(long userId)
        {
            // ToList enumerates the service result once, so the caller gets a list it can modify
            // and enumerate repeatedly.
            return _metadataSubscriptionService.GetForUser(userId).ToList();
        }



        /// <summary>
        /// Metadatas the subscribe.
        /// </summary>
        public long? MetadataSubscribe(long userId, long metadataInstanceId, bool isParentMetadata)
        {
            // Any failure in lookup or save is logged and turned into a null return, which callers
            // treat as the failure signal.
            try
            {
                // Looking up the (user, instance) pair first means a repeated subscribe reuses the
                // existing record instead of adding a second one.
                var subscription = _metadataSubscriptionService.GetByValues(userId, metadataInstanceId);
                if (subscription == null)
                {
                    // A new subscription is saved only when none exists for the pair.
                    subscription = new MetadataSubscription { MetadataId = metadataInstanceId, UserId = userId, IsParentMetadata = isParentMetadata };
                    _metadataSubscriptionService.Save(subscription);
                }
                else if (subscription.IsParentMetadata != isParentMetadata)
                {
                    // An existing subscription is saved again only when its parent flag differs.
                    // An identical repeat call leads to no write at all.
                    subscription.IsParentMetadata = isParentMetadata;
                    _metadataSubscriptionService.Save(subscription);
                }

                // The same Id is returned whether the record was created, updated or left
                // unchanged.
                return subscription?.Id;
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error during subscription by user {userId} on metadata {metadataInstanceId}");
                return null;
            }
        }

        /// <summary>
        /// Unsubscribe
        /// </summary>
        /// <param name="id">The subscription id.</param>
        public bool MetadataUnsubscribe(long id)
        {
            try
            {
                // DeletePhysical removes the record rather than flagging it.
                _metadataSubscriptionService.DeletePhysical(id);
                return true;
            }
            catch (TechnicalException e)
            {
                if (e.Code.HasValue)
                {
                    // A TechnicalException with code ElementNotExistByPrimaryKey counts as a successful unsubscribe. Any
                    // other technical exception returns false and is not logged.
                    if (e.Code.Value == (int)TechnicalExceptionCodesEnum.ElementNotExistByPrimaryKey)
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                // Any non-technical exception is logged here, and the method then falls through to
                // return false.
                Logger.Error(e, $"Error during metadata unsubscription {id}");
            }
            // Reached only after a caught exception that was not treated as success.
            return false;
        }


        /// <summary>
        /// Deletes the users subscriptions.
        /// </summary>
        /// <param name="userIds">The user ids.</param>
        public void DeleteUsersSubscriptions(List<long> userIds)
        {
            // An empty list does nothing. An exception for one user stops the loop, and later
            // users keep their subscriptions.
            foreach (long userId in userIds)
            {
                var subscriptions = _metadataSubscriptionService.GetForUser(userId);
                _metadataSubscriptionService.DeleteListPhysical(subscriptions.ToList());
            }
        }

        /// <summary>
        /// Deletes the user subscriptions.
        /// </summary>
        /// <param name="userId">The user id.</param>
        public void DeleteUserSubscriptions(long userId)
        {
            // Same removal as the list version, for a single user.
            var subscriptions = _metadataSubscriptionService.GetForUser(userId);
            _metadataSubscriptionService.DeleteListPhysical(subscriptions.ToList());
        }

        #region SendNotificationsToSubscribers

        /// <summary>
        /// Sends the notifications to subscribers.
        /// </summary>
        /// <param name="metadataInstance">The metadata instance.</param>
        /// <param name="metadataEventType">The metadata event type.</param>
        public bool SendNotificationsToSubscribers(MetadataInstance metadataInstance, MetadataEventType metadataEventType)
        {
            // Wraps the single event/instance pair in a one-item sequence and uses the default
            // asyncExecute of true.
            return SendNotificationsToSubscribers(new KeyValuePair<MetadataEventType, MetadataInstance>(metadataEventType, metadataInstance).SingleItemAsEnumerable());
        }

        /// <summary>
        /// Sends the notifications to subscribers.
        /// </summary>
        /// <param name="metadataInstances">The metadata instances.</param>
        /// <param name="asyncExecute">Whether the sending is not waited for.</param>
        public bool SendNotificationsToSubscribers(IEnumerable<KeyValuePair<MetadataEventType, MetadataInstance>> metadataInstances, bool asyncExecute = true)
        {
            if (metadataInstances == null)
            {
                throw new ArgumentNullException(nameof(metadataInstances));
            }

            // The task is returned unstarted, so it must be started here or nothing is sent.
            var notificationsToSubscribersTask = SendNotificationsToSubscribersTask(metadataInstances);
            notificationsToSubscribersTask.Start();

            if (!asyncExecute)
            {
                // Only in synchronous mode does the caller explicitly wait for sending to finish
                // before the exception check below.
                notificationsToSubscribersTask.Wait();
            }

            // The task body catches its own exceptions, so this branch logs only failures that
            // escape that handler.
            if (notificationsToSubscribersTask.Exception != null)
            {
                Logger.Error(notificationsToSubscribersTask.Exception, "Error while sending mail to subscribers");
            }

            // The returned value is the task's boolean, as produced by the send loop.
            return notificationsToSubscribersTask.Result;
        }

        /// <summary>
        /// Returns a cold task that the caller must Start. Its result is the SendEmail result of
        /// the last enabled user processed. It is false when no subscriber has an enabled account
        /// or an error occurs before any send.
        /// </summary>
        public Task<bool> SendNotificationsToSubscribersTask(IEnumerable<KeyValuePair<MetadataEventType, MetadataInstance>> metadataInstances)
        {
            return new Task<bool>(() =>
            {
                var result = false;
                try
                {
                    // Logs each pair as event type and instance Id. The sequence is enumerated
                    // again on the next line, so it should be re-enumerable.
                    Logger.Info("Send notifications to subscribers for metadata " + string.Join(", ", metadataInstances.Select(m => $"'{m.Key.ToString()}: {m.Value.Id}'")));
                    var metadataInstancesSubscriptionsGroupingByUser = GetMetadataWithSubscriptionGroupingByUser(metadataInstances.ToList());
                    foreach (var metadataSubscription in metadataInstancesSubscriptionsGroupingByUser)
                    {
                        var user = _userService.GetById(metadataSubscription.Key, false, false);
                        // Users with disabled accounts get no mail. If GetById returns null, the
                        // resulting exception goes to the catch below and ends the loop for all
                        // remaining users.
                        if (user.AccountEnabled)
                        {
                            // Each group holds all items for one user, so one mail covers every
                            // change that user subscribed to.
                            var mailModel = BuildMetadataSubscriptionMailModel(user, metadataSubscription.ToList());
                            // SendEmail takes no arguments and relies on the mail created just
                            // before. CreateEmail must therefore come first for each user.
                            _metadataSubscriptionMailService.CreateEmail(user, mailModel);
                            // The result is overwritten on each send. For example, with sends
                            // returning true, true, false, the method returns false.
                            result = _metadataSubscriptionMailService.SendEmail();
                        }
                    }
                }
                catch (Exception e)
                {
                    // One failure stops processing for every remaining user. The result reached so
                    // far is returned.
                    Logger.Error(e, "Error occured while sending notifications to subscribers");
                    return result;
                }
                return result;

            });
        }

        /// <summary>
        /// Filters the metadata for users
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="userRoleDomains">The user's roles and domains.</param>
        /// <param name="metadataSubscriptions">The metadata subscriptions.</param>
        private IEnumerable<MetadataInstanceSubscribedByUser> FilterByUserRights(IUserExtendedInfos user, 
                                                                                 List<RoleAndDomain> userRoleDomains, 
                                                                                 IEnumerable<MetadataInstanceSubscribedByUser> metadataSubscriptions)
        {
            // Metadata read rights are applied first, then comment rights. Both filters are
            // deferred queries, evaluated only when the result is enumerated.
            metadataSubscriptions = FilterByUserMetadataRights(user, userRoleDomains, metadataSubscriptions);
            metadataSubscriptions = FilterByUserCommentFeatureRights(userRoleDomains, metadataSubscriptions);
            return metadataSubscriptions;
        }


        /// <summary>
        /// Filters the underlying metadata by user metadata rights
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="userDomainRoles">The user's roles and domains.</param>
        /// <param name="metadataSubscriptions">The metadata subscriptions.</param>
        private IEnumerable<MetadataInstanceSubscribedByUser> FilterByUserMetadataRights(IUserExtendedInfos user, List<RoleAndDomain> userDomainRoles, IEnumerable<MetadataInstanceSubscribedByUser> metadataSubscriptions)
        {
            // Rights are fetched once per call. The query below reuses this collection for every
            // item.
            var userRights = _userSecurityService.GetCurrentDomainRoleMetadataRights(userDomainRoles, user);
            // An item survives only if some right allows read on the same metadata type and the
            // same domain as the instance. For example, a right on type 3 in domain 7 keeps only
            // type 3 instances in domain 7.
            metadataSubscriptions = from ms in metadataSubscriptions
                                    where userRights.Any(ur => ur.AllowRead
                                        && ur.MetadataTypeId == ms.MetadataInstance.MetadataTypeId
                                        && ur.DomainId == ms.MetadataInstance.GetDomainId())
                                    select ms;
            return metadataSubscriptions;
        }

        /// <summary>
        /// Filters the underlying metadata by user comment feature rights
        /// </summary>
        /// <param name="userDomainRoles">The user's roles and domains.</param>
        /// <param name="metadataSubscriptions">The metadata subscriptions.</param>
        private IEnumerable<MetadataInstanceSubscribedByUser> FilterByUserCommentFeatureRights(List<RoleAndDomain> userDomainRoles, IEnumerable<MetadataInstanceSubscribedByUser> metadataSubscriptions)
        {
            // The feature is looked up by name, and its Id must have a value for the role-right
            // lookup.
            var commentFeatureReadUserComments = _applicationFeatureService.GetByName("FunctionalityAccess_ReadUserComments");
            var roleRightsForReadComments = _roleRightFeatureService.GetForApplicationFeatureId(commentFeatureReadUserComments.Id.GetValueOrThrow("Impossible to retrieve application feature ID for : FunctionalityAccess_ReadUserComments")).ToList();
            // When no role holds the comment-reading feature, comment-added events are dropped for
            // every user. Other events pass.
            if (!roleRightsForReadComments.Any())
            {
                return from ms in metadataSubscriptions
                       where ms.MetadataEventType != MetadataEventType.MetadataCommentsAdded
                       select ms;
            }

            // Joining on RoleId keeps only the user's own role/domain pairs whose role holds the
            // feature. This gives the domains where the user may read comments.
            var userCommentRights = (from a in roleRightsForReadComments
                                     join b in userDomainRoles on a.RoleId equals b.RoleId
                                    select new { ApplicationFeatureId = a.ApplicationFeatureId, RoleId = a.RoleId, DomainId = b.DomainId }).ToList();
                        
                        
            // Non-comment events always pass. A comment-added event passes only if the instance's
            // domain is one of those domains. For example, a role with the feature held in domain
            // 5 keeps comment events on domain 5 instances but drops those in domain 6.
            metadataSubscriptions = from ms in metadataSubscriptions
                                    where ms.MetadataEventType != MetadataEventType.MetadataCommentsAdded
                                    || (userCommentRights.Any(ucr => ms.MetadataInstance.GetDomainId() == ucr.DomainId))
                                    select ms;

            return metadataSubscriptions;
        }

        /// <summary>
        /// Builds the metadata subscription mail model.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="metadataSubscriptions">The metadata subscriptions.</param>
        private MailModel BuildMetadataSubscriptionMailModel(IUserExtendedInfos user, IEnumerable<MetadataInstanceSubscribedByUser> metadataSubscriptions)
        {
            // Both arguments are required; nulls fail fast before any service call.
            if (user == null) throw new ArgumentNullException(nameof(user));
            if (metadataSubscriptions == null) throw new ArgumentNullException(nameof(metadataSubscriptions));

            Logger.Debug($"BuildMetadataSubscriptionMailModel for user {user.Id}");

            var mailModel = new MailModel()
            {                
                UserFirstName = user.FirstName,
                UserLastName = user.LastName,
                WebSiteRootUrl = _genericUrlProvider.GetWebSiteUrl(),
                Logo = _applicationSettingService.GetSettingValue("UICustomization_ApplicationLogoPath", false).Replace("\\", "/"),
                Body = new BodyMailModel()
            };


            // Materialized once because the roles are used both for feature checks and for the
            // rights filters.
            var ownedRoleDomains = _userSecurityService.GetOwnedRoleAndDomains(user).ToList();
            // RoleId.Value throws if any owned role has no Id. Distinct avoids checking a role
            // twice when it is held in several domains.
            var ownedRoleIds = ownedRoleDomains.Select(urd => urd.RoleId.Value).Distinct();
            bool hasSheetModuleAccessRight = _userSecurityService.RolesHaveApplicationFeature(ownedRoleIds, "FunctionalityAccess_AdvancedModule");
            bool hasPortalModuleAccessRight = _userSecurityService.RolesHaveApplicationFeature(ownedRoleIds, "FunctionalityAccess_Portal");
            // The URL provider is a shared field, and its context is set here for this user before
            // any row URL is built. Building rows for another user first would use the wrong
            // context.
            _metadataUrlProvider.SetContext(MetadataRedirectionModes.PortalSheet, hasPortalModuleAccessRight, hasSheetModuleAccessRight);
            // The filtered sequence is deferred. It is evaluated by the loop below and again
            // inside IsMetadataExistsAsParentOrSource for every item.
            metadataSubscriptions = FilterByUserRights(user, ownedRoleDomains, metadataSubscriptions);

            foreach (var metadataSubscription in metadataSubscriptions)
            {
                var isMetadataExistsAsParentOrSource = false;
                // Because of short-circuiting, the flag is only computed when the item has no
                // parent or source. True therefore means the item is itself the parent or source
                // of another item in this mail.
                if (metadataSubscription.MetadataParentOrSource != null || (isMetadataExistsAsParentOrSource = IsMetadataExistsAsParentOrSource(metadataSubscription.MetadataInstance, metadataSubscriptions)))
                {
                    BuildMetadataDetailsByEventTypeByParentOrSource(mailModel, metadataSubscription, isMetadataExistsAsParentOrSource);
                }
                else
                {
                    // Items that neither have a parent or source nor are one are grouped by
                    // metadata type.
                    BuildMetadataDetailsByEventTypeByMetadataType(mailModel, metadataSubscription);
                }
            }

            return mailModel;
        }

        /// <summary>
        /// Checks if metadataInstance is the parent or source of one of the subscriptions
        /// </summary>
        /// <param name="metadataInstance">The metadata instance.</param>
        /// <param name="metadataSubscriptions">The metadata subscriptions.</param>
        private bool IsMetadataExistsAsParentOrSource(MetadataInstance metadataInstance, IEnumerable<MetadataInstanceSubscribedByUser> metadataSubscriptions)
        {
            // Only the user's filtered items are searched, so a parent whose children were
            // filtered out counts as an ordinary item. Id.Value throws if an Id is missing.
            return metadataSubscriptions.Any(m => m.MetadataParentOrSource != null && metadataInstance.Id.Value == m.MetadataParentOrSource.Id.Value);
        }

        /// <summary>
        /// Parent/Source
        ///    ... Event type 1
        ///        ... RowModel
        ///    ... Event type 2
        ///        ... RowModel
        /// </summary>
        /// <param name="mailModel">The mail model.</param>
        /// <param name="metadataSubscription">The metadata subscription.</param>
        /// <param name="isParentOrSource">Whether the subscribed metadata is itself a parent or source.</param>
        private void BuildMetadataDetailsByEventTypeByParentOrSource(MailModel mailModel, MetadataInstanceSubscribedByUser metadataSubscription, bool isParentOrSource)
        {
            // The key combines type label and main label. Two instances with identical labels
            // share one block.
            string parentOrSourceKey = string.Empty;

            // An instance that is itself a parent gets no row. Its block is only created if needed
            // and marked ParentUpdated.
            if (isParentOrSource)
            {
                parentOrSourceKey = $"{metadataSubscription.MetadataInstance.MetadataType.GetLabel()} : {metadataSubscription.MetadataInstance.GetMainLabel()}";
                if (!mailModel.Body.ParentOrSourceBlockModels.ContainsKey(parentOrSourceKey))
                {
                    mailModel.Body.ParentOrSourceBlockModels.Add(parentOrSourceKey, CreateBlockModel(metadataSubscription.MetadataInstance));
                }

                mailModel.Body.ParentOrSourceBlockModels[parentOrSourceKey].ParentUpdated = true;
                return;
            }

            // Otherwise the block belongs to the item's parent or source. The changed instance
            // becomes a row inside it.
            parentOrSourceKey = $"{metadataSubscription.MetadataParentOrSource.MetadataType.GetLabel()} : {metadataSubscription.MetadataParentOrSource.GetMainLabel()}";
            if (!mailModel.Body.ParentOrSourceBlockModels.ContainsKey(parentOrSourceKey))
            {
                mailModel.Body.ParentOrSourceBlockModels.Add(parentOrSourceKey, CreateBlockModel(metadataSubscription.MetadataParentOrSource));
            }

            // Rows inside a block are split by event type, and each list is created on first use.
            if (!mailModel.Body.ParentOrSourceBlockModels[parentOrSourceKey].UnderlyingMetadata.ContainsKey(metadataSubscription.MetadataEventType))
            {
                mailModel.Body.ParentOrSourceBlockModels[parentOrSourceKey].UnderlyingMetadata.Add(metadataSubscription.MetadataEventType, new List<RowMailModel>());
            }

            mailModel.Body.ParentOrSourceBlockModels[parentOrSourceKey].UnderlyingMetadata[metadataSubscription.MetadataEventType].Add(CreateRowModel(metadataSubscription.MetadataInstance));

        }

        /// <summary>
        /// Creates the row model of a metadata instance.
        /// </summary>
        /// <param name="metadataInstance">The metadata instance.</param>
        private RowMailModel CreateRowModel(MetadataInstance metadataInstance)
        {
            // The URL depends on the context set on the provider for the current user.
            return new RowMailModel()
            {
                RowLabel = metadataInstance.GetMainLabel(),
                RowUrl = _metadataUrlProvider.GetUrl(metadataInstance)
            };
        }

        /// <summary>
        /// Creates the row model of a metadata type.
        /// </summary>
        /// <param name="metadataType">The metadata type.</param>
        private RowMailModel CreateRowModel(MetadataType metadataType)
        {
            // Type rows carry no link, only the label.
            return new RowMailModel()
            {
                RowLabel = metadataType.GetLabel(),
                RowUrl = null
            };
        }

        private BlockMailModel CreateBlockModel(MetadataInstance metadataInstance)
        {
            // A missing or whitespace PictureKey gives no icon. Otherwise the key is joined to the
            // default pictures path, prefixed with a separator, and backslashes are turned into
            // the platform separator. On Linux, for example, key "a.png" yields "/" + path +
            // "/a.png".
            string icon = string.IsNullOrWhiteSpace(metadataInstance.MetadataType.PictureKey) ? string.Empty : Path.DirectorySeparatorChar + Path.Combine(UIPathsConsts.MetadataTypeDefaultPicturesPath, metadataInstance.MetadataType.PictureKey).Replace("\\", Path.DirectorySeparatorChar.ToString());

            // ParentUpdated is left at its default here; only
            // BuildMetadataDetailsByEventTypeByParentOrSource sets it.
            return new BlockMailModel()
            {
                ParentRowMail = CreateRowModel(metadataInstance),
                Icon = icon
            };
        }

        /// <summary>
        /// Same icon rule as the instance version, but the header row is built from the type and
        /// has no URL.
        /// </summary>
        private BlockMailModel CreateBlockModel(MetadataType metadataType)
        {
            string icon = string.IsNullOrWhiteSpace(metadataType.PictureKey) ? string.Empty : Path.DirectorySeparatorChar + Path.Combine(UIPathsConsts.MetadataTypeDefaultPicturesPath, metadataType.PictureKey).Replace("\\", Path.DirectorySeparatorChar.ToString());

            return new BlockMailModel()
            {
                ParentRowMail = CreateRowModel(metadataType),
                ParentUpdated = false,
                Icon = icon
            };
        }

        /// <summary>
        /// Metadata Types List
        ///     ... Metadata type 1
        ///         ... Row Models
        ///     ... Metadata type 2
        ///         ... Row Models
        /// </summary>
        /// <param name="mailModel">The mail model.</param>
        /// <param name="metadataSubscription">The metadata subscription.</param>
        private void BuildMetadataDetailsByEventTypeByMetadataType(MailModel mailModel, MetadataInstanceSubscribedByUser metadataSubscription)
        {
            // Keyed by type label only, so all instances of one type share a block.
            string metadataTypeKey = $"{metadataSubscription.MetadataInstance.MetadataType.GetLabel()}";
            if (!mailModel.Body.MetadataTypeBlockModels.ContainsKey(metadataTypeKey))
            {
                mailModel.Body.MetadataTypeBlockModels.Add(metadataTypeKey, CreateBlockModel(metadataSubscription.MetadataInstance.MetadataType));

            }

            // Within a type block, rows are again split by event type, and each list is created on
            // first use.
            if (!mailModel.Body.MetadataTypeBlockModels[metadataTypeKey].UnderlyingMetadata.ContainsKey(metadataSubscription.MetadataEventType))
            {
                mailModel.Body.MetadataTypeBlockModels[metadataTypeKey].UnderlyingMetadata.Add(metadataSubscription.MetadataEventType, new List<RowMailModel>());
            }

            var rowModel = CreateRowModel(metadataSubscription.MetadataInstance);
            mailModel.Body.MetadataTypeBlockModels[metadataTypeKey].UnderlyingMetadata[metadataSubscription.MetadataEventType].Add(rowModel);
        }

        /// <summary>
        /// Direct subscriptions for all instances come from one query. Parent/source lookups cost
        /// one search and one subscription query per instance.
        /// </summary>
        public IEnumerable<IGrouping<long, MetadataInstanceSubscribedByUser>> GetMetadataWithSubscriptionGroupingByUser(IEnumerable<KeyValuePair<MetadataEventType, MetadataInstance>> metadataInstances)
        {
            // Materialized so the later enumerations see the same items.
            metadataInstances = metadataInstances.ToList();
            // The HashSet removes duplicate instance Ids before the query. Id.Value throws if an
            // instance has no Id.
            var metadataSubscriptionsFromRegistry = _metadataSubscriptionService.GetByMetadata(new HashSet<long>(metadataInstances.Select(m => m.Value.Id.Value))).ToList();

            var metadataInstanceWithSubscriptions = new List<MetadataInstanceSubscribedByUser>();
            foreach (var metadataInstance in metadataInstances)
            {
                var parentsOrSources = _metadataInstanceSearchService.GetParentsOrSourcesOfMetadata(metadataInstance.Value);
                // Only subscriptions flagged IsParentMetadata on a parent or source count. Plain
                // subscriptions to the parent are ignored here.
                var metadataSubscriptionsOfParentsOrSourcesFromRegistry = _metadataSubscriptionService.GetByMetadata(new HashSet<long>(parentsOrSources.Select(m => m.Id.Value))).Where(e => e.IsParentMetadata).ToList();

                // Subscriptions with IsParentMetadata on any parent or source of an instance are
                // added for it. Direct subscribers of the instance are added for every user who
                // has no such parent or source subscription.
                if (metadataSubscriptionsOfParentsOrSourcesFromRegistry.Any())
                {
                    // The parent or source is found by matching Id. If none matches, it stays null
                    // and the item is later filed under its metadata type.
                    metadataInstanceWithSubscriptions.AddRange(from ms in metadataSubscriptionsOfParentsOrSourcesFromRegistry
                                                               select new MetadataInstanceSubscribedByUser { UserId = ms.UserId.Value, MetadataInstance = metadataInstance.Value, MetadataEventType = metadataInstance.Key, MetadataParentOrSource = parentsOrSources.FirstOrDefault(ps => ps.Id.Value == ms.MetadataId) });
                    metadataInstanceWithSubscriptions.AddRange(from ms in metadataSubscriptionsFromRegistry
                                                               where ms.MetadataId == metadataInstance.Value.Id
                                                               && !metadataSubscriptionsOfParentsOrSourcesFromRegistry.Any(p => p.UserId == ms.UserId)
                                                               select new MetadataInstanceSubscribedByUser() { UserId = ms.UserId.Value, MetadataInstance = metadataInstance.Value, MetadataEventType = metadataInstance.Key });

                }
                else
                {
                    metadataInstanceWithSubscriptions.AddRange(from ms in metadataSubscriptionsFromRegistry
                                                               where ms.MetadataId == metadataInstance.Value.Id
                                                               select new MetadataInstanceSubscribedByUser() { UserId = ms.UserId.Value, MetadataInstance = metadataInstance.Value, MetadataEventType = metadataInstance.Key });
                }
            }

            // Distinct depends on how MetadataInstanceSubscribedByUser defines equality.
            metadataInstanceWithSubscriptions = metadataInstanceWithSubscriptions.Distinct().ToList();
            // Grouping by UserId is deferred, and each group becomes one mail in the sending loop.
            return from m in metadataInstanceWithSubscriptions
                   group m by m.UserId;
        }

        #endregion

        #endregion
    }
}
