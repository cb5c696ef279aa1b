/*
 * Serves the personal-space favorites page, returns Kendo grid data for it, and deletes favorites.
 * Both grid read actions follow the same path. They resolve the user's navigation rights, allowed
 * workflow states and selected roles, and set the URL provider context. They then bulk-load the
 * metadata instances with their state colors and last-update data. Each instance then passes a
 * read-right check and is shaped into a grid row. Domain and metadata type label dictionaries live
 * for one request and are shared by every row built in it.
 */
#region Using Directives

using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Services.Meta.MetadataInstances.RightAccess;
using CalreVik.BLL.Services.Meta.Subscription;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.PersonalSpace.Models.UserFavorites;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion Using Directives

namespace CalreVik.Front.UI.Areas.PersonalSpace.Controllers
{
    [Area("PersonalSpace")]
    public class UserFavoritesController : CalreVikControllerBase
    {
        /// <summary>
        /// A single NLog logger is shared by every request to this controller, and all failures
        /// below are logged through it rather than rethrown.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Renders the favorites page itself; grid rows are fetched afterwards by the read actions
        /// below.
        /// </summary>
        [RequireAuthentication]
        public IActionResult Index()
        {
            var model = new UserFavoritesViewModel(ContextAccessor)
            {
                MenuKey = "PersonalSpace_Favorites",
                OnlyOneDomainAccess = UserHasAccesToOnlyOneDomain()
            };

            return View(model);
        }

