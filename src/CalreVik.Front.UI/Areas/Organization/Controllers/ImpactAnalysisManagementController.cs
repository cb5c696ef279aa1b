/*
 * Serves the organization page that lists impact analysis instances in two grids and deletes them
 * in bulk. Each grid action loads instances from the management service and keeps only those whose
 * metadata instance the acting user may read under the selected roles. It then attaches the
 * metadata labels and a per-row deletion flag, and lets Kendo apply the grid's paging, sorting and
 * filtering. The delete action reloads the requested ids, drops the ones the user may not delete,
 * then deletes the rest logically. The helpers read the acting user's rights and id from the
 * navigation context, so that user must resolve.
 */
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.ImpactAnalysis;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Organization.Models.ImpactAnalysisManagement;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Areas.Organization.Controllers
{
    /// <summary>
    /// The feature requirement covers every action, while only Index also carries
    /// RequireAuthentication; the other actions call GetValueOrThrow or .Value on the acting user
    /// id.
    /// </summary>
    [Area("Organization")]
    [FeatureRequirement("Management_ImpactAnalysisManagement")]
    public class ImpactAnalysisManagementController : CalreVikControllerBase
    {
        private static readonly ILogger Logger =
                     LogManager.GetCurrentClassLogger();
        private readonly IImpactAnalysisManagementService _impactAnalysisManagementService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IUserService _userService;
        private readonly IImpactAnalysisService _impactAnalysisService;

        public ImpactAnalysisManagementController(
            IImpactAnalysisManagementService impactAnalysisManagementService,
            IMetadataInstanceService metadataInstanceService,
            IUserService userService, IImpactAnalysisService impactAnalysisService)
        {
            _impactAnalysisManagementService = impactAnalysisManagementService;
            _metadataInstanceService = metadataInstanceService;
            _userService = userService;
            _impactAnalysisService = impactAnalysisService;
        }

        [RequireAuthentication]
        public IActionResult Index()
        {
            ImpactAnalysisManagementViewModel viewModel = new ImpactAnalysisManagementViewModel();
            viewModel.MenuKey = "Organization_ImpactAnalysis";
            // Index only needs the delete-published right to configure the page; the per-row
            // delete flags arrive later with the grid data.
            viewModel.CanDeletePublishedImpactAnalysis = _impactAnalysisManagementService.UserHasAccessToDeletePublishedImpactAnalysis(ActiveUserRightsProvider.GetNavigationRights(false));
            return View(viewModel);
        }

        public IActionResult GetAllImpactAnalysisInstancesPublished([DataSourceRequest] DataSourceRequest request)
        {
            // Published instances still go through the metadata read-rights filter below, so a
            // user sees only rows on metadata they can read.
            List<ImpactAnalysisInstance> items = _impactAnalysisManagementService.GetAllImpactAnalysisInstancesPublished();
            List<ImpactAnalysisManagementGridViewModel> viewModel = GetImpactAnalysisGenericFromInstances(items);
            return Json(viewModel.ToDataSourceResult(request));
        }

        public IActionResult GetAllImpactAnalysisInstancesForUser([DataSourceRequest] DataSourceRequest request)
        {
            // GetValueOrThrow throws with the given message when no acting user is resolved,
            // instead of querying with an empty id.
            List<ImpactAnalysisInstance> items = _impactAnalysisManagementService.GetAllImpactAnalysisInstancesForUser(NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"));
            List<ImpactAnalysisManagementGridViewModel> viewModel = GetImpactAnalysisGenericFromInstances(items);
            return Json(viewModel.ToDataSourceResult(request));
        }

        public IActionResult ImpactAnalysisInstancesDelete(List<long> ids)
        {
            // Ids are reloaded from the database so deletion rights are judged on stored state
            // rather than on anything the client sent.
            List<ImpactAnalysisInstance> impactAnalysisInstances = _impactAnalysisService.GetByIdsFromDataBase(ids);
            // Instances the user may not delete are dropped silently; they are neither deleted nor
            // reported in the response.
            impactAnalysisInstances = FilterImpactAnalysisWithUserDeletionRights(impactAnalysisInstances);
            var result = _impactAnalysisManagementService.LogicalDeleteList(impactAnalysisInstances, NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"));
            // One JSON object comes back for the whole batch, and its message label key is the
            // name of the result's Result value.
            return new JsonResult(new { impactAnalysisInstanceId = result.ImpactAnalysisInstanceId, resultMessage = UITranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", result.Result.ToString(), null), type = result.IsError ? "error" : "success" });
        }

        /// <summary>
        /// Keeps the instances that UserCanDeleteImpactAnalysisInstance approves. The two
        /// role-level rights are resolved once up front, so the per-instance check does not query
        /// navigation rights again.
        /// </summary>
        private List<ImpactAnalysisInstance> FilterImpactAnalysisWithUserDeletionRights(List<ImpactAnalysisInstance> impactAnalysisInstances)
        {
            INavigationRightsCache navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
            //Calculate this once for performances
            bool publishImpactAnalysisRightForActingUser = _impactAnalysisManagementService.UserHasAccessToPublishImpactAnalysis(navigationRights);
            bool deletePublishedImpactAnalysisRightForActingUser = _impactAnalysisManagementService.UserHasAccessToDeletePublishedImpactAnalysis(navigationRights);

            impactAnalysisInstances = impactAnalysisInstances
                .Where(ia => _impactAnalysisManagementService.UserCanDeleteImpactAnalysisInstance(ia, NavigationContextManager.UserId.Value, publishImpactAnalysisRightForActingUser, deletePublishedImpactAnalysisRightForActingUser))
                .ToList();
            return impactAnalysisInstances;
        }

        /// <summary>
        /// Every instance must carry a MetadataInstanceId, because .Value is read on it. For
        /// instances on metadata 5, 5 and 9, the distinct ids are [5, 9]. If only 9 passes the read
        /// check, only the instance on 9 is kept and turned into a row.
        /// </summary>
        private List<ImpactAnalysisManagementGridViewModel> GetImpactAnalysisGenericFromInstances(List<ImpactAnalysisInstance> instances)
        {
            Dictionary<long, ImpactAnalysisManagementLabelsForItemModel> metadataLabels =
                new Dictionary<long, ImpactAnalysisManagementLabelsForItemModel>();
            List<long> metadataIdsWithAccess = new List<long>();

            List<long> metadataIds = instances.Select(x => x.MetadataInstanceId.Value).Distinct().ToList(); ;
            // Both collections are filled in place: the labels by metadata id, and the ids the
            // user can read.
            LoadLabelsFromImpactAnalysisInstances(metadataIds, ref metadataLabels, ref metadataIdsWithAccess);

            List<ImpactAnalysisInstance> result = instances
                .Where(i => metadataIdsWithAccess.Contains(i.MetadataInstanceId.Value))
                .ToList();
            return BuildImpactAnalysisListItemForView(result, metadataLabels);
        }

        /// <summary>
        /// Turns each instance into a grid row with its own delete flag. The acting user id and the
        /// two rights are resolved once for the whole list.
        /// </summary>
        private List<ImpactAnalysisManagementGridViewModel> BuildImpactAnalysisListItemForView(List<ImpactAnalysisInstance> impactAnalysisInstances, Dictionary<long, ImpactAnalysisManagementLabelsForItemModel> metadataLabels)
        {
            INavigationRightsCache navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
            long actingUserId = NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user");

            //Calculate this once for performances
            bool publishImpactAnalysisRightForActingUser = _impactAnalysisManagementService.UserHasAccessToPublishImpactAnalysis(navigationRights);
            bool deletePublishedImpactAnalysisRightForActingUser = _impactAnalysisManagementService.UserHasAccessToDeletePublishedImpactAnalysis(navigationRights);

            List<ImpactAnalysisManagementGridViewModel> result = new List<ImpactAnalysisManagementGridViewModel>();
            foreach (var instance in impactAnalysisInstances)
            {
                ImpactAnalysisManagementGridViewModel viewModel = new ImpactAnalysisManagementGridViewModel();

                bool userCanDeleteImpactAnalysisInstance = _impactAnalysisManagementService.UserCanDeleteImpactAnalysisInstance(instance, actingUserId, publishImpactAnalysisRightForActingUser, deletePublishedImpactAnalysisRightForActingUser);

                // Load receives the user service and the precomputed delete flag; the row does not
                // re-evaluate rights itself.
                viewModel.Load(instance, _userService, userCanDeleteImpactAnalysisInstance);

                // Kept instances normally have labels, because the caller filtered on the same
                // access pass that built the dictionary. The guard still lets a row through with
                // no labels.
                if (metadataLabels.ContainsKey(instance.MetadataInstanceId.Value))
                {
                    viewModel.Labels = metadataLabels[instance.MetadataInstanceId.Value];
                }
                result.Add(viewModel);
            }
            return result;
        }

        /// <summary>
        /// Fills both collections for the metadata instances the user may read. Instances failing
        /// CheckNavigationRights are skipped, so their ids never reach the access list, and the
        /// grid rows built on them are later filtered out.
        /// </summary>
        private void LoadLabelsFromImpactAnalysisInstances(List<long> metadataIds, ref Dictionary<long, ImpactAnalysisManagementLabelsForItemModel> metadataLabels, ref List<long> metadataIdsWithAccess)
        {
            // Caches type labels per metadata type id. Three instances of type 4 call GetLabel
            // once and reuse the cached string twice.
            Dictionary<long, string> metadataTypeCache = new Dictionary<long, string>();
            INavigationRightsCache navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);

            List<MetadataInstance> metadataInstances = _metadataInstanceService.GetByIdsFromDataBase(metadataIds, true);
            foreach (MetadataInstance instance in metadataInstances)
            {
                if (!this.CheckNavigationRights(navigationRights, instance))
                    continue;

                // Guards against the same id appearing twice in the loaded list, which would
                // otherwise make Dictionary.Add throw.
                if (!metadataLabels.ContainsKey(instance.Id.Value))
                {
                    if (!metadataIdsWithAccess.Contains(instance.Id.Value))
                        metadataIdsWithAccess.Add(instance.Id.Value);

                    string metadataInstanceLabel = instance.GetMainLabel(null);
                    string metadataTypeLabel = "";

                    if (!metadataTypeCache.ContainsKey(instance.MetadataTypeId.Value))
                    {
                        metadataTypeLabel = instance.MetadataType.GetLabel();
                        metadataTypeCache.Add(instance.MetadataTypeId.Value, metadataTypeLabel);
                    }
                    else
                    {
                        metadataTypeLabel = metadataTypeCache[instance.MetadataTypeId.Value];
                    }
                    metadataLabels.Add(instance.Id.Value
                        , new ImpactAnalysisManagementLabelsForItemModel()
                        {
                            MetadataInstanceId = instance.Id.Value
                            ,
                            MetadataInstanceMainLabel = metadataInstanceLabel
                            ,
                            MetadataTypeId = instance.MetadataTypeId.Value
                            ,
                            MetadataTypeMainLabel = metadataTypeLabel
                        });
                }
            }
        }

        /// <summary>
        /// Grants read access when a read-enabled right exists for the metadata's domain and type,
        /// held by a role the user has selected. Example: the rights are (role 1, domain D, type T)
        /// and (role 2, domain D, type U), and the selected roles are {2}. The active role is 2,
        /// but its right is for type U, not T, so the result is false.
        /// </summary>
        private bool CheckNavigationRights(INavigationRightsCache navigationRights, MetadataInstance metadata)
        {
            // First narrows every right of the user to read-enabled entries in the metadata's own
            // domain.
            List<DomainRoleMetadataRights> domainReadRights = navigationRights.AllUserDomainRoleMetadataRights
                .Where(
                    drmr =>
                        //If right for the same domain
                        drmr.DomainId == metadata.GetDomainId()
                        //Some roles defines Read right
                        && drmr.AllowRead
                )
                .ToList();
            IEnumerable<long> selectedRoleIds = NavigationContextManager.SelectedRoleIds;
            // Keeps the roles among those domain rights that the user has currently selected;
            // roles the user holds but has not selected do not count.
            IEnumerable<long> activeRoleForMetadataDomain = domainReadRights
                .Where(
                    drmr =>
                        //For roles that belong to user selected roles
                        selectedRoleIds.Contains(drmr.RoleId.Value)
                )
                .Select(drmr => drmr.RoleId.Value)
                .Distinct()
                ;
            // The final match also requires the metadata type to equal the instance's type, so a
            // read right in the right domain for another type does not grant access.
            return
                domainReadRights
                .Any(
                    drmr =>
                        activeRoleForMetadataDomain.Contains(drmr.RoleId.Value)
                        //For the same metadata type
                        && drmr.MetadataTypeId == metadata.MetadataTypeId
                        //Check that Read right is defined
                        && drmr.AllowRead
                );
        }
    }
}
