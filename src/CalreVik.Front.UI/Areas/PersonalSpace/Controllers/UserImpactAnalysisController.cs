/*
 * Serves the personal-space page listing impact analyses for the acting user, and the endpoint
 * that deletes them. The grid endpoint loads the user's analysis instances and batch-loads their
 * metadata instances and state colors. It keeps only rows whose metadata the user may access under
 * the selected roles and workflow-allowed states, and returns them newest first in Kendo
 * data-source form. Delete ids are re-checked against the same deletion rule that sets each row's
 * IsDeletable flag, and only then logically deleted.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Utilities;
using CalreVik.Contracts.Constants;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.PersonalSpace.Models.UserImpactAnalysis;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Controllers
{
    [Area("PersonalSpace")]
    public class UserImpactAnalysisController : CalreVikControllerBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        [RequireAuthentication]
        public IActionResult Index()
        {
            var viewModel = new UserImpactAnalysisViewModel(ContextAccessor)
            {
                MenuKey = "PersonalSpace_ImpactAnalysis",
                ActingUserFullName = UserHelper.GetFullName(NavigationContextManager.User)
            };
            viewModel.OnlyOneDomainAccess = UserHasAccesToOnlyOneDomain();
            return View(viewModel);
        }
        /// <summary>
        /// Rights, allowed states, selected roles and publish/delete permissions are read once
        /// before the loop and reused for every row.
        /// </summary>
        public IActionResult GetAllImpactAnalysesForUser([DataSourceRequest] DataSourceRequest request)
        {
            try
            {
                var userImpactAnalysisGridItemViewModels = new List<UserImpactAnalysisGridItemViewModel>();
                var userId = NavigationContextManager.UserId.GetValueOrThrow("unable to resolve active user");
                var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
                var stateAllowedByWorkflows = WorkflowEngine.GetAllowedState(NavigationContextManager.User).ToList();
                var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
                var hasRightToPublishIA = ImpactAnalysisManagementService.UserHasAccessToPublishImpactAnalysis(navigationRights);
                var hasRightToDeleteAnyIA = ImpactAnalysisManagementService.UserHasAccessToDeletePublishedImpactAnalysis(navigationRights);

                var userImpactAnalysesInstances = ImpactAnalysisManagementService.GetAllImpactAnalysisInstancesForUser(userId).ToList();
                // Loads every referenced metadata instance in one call instead of per row; the
                // lookup below, keyed by Id, serves each row.
                var relatedMetadataInstances = MetadataInstanceService.GetByIdsFromDataBase(userImpactAnalysesInstances.Select(i => i.MetadataInstanceId.Value), true);
                var relatedMetadataInstancesById = relatedMetadataInstances.ToDictionary(m => m.Id);
                var metadataInstancesStateIds = relatedMetadataInstances.Where(mi => mi.StateId.HasValue).Select(mi => mi.StateId.Value).Distinct().ToList();
                // Maps each distinct state id in use to that state's DisplayColor, which is handed
                // to the picture service per row.
                var relatedStatesById = StateService.GetByIds(metadataInstancesStateIds).ToDictionary(s => s.Id, (s) => s.DisplayColor);

                // Both dictionaries live outside the loop and go by ref into every row's loading
                // calls, so whatever those calls store persists across rows.
                var usersPictures = new Dictionary<long, string>();
                var metadataTypesPictures = new Dictionary<long, string>();
                foreach (var userImpactAnalysesInstance in userImpactAnalysesInstances)
                {
                    // An analysis whose metadata instance was not returned is logged and left out
                    // of the grid instead of failing the whole request.
                    if (!relatedMetadataInstancesById.TryGetValue(userImpactAnalysesInstance.MetadataInstanceId.Value, out var metadataInstance))
                    {
                        Logger.Warn($"Metadata instance with id {userImpactAnalysesInstance.MetadataInstanceId.Value} not found for impact analysis instance with id {userImpactAnalysesInstance.Id}");
                        continue;
                    }

                    var domainId = metadataInstance.GetDomainId();
                    // Keeps the rights entries that match this instance's domain and metadata type
                    // for one of the currently selected roles; for example, rights on the same
                    // type in another domain are dropped.
                    var domainRoleMetadataRights = navigationRights.AllUserDomainRoleMetadataRights
                        .Where(drmr => domainId == drmr.DomainId &&
                           selectedRoleIds.Contains(drmr.RoleId.Value) &&
                           metadataInstance.MetadataTypeId == drmr.MetadataTypeId)
                        .ToList();
                    // Rows the user may not access are skipped silently, so the grid can hold
                    // fewer rows than the user has analyses.
                    var userHasRigtFOrInstance = MetadataInstanceRightAccessService.UserHasRightAccess(NavigationContextManager.User, metadataInstance, domainRoleMetadataRights, stateAllowedByWorkflows);
                    if (userHasRigtFOrInstance)
                    {
                        var userImpactAnalysisGridItemViewModel = new UserImpactAnalysisGridItemViewModel();

                        userImpactAnalysisGridItemViewModel.Load(userImpactAnalysesInstance, UserService.GetById(userImpactAnalysesInstance.CreationUserId.Value), metadataInstance, UserPictureService, ref usersPictures);
                        // Uses the same rule as FilterImpactAnalysisWithUserDeletionRights, so the
                        // flag shown in the grid matches what the delete endpoint accepts.
                        userImpactAnalysisGridItemViewModel.IsDeletable = ImpactAnalysisManagementService.UserCanDeleteImpactAnalysisInstance(userImpactAnalysesInstance, userId, hasRightToPublishIA, hasRightToDeleteAnyIA);
                        MetadataInstancePictureService.LoadMetadataTypePictureForMetadataInstance(ref userImpactAnalysisGridItemViewModel, ref metadataTypesPictures, relatedStatesById, metadataInstance);

                        // Visualization history is read only for published analyses; unpublished
                        // rows keep the default count.
                        if (userImpactAnalysisGridItemViewModel.Published)
                        {
                            var visualizations = ImpactAnalysisVisualizationHistoryManagementService.GetAllVisualizationsForImpactAnalysis(userImpactAnalysesInstance);
                            userImpactAnalysisGridItemViewModel.VisualizationCount = visualizations.Count;
                        }

                        userImpactAnalysisGridItemViewModels.Add(userImpactAnalysisGridItemViewModel);
                    }
                }
                // Newest LastTime first is the default order; sorting, paging and filters in the
                // Kendo request are then applied by ToDataSourceResult.
                userImpactAnalysisGridItemViewModels = userImpactAnalysisGridItemViewModels.OrderByDescending(i => i.LastTime).ToList();

                return Json(userImpactAnalysisGridItemViewModels.ToDataSourceResult(request));
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error occurred while retrieving impact analyses for user");
                return null;
            }
        }
        
        /// <summary>
        /// Deletes only those requested analyses the acting user may delete; the others are dropped
        /// without being reported.
        /// </summary>
        public IActionResult ImpactAnalysisInstancesDelete(List<long> ids)
        {
            var impactAnalysis = ImpactAnalysisService.GetByIdsFromDataBase(ids);
            impactAnalysis = FilterImpactAnalysisWithUserDeletionRights(impactAnalysis);
            var deleteResult = ImpactAnalysisManagementService.LogicalDeleteList(impactAnalysis, NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"));
            // The delete outcome is translated through the UIPersonalSpaceUserImpactAnalysis label
            // group, keyed by the result's name, and its IsError flag becomes the notification
            // type.
            return new JsonResult(new
            {
                ImpactAnalysisInstanceId = deleteResult.ImpactAnalysisInstanceId,
                resultMessage = UITranslationProvider.GetLabel(nameof(TranslationsKeys.KeyedElementsGroups.UIPersonalSpaceUserImpactAnalysis), deleteResult.Result.ToString(), default),
                type = deleteResult.IsError ? "error" : "success"
            });
        }
        /// <summary>
        /// Evaluates the publish and delete-published rights once, then keeps each instance that
        /// UserCanDeleteImpactAnalysisInstance allows for the acting user.
        /// </summary>
        private List<ImpactAnalysisInstance> FilterImpactAnalysisWithUserDeletionRights(List<ImpactAnalysisInstance> impactAnalysisInstances)
        {
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            var publishImpactAnalysisRightForActingUser = ImpactAnalysisManagementService.UserHasAccessToPublishImpactAnalysis(navigationRights);
            var deletePublishedImpactAnalysisRightForActingUser = ImpactAnalysisManagementService.UserHasAccessToDeletePublishedImpactAnalysis(navigationRights);
            impactAnalysisInstances = impactAnalysisInstances.Where(ia => ImpactAnalysisManagementService.UserCanDeleteImpactAnalysisInstance(ia,
                NavigationContextManager.UserId.Value,
                publishImpactAnalysisRightForActingUser,
                deletePublishedImpactAnalysisRightForActingUser)).ToList();
            return impactAnalysisInstances;

        }
    }
}
