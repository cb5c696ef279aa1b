using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.MetadataInstances.RightAccess;
using CalreVik.BLL.Services.Meta.Subscription;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.UserComments;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Logging;


namespace CalreVik.BLL.Services.Meta.Favorite
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using CalreVik.BLL.Core.Entities.Users;
    using CalreVik.Contracts.Constants.UI;
    using System.Linq;
    using CalreVik.Framework.Exceptions.Technical;
    using System.IO;
    using CalreVik.Framework.Extensions;

    /// <summary>
    /// The favorite manager.
    /// </summary>
    public class FavoriteManager : IFavoriteManager
    {
        /// <summary>
        /// The favorite service.
        /// </summary>
        private readonly IFavoriteService _favoriteService;

        /// <summary>
        /// The user service.
        /// </summary>
        private readonly IUserService _userService;

        /// <summary>
        /// The metadata instance search service.
        /// </summary>
        private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;

        /// <summary>
        /// The generic url provider.
        /// </summary>
        private readonly NavigationUrl.IUrlProvider _genericUrlProvider;

        /// <summary>
        /// The favorite mail service.
        /// </summary>
        private readonly IFavoriteMailService _favoriteMailService;

        /// <summary>
        /// The application setting service.
        /// </summary>
        private readonly Core.Services.Abstractions.Settings.IApplicationSettingService _applicationSettingService;

        /// <summary>
        /// The user security service.
        /// </summary>
        private readonly IUserSecurityService _userSecurityService;

        /// <summary>
        /// The role right feature service.
        /// </summary>
        private readonly IRoleRightFeatureService _roleRightFeatureService;

        /// <summary>
        /// The application feature service.
        /// </summary>
        private readonly IApplicationFeatureService _applicationFeatureService;

        /// <summary>
        /// The metadata url provider.
        /// </summary>
        private readonly NavigationUrl.IMetadataUrlProvider _metadataUrlProvider;

        /// <summary>
        /// The association instance search service.
        /// </summary>
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;

        /// <summary>
        /// The user comments management service.
        /// </summary>
        private readonly IUserCommentsManagementService _userCommentsManagementService;

        /// <summary>
        /// The metadata instance right access service.
        /// </summary>
        private readonly IMetadataInstanceRightAccessService _metadataInstanceRightAccessService;

        /// <summary>
        /// The association definition search service.
        /// </summary>
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;

        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoriteManager"/> class.
        /// </summary>
        /// <param name="favoriteService">
        /// Favorite service injected dependency
        /// </param>
        /// <param name="userService">
        /// User service injected dependency
        /// </param>
        /// <param name="metadataInstanceSearchService">
        /// Metadata instance search service
        /// </param>
        /// <param name="genericUrlProvider">
        /// The Generic url provider injected dependency
        /// </param>
        /// <param name="favoriteMailService">
        /// The Favorite Mail Service injected dependency
        /// </param>
        /// <param name="applicationSettingService">
        /// The Application Setting Service injected dependency
        /// </param>
        /// <param name="userSecurityService">
        /// The User Security Service injected dependency
        /// </param>
        /// <param name="roleRightFeatureService">
        /// The Role Right Feature Service injected dependency
        /// </param>
        /// <param name="applicationFeatureService">
        /// The Application Feature Service injected dependency
        /// </param>
        /// <param name="metadataUrlProvider">
        /// The Metadata Url Provider injected dependency
        /// </param>
        /// <param name="associationInstanceSearchService">
        /// The association instance search service.
        /// </param>
        /// <param name="userCommentsManagementService">
        /// The user comments management service.
        /// </param>
        /// <param name="metadataInstanceRightAccessService">
        /// The metadata instance right access service.
        /// </param>
        /// <param name="associationDefinitionSearchService">
        /// The association definition search service.
        /// </param>
        public FavoriteManager(
            IFavoriteService favoriteService,
            IUserService userService,
            IMetadataInstanceSearchService metadataInstanceSearchService,
            NavigationUrl.IUrlProvider genericUrlProvider,
            IFavoriteMailService favoriteMailService,
            Core.Services.Abstractions.Settings.IApplicationSettingService applicationSettingService,
            IUserSecurityService userSecurityService,
            IRoleRightFeatureService roleRightFeatureService,
            IApplicationFeatureService applicationFeatureService,
            NavigationUrl.IMetadataUrlProvider metadataUrlProvider,
            IAssociationInstanceSearchService associationInstanceSearchService,
            IUserCommentsManagementService userCommentsManagementService,
            IMetadataInstanceRightAccessService metadataInstanceRightAccessService,
            IAssociationDefinitionSearchService associationDefinitionSearchService
            )
        {
            this._favoriteService = favoriteService;
            this._userService = userService;
            this._metadataInstanceSearchService = metadataInstanceSearchService;
            this._genericUrlProvider = genericUrlProvider;
            this._favoriteMailService = favoriteMailService;
            this._applicationSettingService = applicationSettingService;
            this._userSecurityService = userSecurityService;
            this._roleRightFeatureService = roleRightFeatureService;
            this._applicationFeatureService = applicationFeatureService;
            this._metadataUrlProvider = metadataUrlProvider;
            this._associationInstanceSearchService = associationInstanceSearchService;
            this._userCommentsManagementService = userCommentsManagementService;
            this._metadataInstanceRightAccessService = metadataInstanceRightAccessService;
            this._associationDefinitionSearchService = associationDefinitionSearchService;
        }

        /// <summary>
        /// Add metadata to favorites
        /// </summary>
        /// <param name="userId">
        /// User id
        /// </param>
        /// <param name="metadataInstanceId">
        /// metadata instance id
        /// </param>
        /// <returns>
        /// Favorite identifier
        /// </returns>
        public long? AddMetadataToFavorites(long userId, long metadataInstanceId)
        {
            try
            {
                var favorite = this._favoriteService.GetByValues(userId, metadataInstanceId);

                // Adding is idempotent: an existing favorite for the same user and item is reused,
                // and its id is returned.
                if (favorite == null)
                {
                    // Create and save the favorite
                    favorite = new Core.Entities.Meta.Favorite()
                    {
                        MetadataId = metadataInstanceId,
                        UserId = userId
                    };

                    this._favoriteService.Save(favorite);
                }

                return favorite?.Id;
            }
            catch (Exception ex)
            {
                // Any failure is logged and turned into a null id instead of being thrown to the
                // caller.
                Logger.Error(ex, $"Error on adding metadata instance {metadataInstanceId} to favorites by user {userId}");
            }

            return null;

        }

        /// <summary>
        /// Remove metadata to favorites
        /// </summary>
        /// <param name="id">
        /// Id
        /// </param>
        /// <returns>
        /// The Favorite Removed
        /// </returns>
        public bool RemoveMetadataFromFavorites(long id)
        {
            try
            {
                this._favoriteService.DeletePhysical(id);

                return true;
            }
            catch (TechnicalException ex)
            {
                if (ex.Code.HasValue)
                {
                    // A TechnicalException carrying ElementNotExistByPrimaryKey is reported as a successful removal.
                    // Other technical exceptions fall through to false and are not logged.
                    if (ex.Code.Value == (int)TechnicalExceptionCodesEnum.ElementNotExistByPrimaryKey)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error on removing metadata from favorites FavoriteId : {id}");
            }

            return false;
        }

        /// <summary>
        /// Delete favorites
        /// </summary>
        /// <param name="userIds">
        /// The user identifiers
        /// </param>
        public void DeleteUsersFavorites(List<long> userIds)
        {
            // Users are handled one by one, so a failure stops the loop and the users before it
            // keep their deletions.
            foreach (var userId in userIds)
            {
                // The favorites are materialized before the delete so that the list passed in is
                // fixed.
                var favorites = this._favoriteService.GetForUser(userId).ToList();

                this._favoriteService.DeleteListPhysical(favorites);
            }
        }
        
        /// <summary>
        /// Delete favorites of a user
        /// </summary>
        /// <param name="userId">
        /// The user identifier
        /// </param>
        public void DeleteUserFavorites(long userId)
        {
            var favorites = this._favoriteService.GetForUser(userId).ToList();

            this._favoriteService.DeleteListPhysical(favorites);
        }


        /// <summary>
        /// Delete favorites 
        /// </summary>
        /// <param name="favoriteIds">
        /// The list of favorite id to delete
        /// </param>
        public void DeleteFavorites(List<long> favoriteIds)
        {
            // Ids that match no favorite are simply absent from the list, and the rest are
            // deleted.
            var favorites = this._favoriteService.GetByIdsFromDataBase(favoriteIds);

            this._favoriteService.DeleteListPhysical(favorites.ToList());
        }

        /// <summary>
        /// Send Notifications about metadata update to users
        /// </summary>
        /// <param name="metadataInstances">
        /// The metadata instances and their respective event
        /// </param>
        /// <param name="asyncExecute">
        /// The asynchronous execute.
        /// </param>
        /// <returns>
        /// True if it succeded, otherwise false
        /// </returns>
        public bool SendNotificationsToUsers(IEnumerable<KeyValuePair<MetadataEventType, MetadataInstance>> metadataInstances, bool asyncExecute = true)
        {
            // The argument is checked here, before the task exists, because inside the task any
            // exception is caught and only logged.
            if (metadataInstances == null)
            {
                throw new ArgumentNullException(nameof(metadataInstances));
            }

            // SendNotificationsToUsersTask returns a task that has not been started, so it must be
            // started here or the Wait and Result below would never complete.
            var task = SendNotificationsToUsersTask(metadataInstances);
            task.Start();

            if (!asyncExecute)
            {
                task.Wait();
            }

            if (task.Exception != null)
            {
                Logger.Error(task.Exception, "Error while sending mail to users");
            }
            // Reading Result waits for the task to finish, so this method returns only after the
            // loop over users has ended, whatever asyncExecute says.
            return task.Result;
        }

        /// <summary>
        /// Send Notifications about metadata update to users
        /// </summary>
        /// <param name="metadataInstances">
        /// The metadata instances
        /// </param>
        /// <returns>
        /// True if it succeded, otherwise false
        /// </returns>
        public Task<bool> SendNotificationsToUsersTask(IEnumerable<KeyValuePair<MetadataEventType, MetadataInstance>> metadataInstances)
        {
            return new Task<bool>(() =>
            {
                var result = false;
                try
                {
                    // The log line lists each event type with its item id, for example
                    // "'MetadataCommentsAdded: 42'".
                    Logger.Info("Send notifications to users for metadata " +
                        string.Join(", ", metadataInstances.Select(m => $"'{m.Key.ToString()}: {m.Value.Id}'")));

                    // The events are materialized once for the grouping, so the caller's sequence
                    // is not enumerated again per user.
                    foreach (var favoritesGroupedByUser in GetMetadataWithFavoriteGroupingByUser(metadataInstances.ToList()))
                    {
                        // An exception for one user ends the loop, so later users get no mail in
                        // this run.
                        var user = this._userService.GetById(favoritesGroupedByUser.Key, false, false);

                        // Users with a disabled account get no mail, but their favorites stay in
                        // place.
                        if (user.AccountEnabled)
                        {
                            var model = this.BuildMetadataFavoriteMailModel(user, favoritesGroupedByUser.ToList());
                            this._favoriteMailService.SendMail(user, model);
                        }
                    }

                    result = true;
                }
                catch (Exception ex)
                {
                    // Any failure is logged and ends the task with a false result.
                    Logger.Error(ex, "Error occured while sending notifications to users");

                    return result;
                }

                return result;
            });
        }

        /// <summary>
        /// Filter favorites depending on user rights
        /// </summary>
        /// <param name="user">
        /// User object
        /// </param>
        /// <param name="userRoleDomains">
        /// List of roles and domains that belongs to user
        /// </param>
        /// <param name="favorites">
        /// List of favorites to be filtered
        /// </param>
        /// <returns>
        /// Filtered favorites
        /// </returns>
        private IEnumerable<UserFavorite> FilterByUserRights(
            IUserExtendedInfos user,
            List<RoleAndDomain> userRoleDomains,
            IEnumerable<UserFavorite> favorites)
        {
            // Metadata read rights are applied first, then comment rights. Both filters are
            // deferred and run when the result is enumerated.
            favorites = FilterByUserMetadataRights(user, userRoleDomains, favorites);

            favorites = FilterByUserCommentFeatureRights(userRoleDomains, favorites);

            return favorites;
        }

        /// <summary>
        /// Filter favorites depending on user metadata rights
        /// </summary>
        /// <param name="user">
        /// The User Infos
        /// </param>
        /// <param name="userDomainRoles">
        /// List of roles and domains that belongs to user
        /// </param>
        /// <param name="favorites">
        /// List of favorites to be filtered
        /// </param>
        /// <returns>
        /// Filtered favorites
        /// </returns>
        private IEnumerable<UserFavorite> FilterByUserMetadataRights(
            IUserExtendedInfos user,
            List<RoleAndDomain> userDomainRoles,
            IEnumerable<UserFavorite> favorites)
        {
            // Get User Rights
            var userRights = this._userSecurityService.GetCurrentDomainRoleMetadataRights(userDomainRoles, user);

            // Filter by rigths
            favorites = favorites.Where(ms => userRights.Any(ur => ur.AllowRead && ur.MetadataTypeId == ms.MetadataInstance.MetadataTypeId && ur.DomainId == ms.MetadataInstance.GetDomainId()));

            return favorites;
        }

        /// <summary>
        /// Filter favorites depending on user rights to read comments
        /// </summary>
        /// <param name="userDomainRoles">
        /// List of roles and domains that belongs to user
        /// </param>
        /// <param name="favorites">
        /// List of favorites to be filtered
        /// </param>
        /// <returns>
        /// Filtered favorites
        /// </returns>
        private IEnumerable<UserFavorite> FilterByUserCommentFeatureRights(
            List<RoleAndDomain> userDomainRoles,
            IEnumerable<UserFavorite> favorites)
        {
            // Get UserCommentFeature
            var hasReadCommentFeature =
                this._applicationFeatureService.GetByName("FunctionalityAccess_ReadUserComments");
            // GetValueOrThrow throws when the feature has no id, so a missing feature stops the
            // mail for this user.
            var userCommentFeatureRoles = this._roleRightFeatureService.GetForApplicationFeatureId(hasReadCommentFeature.Id.GetValueOrThrow("" +
                "Impossible to retrieve application feature ID for : FunctionalityAccess_ReadUserComments")).ToList();
            // When no role has the read-comments feature, comment events are dropped for everyone
            // and every other event is kept.
            if (!userCommentFeatureRoles.Any())
            {
                // no right to read comments at all
                return favorites.Where(ms => ms.MetadataEventType != MetadataEventType.MetadataCommentsAdded);
            }

            // List user comment rights
            var userCommentRights = userCommentFeatureRoles.Join(userDomainRoles,
                a => a.RoleId,
                b => b.RoleId,
                (a, b) => new { a.ApplicationFeatureId, a.RoleId, b.DomainId }).ToList();

            // Other events always pass. A comment event passes only when one of the user's roles
            // holds the feature in the same domain as the item, because the join above matches on
            // RoleId and keeps the user's DomainId.
            favorites = favorites.Where(ms => ms.MetadataEventType != MetadataEventType.MetadataCommentsAdded ||
            userCommentRights.Any(ucr => ms.MetadataInstance.GetDomainId() == ucr.DomainId));
            return favorites;
        }

        /// <summary>
        /// Build favorite mail model
        /// </summary>
        /// <param name="user">
        /// User object
        /// </param>
        /// <param name="favorites">
        /// List of favorites to be used to build model
        /// </param>
        /// <returns>
        /// Mail model
        /// </returns>
        private MailModel BuildMetadataFavoriteMailModel(IUserExtendedInfos user, IEnumerable<UserFavorite> favorites)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            if (favorites == null)
            {
                throw new ArgumentNullException(nameof(favorites));
            }

            Logger.Debug($"BuildFavoriteMailModel for user {user.Id}");

            var result = new MailModel()
            {
                UserFirstName = user.FirstName,
                UserLastName = user.LastName,
                WebSiteRootUrl = this._genericUrlProvider.GetWebSiteUrl(),
                Logo = this._applicationSettingService.GetSettingValue("UICustomization_ApplicationLogoPath", false).Replace("\\", "/"),
                Body = new BodyMailModel()
            };

            // Get plugin rights
            var roleDomains = this._userSecurityService.GetOwnedRoleAndDomains(user).ToList();
            // RoleId.Value throws when a role and domain pair has no role id. Distinct keeps each
            // role once for the feature checks.
            var userApplicationFeatures =
                roleDomains.Select(urd => urd.RoleId.Value).Distinct();

            // Check if plugin advanced or portal registered
            var isPluginAdvancedRegistered = this._userSecurityService.RolesHaveApplicationFeature(
                    userApplicationFeatures, 
                    "FunctionalityAccess_AdvancedModule");

            var isPluginPortalRegistered = this._userSecurityService.RolesHaveApplicationFeature(
                userApplicationFeatures,
                "FunctionalityAccess_Portal");
            
            // The context must be set before any row is built, because CreateRowModel asks this
            // provider for the item URLs, and these depend on the portal and advanced flags.
            this._metadataUrlProvider.SetContext(NavigationUrl.MetadataRedirectionModes.PortalSheet,
                isPluginPortalRegistered, isPluginAdvancedRegistered);

            // Filter favorites depending on rights
            favorites = this.FilterByUserRights(user, roleDomains, favorites);

            foreach (var favorite in favorites)
            {
                /// Condition :
                /// 1) If there is no instance in the event (?), this metadata is considered a parent/source of another event metadata.
                /// 2) Metadata created is always a parent > Inverse Role
                /// 3) Metadata created is not always a parent, sometimes it is the metadata received by a relation from one of the favorite > Do not Inverse Role
                var isParentOrSource = false;
                // The assignment inside the condition runs only when the favorite has no parent or
                // source, because || stops early. A favorite that came through a parent therefore
                // always reaches the next call with isParentOrSource false and is added as a row
                // under that parent's block. A favorite without a parent goes to a parent block
                // only when another favorite in this mail names it as its parent; otherwise it is
                // grouped by metadata type.
                if (favorite.MetadataParentOrSource != null || (isParentOrSource = this.IsMetadataExistsAsParentOrSource(favorite.MetadataInstance, favorites)))
                {
                    this.BuildMetadataDetailsByEventTypeByParentOrSource(result, favorite, isParentOrSource);
                }
                else
                {
                    this.BuildMetadataDetailsByEventTypeByMetadataType(result, favorite);
                }
            }

            return result;
        }

        /// <summary>
        /// Check if metadata exist as parent
        /// </summary>
        /// <param name="metadataInstance">
        /// The metadata instance.
        /// </param>
        /// <param name="favorites">
        /// The favorites.
        /// </param>
        /// <returns>
        /// True if the metadata exist as parent, otherwise false
        /// </returns>
        private bool IsMetadataExistsAsParentOrSource(MetadataInstance metadataInstance, IEnumerable<UserFavorite> favorites)
        {
            // favorites is a deferred query, so each call runs the rights filters again over the
            // whole list. A match needs the parent id to equal the id of this instance.
            return favorites.Any(m => m.MetadataParentOrSource != null && metadataInstance.Id.Value == m.MetadataParentOrSource.Id.Value);
        }

        /// <summary>
        /// Build MetadataDetails
        /// </summary>
        /// <param name="mailModel">
        /// The mail Model.
        /// </param>
        /// <param name="favorite">
        /// The favorite.
        /// </param>
        /// <param name="isParentOrSource">
        /// The is Parent Or Source.
        /// </param>
        private void BuildMetadataDetailsByEventTypeByParentOrSource(MailModel mailModel, UserFavorite favorite, bool isParentOrSource)
        {
            if (isParentOrSource)
            {
                // The block key is the type label, then " : ", then the item's main label, for
                // example "Table : Orders". Two items sharing both labels merge into one block.
                var key = favorite.MetadataInstance.MetadataType.GetLabel() + " : " + favorite.MetadataInstance.GetMainLabel();
                if (!mailModel.Body.ParentOrSourceBlockModels.ContainsKey(key))
                {
                    mailModel.Body.ParentOrSourceBlockModels.Add(key, this.CreateBlockModel(favorite.MetadataInstance));
                }

                // The flag is set even when a child row created the block earlier, so the order of
                // favorites does not change the result.
                mailModel.Body.ParentOrSourceBlockModels[key].ParentUpdated = true;
            }
            else
            {
                // Here the block is keyed by the parent or source, and the changed item becomes a
                // row under the event type.
                var key = favorite.MetadataParentOrSource.MetadataType.GetLabel() + " : " + favorite.MetadataParentOrSource.GetMainLabel();
                if (!mailModel.Body.ParentOrSourceBlockModels.ContainsKey(key))
                {
                    mailModel.Body.ParentOrSourceBlockModels.Add(key, this.CreateBlockModel(favorite.MetadataParentOrSource));
                }

                // Rows are grouped per event type inside a block, and each list is created the
                // first time that event type appears.
                if (!mailModel.Body.ParentOrSourceBlockModels[key].UnderlyingMetadata.ContainsKey(favorite.MetadataEventType))
                {
                    mailModel.Body.ParentOrSourceBlockModels[key].UnderlyingMetadata.Add(favorite.MetadataEventType, new List<RowMailModel>());
                }

                mailModel.Body.ParentOrSourceBlockModels[key].UnderlyingMetadata[favorite.MetadataEventType].Add(this.CreateRowModel(favorite.MetadataInstance));
            }
        }

        /// <summary>
        /// Create row model
        /// </summary>
        /// <param name="metadataInstance">
        /// The metadata instance.
        /// </param>
        /// <returns>
        /// The <see cref="RowMailModel"/>.
        /// </returns>
        private RowMailModel CreateRowModel(MetadataInstance metadataInstance)
        {
            return new RowMailModel()
            {
                RowLabel = metadataInstance.GetMainLabel(),
                RowUrl = this._metadataUrlProvider.GetUrl(metadataInstance, null, false, false)
            };
        }

        /// <summary>
        /// Create row model
        /// </summary>
        /// <param name="metadataType">
        /// The metadata type.
        /// </param>
        /// <returns>
        /// The <see cref="RowMailModel"/>.
        /// </returns>
        private RowMailModel CreateRowModel(MetadataType metadataType)
        {
            // A type row has no URL, since it does not point at a single item.
            return new RowMailModel()
            {
                RowLabel = metadataType.GetLabel(),
                RowUrl = null,
            };
        }

        /// <summary>
        /// Create block model
        /// </summary>
        /// <param name="metadataInstance">
        /// The metadata instance.
        /// </param>
        /// <returns>
        /// The <see cref="BlockMailModel"/>.
        /// </returns>
        private BlockMailModel CreateBlockModel(MetadataInstance metadataInstance)
        {
            // With no picture key the icon is empty. Otherwise it is a separator followed by the
            // picture folder joined with the key, for example "/" + folder + "/" + key on a system
            // that uses "/". Backslashes are turned into the platform separator.
            var metadataTypeDefaultPictureRelativePath =
                string.IsNullOrWhiteSpace(metadataInstance.MetadataType.PictureKey)
                    ? string.Empty
                    : Path.DirectorySeparatorChar +
                      Path.Combine(UIPathsConsts.MetadataTypeDefaultPicturesPath,
                          metadataInstance.MetadataType.PictureKey).Replace("\\", Path.DirectorySeparatorChar.ToString());
            
            return new BlockMailModel()
            {
                ParentRowMail = this.CreateRowModel(metadataInstance),
                Icon = metadataTypeDefaultPictureRelativePath
            };
        }

        /// <summary>
        /// Create block model
        /// </summary>
        /// <param name="metadataType">
        /// The metadata type.
        /// </param>
        /// <returns>
        /// The <see cref="BlockMailModel"/>.
        /// </returns>
        private BlockMailModel CreateBlockModel(MetadataType metadataType)
        {
            var metadataTypeDefaultPictureRelativePath =
                string.IsNullOrWhiteSpace(metadataType.PictureKey)
                    ? string.Empty
                    : Path.DirectorySeparatorChar +
                      Path.Combine(UIPathsConsts.MetadataTypeDefaultPicturesPath,
                          metadataType.PictureKey).Replace("\\", Path.DirectorySeparatorChar.ToString());

            // A type block is never marked as an updated parent.
            return new BlockMailModel()
            {
                ParentRowMail = this.CreateRowModel(metadataType),
                ParentUpdated = false,
                Icon = metadataTypeDefaultPictureRelativePath
            };
        }

        /// <summary>
        /// Build MetadataDetails
        /// </summary>
        /// <param name="mailModel">
        /// The mail Model.
        /// </param>
        /// <param name="favorite">
        /// The favorite.
        /// </param>
        private void BuildMetadataDetailsByEventTypeByMetadataType(MailModel mailModel, UserFavorite favorite)
        {
            // Favorites without a parent are grouped by their type label alone, so every item of
            // that type shares one block.
            var key = favorite.MetadataInstance.MetadataType.GetLabel();
            if (!mailModel.Body.MetadataTypeBlockModels.ContainsKey(key))
            {
                mailModel.Body.MetadataTypeBlockModels.Add(key, this.CreateBlockModel(favorite.MetadataInstance.MetadataType));
            }

            if (!mailModel.Body.MetadataTypeBlockModels[key].UnderlyingMetadata.ContainsKey(favorite.MetadataEventType))
            {
                mailModel.Body.MetadataTypeBlockModels[key].UnderlyingMetadata.Add(favorite.MetadataEventType, new List<RowMailModel>());
            }

            var row = this.CreateRowModel(favorite.MetadataInstance);
            mailModel.Body.MetadataTypeBlockModels[key].UnderlyingMetadata[favorite.MetadataEventType].Add(row);
        }

        /// <summary>
        /// The get metadata with favorite grouping by user.
        /// </summary>
        /// <param name="metadataInstances">
        /// The metadata instances.
        /// </param>
        /// <returns>
        /// The <see cref="IGrouping"/>.
        /// </returns>
        public IEnumerable<IGrouping<long, UserFavorite>> GetMetadataWithFavoriteGroupingByUser(IEnumerable<KeyValuePair<MetadataEventType, MetadataInstance>> metadataInstances)
        {
            // The input is materialized once because it is enumerated twice below.
            metadataInstances = metadataInstances.ToList();

            // Get all favorites given the metadata 
            var favorites = this._favoriteService
                .GetByMetadata(new HashSet<long>(metadataInstances
                    .Select(m => m.Value.Id.Value)
                )).ToList();

            var userFavorites = new List<UserFavorite>();

            foreach (var metadataInstance in metadataInstances)
            {
                // One parent lookup and one favorite query run per event, so the cost grows with
                // the number of events.
                var metadataParents = this._metadataInstanceSearchService.GetParentsOrSourcesOfMetadata(metadataInstance.Value, null);

                var relatedFavorites = this._favoriteService
                    .GetByMetadata(new HashSet<long>(
                        metadataParents.Select(m => m.Id.Value)
                    ))
                    .ToList();

                // When any parent or source of the changed item is itself a favorite, those parent
                // favorites are used for this event. Direct favorites of the changed item are added
                // for every user who has no such parent favorite.
                if (relatedFavorites.Any())
                {
                    userFavorites.AddRange(relatedFavorites
                        .Select(ms => new UserFavorite()
                        {
                            UserId = ms.UserId.Value,
                            MetadataInstance = metadataInstance.Value,
                            MetadataEventType = metadataInstance.Key,
                            MetadataParentOrSource = metadataParents.FirstOrDefault(ps => ps.Id.Value == ms.MetadataId)
                        }));
                    userFavorites.AddRange(favorites
                    .Where(ms => ms.MetadataId == metadataInstance.Value.Id && !relatedFavorites.Any(p => p.UserId == ms.UserId))
                    .Select(ms => new UserFavorite()
                    {
                        UserId = ms.UserId.Value,
                        MetadataInstance = metadataInstance.Value,
                        MetadataEventType = metadataInstance.Key
                    }));
                }
                else
                {
                    userFavorites.AddRange(favorites
                    .Where(ms => ms.MetadataId == metadataInstance.Value.Id)
                    .Select(ms => new UserFavorite()
                    {
                        UserId = ms.UserId.Value,
                        MetadataInstance = metadataInstance.Value,
                        MetadataEventType = metadataInstance.Key
                    }));
                }
            }

            // Distinct it
            userFavorites = userFavorites.Distinct().ToList();

            // Each group becomes one mail, keyed by user id.
            return userFavorites.GroupBy(m => m.UserId);
        }

        /// <summary>
        /// Get metadata last update datetimes
        /// </summary>
        /// <param name="metadataInstances">Concerned metadata</param>
        /// <param name="userInfos">User infos</param>
        /// <param name="userRight">User navigation rights</param>
        /// <param name="stateIds">Selected state ids</param>
        /// <param name="checkSubMetadata">Wether to check sub metadata (associated metadata)</param>
        /// <returns>Dictionary of metadata and its last update datetimes</returns>
        public Dictionary<long, MetadataLastUpdateTimesModel> GetLastUpdateDatetime(
            List<MetadataInstance> metadataInstances,
            IUserExtendedInfos userInfos,
            INavigationRightsCache userRight,
            List<long> stateIds,
            bool checkSubMetadata = true)
        {
            // Create list of metadata ids
            var metadataInstanceIds = metadataInstances.Select(m => m.Id.Value).ToList();

            // Get associations for all metadata
            var allAssociations = this._associationInstanceSearchService.GetByMetadataIds(metadataInstanceIds);

            // Only association definitions returned for favorites are counted as changes to a
            // favorite.
            var allOrientedAssociationIds = this._associationDefinitionSearchService.GetAssociationDefinitionsForFavorites().Select(ad => ad.Id.Value);

            var associationForFavorites = this.GetAssociationsForFavorites(
                allAssociations, 
                allOrientedAssociationIds, 
                metadataInstanceIds, 
                userInfos, 
                userRight, 
                stateIds);

            var favoriteMetadataWithAssociations = this.GroupFavoritesMetadataWithAssociations(associationForFavorites, metadataInstanceIds);

            // Get association favorites metadata
            var lastAssociationAddedForFavoriteMetadata = this.GetLastAssociationAddedForFavoriteMetadata(
                favoriteMetadataWithAssociations);

            // Get comments on favorites
            var lastCommentUpdateForFavoriteMetadata = this._userCommentsManagementService.GetLastPostedCommentDatetime(metadataInstanceIds);

            var lastAssociatedMetadataUpdated = new Dictionary<long, DateTime?>();
            var lastCommentUpdateForAssociatedMetadata = new Dictionary<long, DateTime?>();

            // When sub metadata is not checked, both dictionaries stay empty, and the matching
            // fields of every result stay null.
            if (checkSubMetadata)
            {
                // Targets are grouped by source item so that each favorite gets the latest change
                // among the items it points to.
                var associationForFavoritesGroupByMetadataFrom = associationForFavorites
                    .GroupBy(a => a.MetadataFrom.Id.Value, a => a.MetadataTo)
                    .ToList();

                // Get metadata last updated
                lastAssociatedMetadataUpdated = this.GetLastAssociatedMetadataUpdated(associationForFavoritesGroupByMetadataFrom);

                // Get all sub metadata ids
                var alMetadataIdsWhichRelateToFavoriteMetadatas =
                    associationForFavoritesGroupByMetadataFrom.SelectMany(
                            g => g.Select(m => m.Id.Value))
                        .ToList();

                // Get comments on sub metadatas
                var lastCommentsForAssociatedMetadata = this._userCommentsManagementService.GetLastPostedCommentDatetime(alMetadataIdsWhichRelateToFavoriteMetadatas);

                lastCommentUpdateForAssociatedMetadata = this.GetLastCommentUpdateForAssociatedMetadata(favoriteMetadataWithAssociations, lastCommentsForAssociatedMetadata);
            }

            var metadataLastUpdateDictionary = this.BuildLastUpdateDateTimeDictionary(metadataInstances, lastAssociationAddedForFavoriteMetadata, lastCommentUpdateForFavoriteMetadata, lastAssociatedMetadataUpdated, lastCommentUpdateForAssociatedMetadata);

            return metadataLastUpdateDictionary;
        }

        /// <summary>
        /// Gets the associations for favorites.
        /// </summary>
        /// <param name="associations">
        /// The associations.
        /// </param>
        /// <param name="orientedAssociationDefinitionIds">
        /// The oriented association definition ids.
        /// </param>
        /// <param name="metadataInstanceIds">
        /// The metadata instance ids.
        /// </param>
        /// <param name="userInfos">
        /// The user infos.
        /// </param>
        /// <param name="userRight">
        /// The user right.
        /// </param>
        /// <param name="stateIds">
        /// The state ids.
        /// </param>
        /// <returns>
        /// The FavoritesData Associations.
        /// </returns>
        private List<AssociationInstance> GetAssociationsForFavorites(
            IEnumerable<AssociationInstance> associations,
            IEnumerable<long> orientedAssociationDefinitionIds,
            List<long> metadataInstanceIds,
            IUserExtendedInfos userInfos,
            INavigationRightsCache userRight,
            List<long> stateIds)
        {
           // An association is kept only when its definition is one of those, it leaves one of the
           // requested items, and the user may read its target in the given states.
           return associations
                .Where(a => orientedAssociationDefinitionIds.Contains(a.AssociationDefinitionId.Value)
                            && metadataInstanceIds.Contains(a.MetadataFrom.Id.Value)
                            && this.CheckFavoriteMetadataAccess(userInfos, a, userRight.AllUserDomainRoleMetadataRights, stateIds))
                .ToList();
        }

        /// <summary>
        /// Groups the favorites metadata with associations.
        /// </summary>
        /// <param name="associationForFavorites">
        /// The association for favorites.
        /// </param>
        /// <param name="metadataInstanceIds">
        /// The metadata instance ids.
        /// </param>
        /// <returns>
        /// The Favorites metadata groups.
        /// </returns>
        private List<IGrouping<long, SimplifyAssociationInstance>> GroupFavoritesMetadataWithAssociations(
            IEnumerable<AssociationInstance> associationForFavorites,
            List<long> metadataInstanceIds
            )
        {
               return associationForFavorites.Select(a => new SimplifyAssociationInstance()
                {
                    Id = a.Id.Value,
                    MetadataFrom = a.MetadataFrom.Id.Value,
                    MetadataTo = a.MetadataTo.Id.Value,
                    CreationTime = a.CreationTime
                }).GroupBy(a => a.MetadataFrom)
                .Where(m => metadataInstanceIds.Contains(m.Key))
                .ToList();
        }

        /// <summary>
        /// Gets the last association added for favorite metadata.
        /// </summary>
        /// <param name="favoriteMetadataWithAssociations">
        /// The favorite metadata with associations.
        /// </param>
        /// <returns>
        /// A DateTime dictionary of last association added.
        /// </returns>
        private Dictionary<long, DateTime?> GetLastAssociationAddedForFavoriteMetadata(
            List<IGrouping<long, SimplifyAssociationInstance>> favoriteMetadataWithAssociations)
        {
            // Max over DateTime? skips nulls and yields null when every creation time is null. The
            // keys are unique because they come from GroupBy.
            return favoriteMetadataWithAssociations.ToDictionary(g => g.Key, g => g.Max(a => a.CreationTime));
        }

        /// <summary>
        /// Gets the last associated metadata updated.
        /// </summary>
        /// <param name="associationForFavoritesGroupByMetadataFrom">
        /// The association for favorites group by metadata from.
        /// </param>
        /// <returns>
        /// A DateTime dictionary of metadata updated.
        /// </returns>
        private Dictionary<long, DateTime?> GetLastAssociatedMetadataUpdated(
            IEnumerable<IGrouping<long, MetadataInstance>> associationForFavoritesGroupByMetadataFrom)
        {
            return associationForFavoritesGroupByMetadataFrom
                .ToDictionary(g => g.Key, g => g.Max(m => DateTimeTools.Max(m.CreationTime, m.UpdateTime)));
        }

        /// <summary>
        /// Gets the last comment update for associated metadata.
        /// </summary>
        /// <param name="favoriteMetadataWithAssociations">
        /// The favorite metadata with associations.
        /// </param>
        /// <param name="lastCommentForAssociatedMetadata">
        /// The last comment for associated metadata.
        /// </param>
        /// <returns>
        /// A DateTime dictionary of last comment update.
        /// </returns>
        private Dictionary<long, DateTime?> GetLastCommentUpdateForAssociatedMetadata(
            List<IGrouping<long, SimplifyAssociationInstance>> favoriteMetadataWithAssociations,
            Dictionary<long, DateTime?> lastCommentForAssociatedMetadata)
        {
            // A target with no comment gives null, which Max skips, so an item with no commented
            // targets gets null.
            return favoriteMetadataWithAssociations.ToDictionary(g => g.Key,
                g => g.Max(a =>
                {
                    lastCommentForAssociatedMetadata.TryGetValue(a.MetadataTo, out var commentTime);
                    return commentTime;
                }));
        }

        /// <summary>
        /// Build the last update date time dictionary.
        /// </summary>
        /// <param name="metadataInstances">The metadata instances.</param>
        /// <param name="lastAssociationAddedForFavoriteMetadata">The last association added for favorite metadata.</param>
        /// <param name="lastCommentUpdateForFavoriteMetadata">The last comment update for favorite metadata.</param>
        /// <param name="lastAssociatedMetadataUpdated">The last associated metadata updated.</param>
        /// <param name="lastCommentUpdateForAssociatedMetadata">The last comment update for associated metadata.</param>
        /// <returns>A metadata and its last update date time dictionary.</returns>
        private Dictionary<long, MetadataLastUpdateTimesModel> BuildLastUpdateDateTimeDictionary(
            List<MetadataInstance> metadataInstances, Dictionary<long, DateTime?> lastAssociationAddedForFavoriteMetadata,
            Dictionary<long, DateTime?> lastCommentUpdateForFavoriteMetadata,
            Dictionary<long, DateTime?> lastAssociatedMetadataUpdated,
            Dictionary<long, DateTime?> lastCommentUpdateForAssociatedMetadata)
        {
            var result = new Dictionary<long, MetadataLastUpdateTimesModel>();

            foreach (var m in metadataInstances)
            {
                var lastDateTimesSummary = new MetadataLastUpdateTimesModel()
                {
                    MetadataId = m.Id.Value,
                    MetadataCreationTime = m.CreationTime,
                    MetadataUpdateTime = m.UpdateTime,
                };

                // Association
                lastAssociationAddedForFavoriteMetadata.TryGetValue(m.Id.Value, out DateTime? lastAssociationAddedTime);
                lastDateTimesSummary.LastAssociationAddedDateTime = lastAssociationAddedTime;

                // Comment
                lastCommentUpdateForFavoriteMetadata.TryGetValue(m.Id.Value, out DateTime? lastCommentUpdateTime);
                lastDateTimesSummary.LastCommentAddedDateTime = lastCommentUpdateTime;

                // Data from association
                lastAssociatedMetadataUpdated.TryGetValue(m.Id.Value, out DateTime? lastAssociatedMetadataUpdatedTime);
                lastDateTimesSummary.LastSubMetadataUpdateDateTime = lastAssociatedMetadataUpdatedTime;

                // Comment from association
                lastCommentUpdateForAssociatedMetadata.TryGetValue(m.Id.Value, out var commentTime);
                lastDateTimesSummary.LastSubMetadataCommentAddedDateTime = commentTime;

                // Add throws ArgumentException when the same item id appears twice in
                // metadataInstances.
                result.Add(m.Id.Value, lastDateTimesSummary);
            }

            return result;
        }

        /// <summary>
        /// Check user access rights
        /// </summary>
        /// <param name="userInfos">
        /// The user infos.
        /// </param>
        /// <param name="association">
        /// The association.
        /// </param>
        /// <param name="userRights">
        /// The user rights.
        /// </param>
        /// <param name="stateIds">
        /// The state ids.
        /// </param>
        /// <returns>
        /// The CheckUserAccessRight.
        /// </returns>
        private bool CheckFavoriteMetadataAccess(
            IUserExtendedInfos userInfos, 
            AssociationInstance association,
            List<DomainRoleMetadataRights> userRights,
            List<long> stateIds)
        {
            // Only read access to the association target is checked. The source is one of the
            // requested items.
            return this._metadataInstanceRightAccessService.UserHasRightAccess(
                userInfos,
                association.MetadataTo,
                userRights,
                stateIds,
                MetadataInstanceRightAccessToCheckEnum.READ);
        }
    }
}
