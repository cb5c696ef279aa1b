/*
 * Serves the recycle bin page for deleted metadata instances and the JSON calls behind its grid.
 * Index builds the page model, GetMetadata lists deleted instances the user may see as a Kendo
 * grid result, and RestoreMetadata brings selected instances back and reports the outcome as
 * notifications. GetMetadata also stores the distinct labels of five grid columns in session, and
 * the filter-choice actions only read those keys back. A filter dropdown therefore returns an
 * empty list until GetMetadata has run in the same session, and afterwards it reflects the last
 * list that was loaded.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.RecycleBin;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Portal;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Organization.Models.RecycleBin;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Organization.Controllers
{
    /// <summary>
    /// Every action is gated at class level by the Management_RecycleBin feature requirement; Index
    /// additionally carries RequireAuthentication.
    /// </summary>
    [Area("Organization")]
    [FeatureRequirement("Management_RecycleBin")]
    public class RecycleBinController : CalreVikControllerBase
    {
        private readonly IApplicationFeatureService _applicationFeatureService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IDomainService _domainService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IMetadataTypePictureService _metadataTypePictureService;
        private readonly IStateService _stateService;
        private readonly IUserService _userService;
        private readonly IMetadataCategoryService _metadataCategoryService;
        private readonly IDeletionService _deletionService;
        private readonly IDeleteTypeService _deleteTypeService;
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;
        private readonly IMetadataInstanceManagementService _metadataInstanceManagementService;
        private readonly IPortalMenuCalculationService _portalMenuCalculationService;
        private readonly IAssociationInstanceManagementService _associationInstanceManagementService;
        private readonly IMetadataInstanceHierarchyService _metadataInstanceHierarchyService;
        private readonly IMetadataTypeManagementService _metadataTypeManagementService;
        /// <summary>
        /// Shared by all controller instances and written to only from the catch block in
        /// RestoreMetadata.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// All dependencies arrive through constructor injection and are stored as given, without
        /// null checks.
        /// </summary>
        public RecycleBinController(IApplicationFeatureService applicationFeatureService,
            IMetadataTypeService metadataTypeService,
            IDomainService domainService,
            IMetadataInstanceService metadataInstanceService,
            IMetadataTypePictureService metadataTypePictureService,
            IStateService stateService,
            IUserService userService,
            IMetadataCategoryService metadataCategoryService,
            IDeletionService deletionService,
            IDeleteTypeService deleteTypeService,
            IApplicationSettingHelperService applicationSettingHelperService,
            IMetadataInstanceManagementService metadataInstanceManagementService,
            IPortalMenuCalculationService portalMenuCalculationService,
            IAssociationInstanceManagementService associationInstanceManagementService,
            IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
            IMetadataTypeManagementService metadataTypeManagementService)
        {
            _applicationFeatureService = applicationFeatureService;
            _metadataTypeService = metadataTypeService;
            _domainService = domainService;
            _metadataInstanceService = metadataInstanceService;
            _metadataTypePictureService = metadataTypePictureService;
            _stateService = stateService;
            _userService = userService;
            _metadataCategoryService = metadataCategoryService;
            _deletionService = deletionService;
            _deleteTypeService = deleteTypeService;
            _applicationSettingHelperService = applicationSettingHelperService;
            _metadataInstanceManagementService = metadataInstanceManagementService;
            _portalMenuCalculationService = portalMenuCalculationService;
            _associationInstanceManagementService = associationInstanceManagementService;
            _metadataInstanceHierarchyService = metadataInstanceHierarchyService;
            _metadataTypeManagementService = metadataTypeManagementService;
        }

        #region Index

        [RequireAuthentication]
        public IActionResult Index()
        {

            var userRights = ActiveUserRightsProvider.GetNavigationRights(false);

            var viewModel = new RecycleBinViewModel(ContextAccessor);

            // The feature is looked up by internal name and its Id is read directly, so the lookup
            // must return a feature.
            var restoreMetadataApplicationFeature = _applicationFeatureService.GetByInternalName("FunctionalityAccess_RestoreMetadata");

            // True if the user holds the restore feature in any domain at all; whether a given row
            // can actually be restored is decided per domain in GetMetadata through IsRestorable.
            viewModel.UserHasRestoreMetadataRight = userRights.UserDomainRoleApplicationFeature.Any(draf => draf.ApplicationFeatureId == restoreMetadataApplicationFeature.Id);

            return View(viewModel);
        }

        /// <summary>
        /// Returns the confirmation window markup only; no model is passed to the partial.
        /// </summary>
        public IActionResult ConfirmRestoreMetadata()
        {
            return PartialView("_ConfirmRestoreMetadataWindow");
        }

        /// <summary>
        /// Every outcome, including an exception, ends in the same JSON shape with a notifications
        /// list, so the client always receives an object to display rather than an error status.
        /// </summary>
        [HttpPut]
        public JsonResult RestoreMetadata(List<long> metadataIds, bool restoreDescendants)
        {
            var notifications = new List<UserNotification>();

            try
            {
                // Reading Value throws when no user is set; being inside the try, that surfaces as
                // the generic error notification.
                long connectedUserId = NavigationContextManager.UserId.Value;

                var metadataListToRestore = _metadataInstanceService.GetByIdsFromDataBase(metadataIds, false);

                if (restoreDescendants)
                {
                    // Replaces the selected instances with a list that also holds their
                    // descendants, so everything in that list is passed to the restore below.
                    metadataListToRestore = _metadataInstanceHierarchyService.GetAllMetadataToRestoreWithDescending(metadataListToRestore);
                }

                // Built before the restore so the association restore receives each instance's
                // deletion id as loaded. ToDictionary throws on a repeated id, which would end in
                // the catch block.
                var dicDeletions = metadataListToRestore.ToDictionary(m => m.Id.Value, m => m.DeletionId);

                var metadataInstanceResults = _metadataInstanceManagementService.RestoreMetadata(metadataListToRestore, connectedUserId);

                // Only results for ids the user picked are reported. Example: picking A with
                // descendants B and C restores all three, but the notifications mention A alone.
                var resultsToDisplayAfterRestore = metadataInstanceResults.Where(r => metadataIds.Contains(r.MetadataInstanceId.Value)).ToList();

                var successResultsAfterRestore = resultsToDisplayAfterRestore.Where(r => r.Result == MetadataInstanceResultEnum.RestoreSuccess).ToList();
                if (successResultsAfterRestore.Any())
                {
                    // All entries here share RestoreSuccess, so the first one's description serves
                    // as the header for the whole group.
                    var notificationHeader = successResultsAfterRestore.First().Result.GetDescription();
                    // Names are joined with a bare comma, e.g. "Alpha,Beta".
                    var notificationBody = string.Join(",", successResultsAfterRestore.Select(r => r.MetadataInstanceName));

                    var restoreSuccessNotification = new UserNotification("success", notificationHeader, notificationBody);
                    notifications.Add(restoreSuccessNotification);
                }

                // Errors are chosen by OnError, not by a single result value. Results of different
                // kinds share one notification whose header comes from the first error only, and a
                // result that is neither success nor error is not reported.
                var metadataInstanceRestoreErrors = resultsToDisplayAfterRestore.Where(r => r.OnError).ToList();
                if (metadataInstanceRestoreErrors.Any())
                {
                    var notificationHeader = metadataInstanceRestoreErrors.First().Result.GetDescription();
                    var notificationBody = string.Join(",", metadataInstanceRestoreErrors.Select(r => r.MetadataInstanceName));

                    var errorNotification = new UserNotification("error", notificationHeader, notificationBody);
                    notifications.Add(errorNotification);
                }

                //restore associations for metadataInstance
                _associationInstanceManagementService.RestoreAssociationsForMetadataInstances(dicDeletions, connectedUserId);

                // Types are taken from every instance submitted for restore, descendants included,
                // not only the successful ones, and each type is passed once.
                var restoredMdtIds = metadataListToRestore.Select(mi => mi.MetadataTypeId.Value).Distinct().ToList();
                _portalMenuCalculationService.ApplyChangeForTypes(restoredMdtIds);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occured while restoring metadata");

                // This notification is filled through property setters with a translated message
                // and no header, unlike the success and error ones above.
                var notification = new UserNotification();
                notification.Type = "error";
                notification.Message = UITranslationProvider.GetLabel("UI.AdvancedModule.MetadataInstanceAction", "restoreGlobalError");

                notifications.Add(notification);

            }

            return Json(new { notifications });
        }

        /// <summary>
        /// The whole visible list is built in memory; ToDataSourceResult then applies the grid
        /// request's paging, sorting and filtering to it.
        /// </summary>
        public JsonResult GetMetadata([DataSourceRequest] DataSourceRequest request)
        {
            var metadataList = new List<MetadataForRecycleBinViewModel>();

            var userRights = ActiveUserRightsProvider.GetNavigationRights(false);
            // Read rights below are checked only through the roles currently selected in the
            // navigation context, not every role the user has.
            var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();


            var recycleBinHistoryDays = _applicationSettingHelperService.GetDefaultRecycleBinHistoryDays();

            // History window example: with a setting of 30 days, only instances deleted since
            // local now minus 30 days are loaded.
            var metadataInstances = _metadataInstanceService.GetAllDeletedFromDate(DateTime.Now.AddDays(-recycleBinHistoryDays));


            var metadataInstanceTypeIds = metadataInstances.Select(m => m.MetadataTypeId.Value).Distinct().ToList();
            var metadatatypes = _metadataTypeService.GetByIds(metadataInstanceTypeIds);
            // Keys are cast to long? so they can be looked up with either the nullable type ids on
            // instances or plain long values.
            var dicMetadataTypes = metadatatypes.ToDictionary(x => (long?)x.Id, x => x);
            // One picture lookup per distinct type rather than one per deleted instance.
            var dicMetadataTypesPictures = dicMetadataTypes.ToDictionary(x => (long?)x.Key, x => _metadataTypePictureService.GetPictureFor(x.Value, true));
            var dicMetadataCategories = _metadataCategoryService.GetAll().ToDictionary(x => x.Id, x => x);

            // Instances without a state are left out here, so dicStates is only indexed below
            // after checking StateId.
            var stateIds = metadataInstances.Where(m => m.StateId.HasValue).Select(x => x.StateId.Value).Distinct().ToList();
            var dicStates = _stateService.GetByIds(stateIds).ToDictionary(x => x.Id, x => x);
            var dicDomains = _domainService.GetAll().ToDictionary(x => x.Id, x => x);

            // Domain ids where the user holds the recycle bin feature; a domain group missing from
            // this list is hidden entirely.
            var rightsMetadataRecycleBin = GetAllowedDomainIdsForApplicationFeature(userRights, "Management_RecycleBin");
            // Domain ids where the user holds the restore feature; used only for IsRestorable.
            var rightsMetadataRestore = GetAllowedDomainIdsForApplicationFeature(userRights, "FunctionalityAccess_RestoreMetadata");

            // Reading DeletionId.Value requires every loaded deleted instance to carry a deletion
            // id.
            var deletionIds = metadataInstances.Select(m => m.DeletionId.Value).Distinct().ToList();
            var deletionInstances = _deletionService.GetByIds(deletionIds);
            var dicDeleteTypes = _deleteTypeService.GetAll().ToDictionary(t => t.Id, t => t);
            // Maps each deletion id straight to its delete type, so a row needs one lookup for
            // both InternalName and label. A deletion whose type id is unknown makes the indexer
            // throw.
            var dicDeletions = deletionInstances.ToDictionary(d => d.Id, d => dicDeleteTypes[d.DeleteTypeId]);

            // Grouping by type, then by domain, lets the label, category and rights checks run
            // once per group instead of once per instance.
            foreach (var metadataInstance in metadataInstances.GroupBy(m => m.MetadataTypeId))
            {
                var metadataTypeId = metadataInstance.First().MetadataTypeId.Value;
                var type = dicMetadataTypes[metadataTypeId];
                var typeLabel = type.GetLabel();

                var category = dicMetadataCategories[type.MetadataCategoryId];
                var categoryLabel = category.GetLabel();


                // Instances are grouped by the domain id from GetDomainId, which may be null.
                foreach (var g in metadataInstance.GroupBy(m => m.GetDomainId()))
                {
                    var domainId = g.First().GetDomainId();

                    // A group is skipped when its domain is null, not among the loaded domains, or
                    // outside the recycle bin feature domains. Example: with the feature in
                    // domains 1 and 2, a group in domain 3 never appears.
                    if (domainId.HasValue && dicDomains.ContainsKey(domainId) && rightsMetadataRecycleBin.Contains(domainId.Value))
                    {
                        // The user must also be allowed to read this type in this domain through
                        // one of the selected roles; otherwise the whole group stays hidden.
                        if (userRights.AllUserDomainRoleMetadataRights.Any(drmr => drmr.MetadataTypeId == metadataTypeId && drmr.DomainId == domainId && selectedRoles.Contains(drmr.RoleId.Value) && drmr.AllowRead))
                        {
                            var domainLabel = dicDomains[domainId].GetLabel();

                            // Restore needs both the restore feature in this domain and creation
                            // rights on the type there. It is computed once and shared by every
                            // row of the group.
                            var allowRestore = rightsMetadataRestore.Contains(domainId.Value) && _metadataTypeManagementService.CheckCreationRightsForMetadataType(type, userRights, selectedRoles, new List<long> { domainId.Value });

                            foreach (var m in g)
                            {
                                // One user lookup runs per row, even when the same user deleted
                                // many instances.
                                var userInfo = _userService.GetById(m.DeleteUserId.Value);

                                var metadataTypeLabelForTooltip = type.GetLabel();

                                if (m.StateId != null)
                                {
                                    // Adds the state label in parentheses, e.g. "Contract
                                    // (Draft)", only when the instance has a state.
                                    metadataTypeLabelForTooltip = metadataTypeLabelForTooltip + $" ({dicStates[m.StateId].GetLabel()})";
                                }


                                // The state colour is left null for instances without a state. The
                                // type colour, picture and category come from the group-level
                                // lookups above.
                                var viewModel = new MetadataForRecycleBinViewModel()
                                {
                                    MetadataTypeId = type.Id.Value,
                                    MetadataTypeColor = type.Color,
                                    MetadataTypeLabel = typeLabel,
                                    MetadataTypePicture = dicMetadataTypesPictures[type.Id],
                                    MetadataCategoryId = category.Id.Value,
                                    MetadataCategoryLabel = categoryLabel,
                                    MetadataStateColor = (m.StateId == null) ? null : dicStates[m.StateId].DisplayColor,
                                    MetadataMainLabel = m.GetMainLabel(),
                                    DeleteTime = m.DeleteTime.Value,
                                    DeletedUserId = m.DeleteUserId.Value,
                                    DeleteUserFullName = userInfo.FullName,
                                    DomainId = domainId.Value,
                                    DomainLabel = domainLabel,
                                    MetadataId = m.Id.Value,
                                    DeleteType = dicDeletions[m.DeletionId.Value].InternalName,
                                    DeleteTypeLabel = dicDeletions[m.DeletionId.Value].GetLabel(),
                                    MetadataTypeTooltip = metadataTypeLabelForTooltip,
                                    IsRestorable = allowRestore
                                };

                                metadataList.Add(viewModel);
                            }
                        }
                    }
                }
            }

            // The session lists are built from the filtered rows, so dropdowns offer only values
            // the user can see. Each call overwrites them.
            List<string> metadataTypeLabels = metadataList.Select(m => m.MetadataTypeLabel).Distinct().ToList();
            ContextAccessor.SetElementInSession(SessionKeys.RecycleBinMetadataTypeLabel, metadataTypeLabels);

            List<string> metadataTypeCategoryLabels = metadataList.Select(m => m.MetadataCategoryLabel).Distinct().ToList();
            ContextAccessor.SetElementInSession(SessionKeys.RecycleBinMetadataCategoryLabel, metadataTypeCategoryLabels);

            List<string> deleteTypeLabels = metadataList.Select(m => m.DeleteTypeLabel).Distinct().ToList();
            ContextAccessor.SetElementInSession(SessionKeys.RecycleBinDeleteTypeLabel, deleteTypeLabels);

            List<string> domainLabels = metadataList.Select(m => m.DomainLabel).Distinct().ToList();
            ContextAccessor.SetElementInSession(SessionKeys.RecycleBinDomainLabel, domainLabels);

            List<string> userFullNameLabel = metadataList.Select(m => m.DeleteUserFullName).Distinct().ToList();
            ContextAccessor.SetElementInSession(SessionKeys.RecycleBinDeleteUserFullName, userFullNameLabel);

            // Newest deletions come first unless the grid request carries its own sort, which is
            // applied afterwards.
            return Json(metadataList.OrderByDescending(m => m.DeleteTime).ToDataSourceResult(request));
        }

        /// <summary>
        /// Returns the distinct domain ids where the user holds the named feature. The feature must
        /// exist, and each matching right must carry a DomainId.
        /// </summary>
        private List<long> GetAllowedDomainIdsForApplicationFeature(INavigationRightsCache userRights, string applicationFeatureKey)
        {
            var applicationFeature = _applicationFeatureService.GetByInternalName(applicationFeatureKey);

            // The variable name refers to the recycle bin, but it holds the rights for whatever
            // feature key was passed in.
            var rightsMetadataRecycleBin = userRights.UserDomainRoleApplicationFeature.Where(draf => draf.ApplicationFeatureId == applicationFeature.Id);

            return rightsMetadataRecycleBin.Select(draf => draf.DomainId.Value).Distinct().ToList();

        }

        private IActionResult GetFilterChoicesForSessionKeys(string sessionKey)
        {
            // An empty list is returned when the key was never written, e.g. a filter opened
            // before the grid has loaded any data.
            if (!ContextAccessor.KeyExistsInSession(sessionKey))
            {
                return Json(new List<SelectListItem>());
            }

            List<string> filterChoices = ContextAccessor.GetElementInSession<List<string>>(sessionKey);

            // Each label serves as both value and text. The items are sorted by text with the
            // default string comparer, since the session lists are stored unsorted.
            var kendoFilterChoices = filterChoices.Select(l => new SelectListItem()
            {
                Value = l,
                Text = l
            }).OrderBy(l => l.Text).ToList();

            return Json(kendoFilterChoices);
        }

        /// <summary>
        /// Each public filter action reads one of the five session keys that GetMetadata writes.
        /// </summary>
        public IActionResult GetMetadataTypeLabelFilterChoice()
        {
            return GetFilterChoicesForSessionKeys(SessionKeys.RecycleBinMetadataTypeLabel);
        }

        public IActionResult GetMetadataCategoryLabelFilterChoice()
        {
            return GetFilterChoicesForSessionKeys(SessionKeys.RecycleBinMetadataCategoryLabel);
        }

        public IActionResult GetDeleteTypeLabelFilterChoice()
        {
            return GetFilterChoicesForSessionKeys(SessionKeys.RecycleBinDeleteTypeLabel);
        }

        public IActionResult GetDomainLabelFilterChoice()
        {
            return GetFilterChoicesForSessionKeys(SessionKeys.RecycleBinDomainLabel);
        }

        /// <summary>
        /// Reads the list of full names of the users who deleted the listed instances.
        /// </summary>
        public IActionResult GetDeleteUserFullNameFilterChoice()
        {
            return GetFilterChoicesForSessionKeys(SessionKeys.RecycleBinDeleteUserFullName);
        }

        #endregion
    }
}