        /// <summary>
        /// Kendo grid read action for the acting user's favorites. A favorite is dropped without
        /// notice if its metadata did not load or the user cannot read it. A failure on one
        /// favorite is logged and skipped, so the rest still appear. Any failure outside the loop
        /// is logged and null is returned instead of a grid result.
        /// </summary>
        public IActionResult GetAllUserFavorites([DataSourceRequest] DataSourceRequest request)
        {
            try
            {
                // These label caches start empty and are filled by BuildFavoriteItem, so a domain
                // shared by many favorites is labelled once per request.
                var domainsLabels = new Dictionary<long, string>();

                var metadataTypeLabels = new Dictionary<long, string>();

                // Throws when no acting user is resolved; the outer catch logs it and the action
                // returns null.
                var userId = NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user");
                var userRights = ActiveUserRightsProvider.GetNavigationRights(false);

                // The allowed states feed both the last-update lookup and the read-right check.
                var stateIds = WorkflowEngine.GetAllowedState(NavigationContextManager.User).ToList();

                var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();

                // Must run before any row is built, because BuildFavoriteItem hands
                // MetadataUrlProvider to each row's Load.
                MetadataUrlProvider.SetContext(MetadataRedirectionModes.Unspecified, userRights.HavePortalAccess, userRights.HaveAdvancedModuleAccess);

                var favorites = FavoriteService.GetForUser(userId).ToList();

                // A favorite with no metadata id makes .Value throw once this sequence is
                // enumerated by the bulk load, and the outer catch then returns null.
                var metadataIds = favorites.Select(f => f.MetadataId!.Value);

                var metadataInstances = MetadataInstanceService.GetByIdsFromDataBase(metadataIds, true);

                var metadataDictionary = metadataInstances.ToDictionary(m => m.Id);

                // Only distinct, non-null state ids are queried, giving one batch whose result
                // maps a state id to its display color.
                var metadataStateIds = metadataInstances.Where(mi => mi.StateId.HasValue).Select(mi => mi.StateId.Value).Distinct().ToList();

                var metadataStatesDictionary = StateService.GetByIds(metadataStateIds).ToDictionary(s => s.Id, s => s.DisplayColor);

                // The map is keyed by metadata id and may lack entries; this action passes true
                // where the sub-metadata action passes false.
                var lastUpdates = FavoriteManager.GetLastUpdateDatetime(metadataInstances, NavigationContextManager.User, userRights, stateIds, true);

                var data = new List<UserFavoriteGridViewModel>();

                foreach (var favorite in favorites)
                {
                    // Favorites whose metadata instance was not returned by the bulk load are
                    // skipped.
                    if (!metadataDictionary.TryGetValue(favorite.MetadataId, out var metadataInstance))
                    {
                        continue;
                    }

                    try
                    {
                        // On vérifie que l'utilisateur a le droit de voir ce métadonnée
                        if (!this.UserCanReadMetadata(metadataInstance, userRights, selectedRoleIds, stateIds))
                        {
                            continue;
                        }

                        // The TryGetValue result is not checked: a miss leaves the model null,
                        // which BuildFavoriteItem accepts.
                        lastUpdates.TryGetValue(favorite.MetadataId.Value, out var metadataLastUpdate);

                        var userFavorites = BuildFavoriteItem(
                            metadataInstance,
                            favorite.Id.Value,
                            metadataLastUpdate,
                            domainsLabels,
                            metadataTypeLabels,
                            metadataStatesDictionary);

                        data.Add(userFavorites);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error occurred while loading the favorite metadata - Id : {metadataInstance.Id} - Message : {ex.Message}");
                    }
                }
                // Sorting happens before ToDataSourceResult, so the grid's paging and filtering
                // act on the ordered list. For example, update times 30, null and 10 come out as
                // 30, 10, null.
                return Json(data.OrderByDescending(m => m.LastUpdateDateTime).ToDataSourceResult(request));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Kendo grid read action listing the metadata linked to metadataId through its Parent or
        /// Source association ends. Only functional metadata types are kept, along with domains in
        /// metadataDomainId's domain groups and instances the user can read.
        /// </summary>
        public IActionResult GetAllSubMetadataForFavorite(
                [DataSourceRequest] DataSourceRequest request,
                long metadataId,
                long metadataDomainId)
        {
            try
            {
                var domainsLabels = new Dictionary<long, string>();

                var metadataTypeLabels = new Dictionary<long, string>();

                var userRights = ActiveUserRightsProvider.GetNavigationRights(false);

                var stateIds = WorkflowEngine.GetAllowedState(NavigationContextManager.User).ToList();

                var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();

                MetadataUrlProvider.SetContext(
                    MetadataRedirectionModes.Unspecified,
                    userRights.HavePortalAccess,
                    userRights.HaveAdvancedModuleAccess);

                var associations = AssociationInstanceSearchService
                    .GetAssociationsFromMetadataAndLinkTerminationNames(
                    new List<long>() { metadataId },
                    new List<string> { "Parent", "Source" },
                    null);

                var functionalMetadataTypeIds = MetadataTypeService.GetFunctionalMetadataTypes().Select(mt => mt.Id);

                // For each association, the first element whose metadata is not metadataId is
                // taken as the linked item. For example, elements {42, 77} with metadataId 42
                // yield 77, kept only if its type is functional. An association with no other
                // element makes First throw, which ends in the outer catch.
                var metadataInstanceIds = associations.Select(
                   a => a.InstanceElements.First(ie => ie.MetadataId != metadataId))
                   .Where(a => functionalMetadataTypeIds.Contains(a.ElementDefinition.MetadataTypeId))
                   .Select(ae => ae.MetadataId!.Value).ToList();

                var metadataInstances = MetadataInstanceService.GetByIdsFromDataBase(metadataInstanceIds, true);

                var metadataStateIds = metadataInstances.Where(mi => mi.StateId.HasValue).Select(mi => mi.StateId.Value).Distinct().ToList();
                var metadataStatesDictionary = StateService.GetByIds(metadataStateIds).ToDictionary(s => s.Id, s => s.DisplayColor);

                // Passes false here, unlike the favorites list, which passes true.
                var lastUpdates = FavoriteManager.GetLastUpdateDatetime(metadataInstances, NavigationContextManager.User, userRights, stateIds, false);

                // This is the set of domains reachable from metadataDomainId across its domain
                // groups; instances outside it are skipped below.
                var domainIds = DomainInDomainGroupService.GetAllDomainsAcrossDomainGroups(metadataDomainId);

                var data = new List<UserFavoriteGridViewModel>();

                foreach (var instance in metadataInstances)
                {
                    try
                    {
                        var instanceDomainId = instance.GetDomainId();
                        // An instance without a domain throws on .Value, and the inner catch logs
                        // and skips it.
                        if (!domainIds.Contains(instanceDomainId.Value))
                        {
                            continue;
                        }

                        // On vérifie que l'utilisateur a le droit de voir ce métadonnée
                        if (!UserCanReadMetadata(instance, userRights, selectedRoleIds, stateIds))
                        {
                            continue;
                        }

                        lastUpdates.TryGetValue(instance.Id.Value, out var metadataLastUpdate);

                        // With no favorite id, these rows carry Id 0.
                        var userFavorites = BuildFavoriteItem(
                            instance,
                            null,
                            metadataLastUpdate,
                            domainsLabels,
                            metadataTypeLabels,
                            metadataStatesDictionary);

                        data.Add(userFavorites);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error occurred while loading the favorite metadata - Id : {instance.Id} - Message : {ex.Message}");
                    }
                }

                return Json(data.OrderByDescending(m => m.LastUpdateDateTime).ToDataSourceResult(request));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Both grid actions use this read check. Only rights that match the instance's domain, a
        /// currently selected role and the instance's metadata type, with AllowRead set, are kept.
        /// The rights service then decides READ access from them with the user and allowed states.
        /// A right with a null RoleId makes .Value throw.
        /// </summary>
        private bool UserCanReadMetadata(MetadataInstance metadataInstance, INavigationRightsCache userRights, List<long> selectedRoleIds, List<long> stateIds)
        {
            // On vérifie que l'utilisateur a le droit de voir ce métadonnée
            var domainId = metadataInstance.GetDomainId();
            var userMetadataRights = userRights.AllUserDomainRoleMetadataRights.Where(
                drmr => domainId == drmr.DomainId
                    && selectedRoleIds.Contains(drmr.RoleId!.Value)
                    && metadataInstance.MetadataTypeId == drmr.MetadataTypeId
                    && drmr.AllowRead).ToList();

            return MetadataInstanceRightAccessService.UserHasRightAccess(
                NavigationContextManager.User,
                metadataInstance,
                userMetadataRights,
                stateIds,
                MetadataInstanceRightAccessToCheckEnum.READ);
        }

        /// <summary>
        /// Shapes one grid row. Domain labels are memoised in domainLabels, which the caller shares
        /// across every row of a request.
        /// </summary>
        private UserFavoriteGridViewModel BuildFavoriteItem(
                MetadataInstance metadataInstance,
                long? favoriteId,
                MetadataLastUpdateTimesModel lastDateUpdate,
                Dictionary<long, string> domainLabels,
                Dictionary<long, string> metadataTypeLabels,
                Dictionary<long?, string> states)
        {

            var metadataDomainId = metadataInstance.GetDomainId();
            // For example, three instances in domain 4 resolve the label once, on the first, and
            // the other two reuse it.
            if (!domainLabels.TryGetValue(metadataDomainId.Value, out var domainLabel))
            {
                domainLabel = metadataInstance.GetDomain().GetLabel();
                domainLabels.Add(metadataDomainId.Value, domainLabel);
            }

            var userFavorites = new UserFavoriteGridViewModel
            {
                Id = favoriteId ?? 0,
                LastUpdateDateTime = lastDateUpdate?.GetLastUpdateTime(),
                HasSubMetadata = lastDateUpdate?.HasSubMetadata ?? false
            };

            userFavorites.Load(metadataInstance, domainLabel, MetadataUrlProvider, UITranslationProvider);

            // Runs after Load. Both arguments are passed by ref, so the service may replace the
            // row or the label cache. Any replacement is what gets returned here and what later
            // rows reuse.
            MetadataInstancePictureService.LoadMetadataTypePictureForMetadataInstance(ref userFavorites, ref metadataTypeLabels, states, metadataInstance);

            return userFavorites;
        }
    
	    /// <summary>
	    /// Deletes only the requested ids that belong to the acting user; the rest are dropped
	    /// without notice. For example, favoriteIds [5, 9] with the user owning {5, 7} deletes only
	    /// [5] and still reports success. The response always holds exactly one notification, whose
	    /// translated message and type follow the error flag.
	    /// </summary>
	    public IActionResult DeleteFavorites(List<long> favoriteIds)
        {
            UserNotification notification = default;
            // Starts true and is cleared only after deletion returns, so any throw, including an
            // unresolved user, yields the error notification built in finally.
            var error = true;
            try
            {
                var userId = NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user");
                var userFavoriteIds = FavoriteService.GetForUser(userId).Select(f => f.Id.Value).ToHashSet();
                FavoriteManager.DeleteFavorites(favoriteIds.Where(userFavoriteIds.Contains).ToList());
                error = false;
            }
            catch(Exception ex)
            {
                Logger.Error(ex, "An error occurred during favorites deletion " + string.Join(';', favoriteIds));
            }
            finally
            {
                var message = error ? "deleteFavoritesErrorMessage" : "deleteFavoritesSuccessMessage"; 
                var type = error ? "error" : "success";
                notification = new UserNotification(type, UITranslationProvider.GetLabel("UIPersonalSpaceUserFavorites", message), null);
            }

            return Json(new { Notifications = new List<UserNotification> { notification }, 
            HasError = error });
        }
    }

}
