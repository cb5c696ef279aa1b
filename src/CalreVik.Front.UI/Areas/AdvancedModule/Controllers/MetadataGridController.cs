/*
 * Serves the advanced module's server-side grid of metadata items of a single type, plus moving
 * items to another domain. ShowTypeServer checks the type against the user's navigation rights,
 * then builds the page model. That model holds the states the user may see, a selector of the
 * domains where the type can be read, and the domains where it can be edited or deleted. The grid
 * then calls GetMetadataInstancesListServer. It builds list parameters limited to the active
 * domain, the active language and the user's reading roles, fetches the filtered rows, and flags
 * each row as deletable or transferable from the user's rights in that row's domain. The transfer
 * window lists target domains through GetDomainsTransferable and posts to
 * TransferSelectedMetadataToDomain.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Collections.MetadataInstances;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.BLL.Services.Meta.Structure;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CalreVik.Front.UI.CustomModelBinder;
using CalreVik.Framework.Extensions;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.Front.UI.Areas.AdvancedModule.Models.Metadata;
using CalreVik.DAL.Criteria;
using CalreVik.Framework;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.Front.BLL.Security.UserMetadataRights;
using CalreVik.Front.BLL.Notification;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Controllers
{
    [Area("AdvancedModule")]
    [LicenceRequirement(LicenceModuleCode.A)]
    [FeatureRequirement("FunctionalityAccess_AdvancedModule")]
    public class MetadataGridController:CalreVikControllerBase
    {
        #region Logger

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #endregion


        #region Constructor

        public MetadataGridController()
        {
        }

        #endregion


        #region Actions

        /// <summary>
        /// Content of the grid page's window that asks whether the grid's options are saved for the active domain or for all.
        /// </summary>
        [RequireAuthentication]
        public IActionResult ConfirmSaveUserGridOption()
        {
            // The window model carries the active domain's id and its label, read with a null
            // argument.
            return PartialView("_ConfirmSaveUserGridOptionWindow", new SaveUserGridOptionViewModel
            {
                DomainId = NavigationContextManager.ActiveDomain.Id,
                DomainLabel = NavigationContextManager.ActiveDomain.GetLabel(null)
            });
        }

        /// <summary>
        /// Content of the grid page's window that asks for the domain the ticked items are transferred to.
        /// </summary>
        [RequireAuthentication]
        public IActionResult ConfirmTransferDomain(long metadataId)
        {
            return PartialView("_ConfirmTransferDomainWindow", new TransferDomainViewModel { MetadataTypeId = metadataId });
        }

        /// <summary>
        /// Builds the grid page for metadata type id. The rest of the page model is built only if
        /// the type is among the user's current metadata type rights; otherwise the user is sent to
        /// the rights error page.
        /// </summary>
        [RequireAuthentication]
       
        public IActionResult ShowTypeServer(long id)
        {
            // These navigation rights back both the access check and the per-domain rights read
            // further down.
            INavigationRightsCache navigationRightsCache = ActiveUserRightsProvider.GetNavigationRights();

            if (!navigationRightsCache.CurrentMetadataTypeRights.Contains(id))
            {
                return LocalRedirect("/Errors/RightError");
            }
            // The area, controller and action labels name this action, and action tracking is
            // switched on with "Advanced Module" as its context.
            MetadataListViewModel viewModel = new MetadataListViewModel(ContextAccessor)
            {
                AreaLabel = "AdvancedModule",
                ControllerLabel = "MetadataGrid",
                ActionLabel = "ShowTypeServer",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext="Advanced Module"
            };

            // The menu key comes from the menu that the type's menu entry points to, so the page
            // can mark its place in the navigation.
            MetadataType metadataType = MetadataTypeService.GetById(id);
            MetadataTypeMenu metadataTypeMenu = MetadataTypeMenuService.GetByMetadataTypeId(id);
            viewModel.MenuKey = MenuService.GetById(metadataTypeMenu.MenuId).InternalName;

            // The grid's columns come from the type's structure as seen through the roles active
            // in the current domain.
            MetadataStructure metadataStructure = MetadataStructureWithRightsService.GetGridStructureForType(metadataType, NavigationContextManager.ActiveRoleIdsForCurrentDomain);

            // Whether the type has an enabled workflow is passed to the model's Load below.
            bool workflowEnabled = MetadataTypesWorkflowService.DoesMetadataTypeHaveEnabledWorkflow(id);
            
            List<long> allowedStates = WorkflowEngine.GetAllowedState(NavigationContextManager.User).ToList();
            List<State> possibleStates = StateService.GetAllPossibleStateForMetadataType(id);

            // Only states the workflow engine allows for the user become filter options. With
            // possible states 1, 2 and 3 and allowed states {2, 3, 8}, the options are states 2
            // and 3, with Values "2" and "3".
            viewModel.States = possibleStates.Where(s => allowedStates.Contains(s.Id.GetValueOrThrow())).Select(s => new SelectListItem() { Text = s.GetLabel(), Value = s.Id.ToString() }).ToList();
            // The type's rights per domain give the domains shown in the selector, the transfer targets and the deletion rights.
            var typeRights = navigationRightsCache.AllUserDomainRoleMetadataRights.Where(r => r.MetadataTypeId == id).ToList();
            // The selector lists each domain where the type can be read once, and is given the
            // active domain's id.
            viewModel.DomainSelector = new DomainSelectorViewModel();
            viewModel.DomainSelector.LoadDomains(DomainService.GetByIds(typeRights.Where(r => r.AllowRead).Select(r => r.DomainId.Value).Distinct().ToList()), NavigationContextManager.ActiveDomain.Id.Value);
            // Distinct keeps each domain once even when several rights entries grant the same
            // domain.
            viewModel.Load(metadataStructure,
                workflowEnabled,
                NavigationContextManager.ActiveDomain,
                navigationRightsCache,
                typeRights.Where(r => r.AllowEdition).Select(r => r.DomainId.Value).Distinct().ToList(),
                typeRights.Where(r => r.AllowDelete).Select(r => r.DomainId.Value).Distinct().ToList(),
                FieldRightsService,
                ValueListChoicesManagementService,
                MetadataTypeManagementService);
            
            // The page is rendered with the "MetadataInstanceListServer" view whatever the action
            // name.
            return View("MetadataInstanceListServer", viewModel);
        }

        #region All Json Return Action
        /// <summary>
        /// Returns one page of grid rows as JSON, for the grid's server-side data requests. The
        /// rows are filtered by the grid's filterDTO and limited to the active domain and the
        /// user's reading roles.
        /// </summary>
        public IActionResult GetMetadataInstancesListServer(long metadataTypeId, [ModelBinder(typeof(LongArrayModelBinder))] List<long> domainIds, FilterDTO filterDTO)
        {
            long id = metadataTypeId;
            // The parameters scope the query to the active domain, the active language and the
            // roles that may read there, before the grid's filter is applied.
            MetadataInstanceListParameters parameters= GenerateParametersForStoredProcedure(id, filterDTO);

            MetadataInstancesList MetadataInstancesList =
                MetadataInstanceService.GetFilteredAndSortedMetadataList(parameters);

            // Turns the rows into row models and adds each row's delete and transfer flags.
            List<MetadataInstanceListGridServerViewModel> viewModels = LoadingViewModelsForResult(MetadataInstancesList, id); 

            // count is taken from NumberOfResults on the list, not from the number of row models
            // in Results.
            return Json(new { Results = viewModels, count=MetadataInstancesList.NumberOfResults});
            
        }

        /// <summary>
        /// The domains, other than the active one, where the user may edit items of the type.
        /// </summary>
        public IActionResult GetDomainsTransferable(long metadataTypeId, string text)
        {
            // Keeps the domains where some rights entry lets the user edit this type, skipping the
            // active domain, with each domain listed once.
            var domainIds = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights
                .Where(r => r.MetadataTypeId == metadataTypeId && r.AllowEdition && r.DomainId != NavigationContextManager.ActiveDomain.Id)
                .Select(r => r.DomainId.Value).Distinct().ToList();
            var domains = DomainService.GetByIds(domainIds).Select(d => new SelectListItem { Text = d.GetLabel(), Value = d.Id.ToString() }).ToList();

            // The match ignores case and finds the text anywhere in the label, so "est" keeps both
            // "West Region" and "Estates". Empty or null text keeps every domain.
            if (!string.IsNullOrEmpty(text))
                domains = domains.Where(d => d.Text.ToLower().Contains(text.ToLower())).ToList();

            return Json(domains);
        }

        /// <summary>
        /// Moves the items with the posted ids into domain domainId, recorded against the current
        /// user. It returns a single notification: "success" when the result is TransferSuccess,
        /// "error" for any other result.
        /// </summary>
        [HttpPost]
        public IActionResult TransferSelectedMetadataToDomain(List<long> metadataIds, long domainId)
        {
            var domain = DomainService.GetById(domainId);
            var result = MetadataDomainTransferManagementService.TransferMetadataToGivenDomain(
                MetadataInstanceService.GetByIdsFromDataBase(metadataIds), domain, NavigationContextManager.UserId.Value);

            // The message is the result's description text, with the target domain's label put in
            // place of {0}.
            var notification = new UserNotification(result == MetadataInstanceResultEnum.TransferSuccess ? "success" : "error",
                string.Format(result.GetDescription(), domain.GetLabel()));

            return Json(new { Notifications = new List<UserNotification> { notification } });
        }


        
        #endregion

        #endregion

        #region Methods

        #region PreparingResults
        /// <summary>
        /// Builds one grid row model per data row, passing along the type's rich multiline text
        /// fields so each row can handle them.
        /// </summary>
        private List<MetadataInstanceListGridServerViewModel> LoadingViewModelsForResult(MetadataInstancesList dataTable, long metadataTypeId)
        {
            List<MetadataInstanceListGridServerViewModel> viewModels = new();
            List<Field> richMultilineTextFields = FieldService.GetAllForMetadataType(MetadataTypeService.GetById(metadataTypeId)).Where(f => f.DataType.Is("RichMultilineText")).ToList();
            // A row is deleted or transferred where the user's selected roles may delete or edit items of the type in the row's domain.
            var userMetadataRightsService = GetService<IUserMetadataRightsService>();
            // The delete and edit rights are fetched once, before the loop, and are not queried
            // again for each row.
            var deletionDomainIds = userMetadataRightsService.GetUserMetadataTypeRights(UserMetadataRightsAccessEnum.Delete, new List<long> { metadataTypeId }).Select(r => r.DomainId).ToList();
            var editionDomainIds = userMetadataRightsService.GetUserMetadataTypeRights(UserMetadataRightsAccessEnum.Edition, new List<long> { metadataTypeId }).Select(r => r.DomainId).ToList();
            foreach (DataRow row in dataTable.Results)
            {
                MetadataInstanceListGridServerViewModel viewModel = new MetadataInstanceListGridServerViewModel();
                viewModel.Load(row, metadataTypeId, richMultilineTextFields);
                // A row's flags depend only on its domain. With delete rights in domain {4} and
                // edit rights in domains {4, 6}, a row in domain 6 can be transferred but not
                // deleted, and a row in domain 4 allows both.
                viewModel.IsDeletable = deletionDomainIds.Contains(viewModel.DomainId);
                viewModel.IsTransferable = editionDomainIds.Contains(viewModel.DomainId);
                viewModels.Add(viewModel);
            }
            return viewModels;
        }
        
        /// <summary>
        /// Maps each predefined list field's internal name to the labels of its choices in the
        /// given domains, joined with commas. A field "Priority" with choices High and Low gives
        /// "Priority" → "High,Low". A null or empty domain list returns null rather than an empty
        /// map.
        /// </summary>
        private Dictionary<string, string> GetAllValuesForPredefinedList(List<Field> fields, List<long> domainIds)
        {
            if (domainIds == null || domainIds.Count == 0)
            {
                return null;
            }
            Dictionary<string, string> predefinedListValues = new();

            // Fields are matched on the id of the "PredefinedList" data type, which is looked up
            // once before the loop.
            DataType predefinedListType = DataTypeService.GetByName("PredefinedList");
            
            List<Field> predefinedListFields = fields.Where(f => f.DataTypeId == predefinedListType.Id).ToList();

            foreach (var field in predefinedListFields)
            {
                var listValues = ValueListChoicesManagementService.GetAllValueListChoicesForFieldAndDomain(field.Id.Value, domainIds);
                var concatenatedValues = string.Join(',', listValues.Select(c => c.GetLabel()));
                // Dictionary.Add throws ArgumentException if two fields share an internal name.
                predefinedListValues.Add(field.InternalName, concatenatedValues);
            }

            return predefinedListValues;
        }
        #endregion

        #region Load parameters

        /// <summary>
        /// Limits the list query to metadata type id, the active domain and the active language. It
        /// throws with the given message if the domain or language has no id.
        /// </summary>
        private MetadataInstanceListParameters GenerateParametersForStoredProcedure(long id, FilterDTO filterDTO)
        {
            long domainId = NavigationContextManager.ActiveDomain.Id.GetValueOrThrow(
                    $"Unable to retrieve the ID of the navigation domain");

            // The roles kept are those with read rights in the active domain that are also active
            // for the user there. With read rights through roles {2, 5, 5, 9} and active roles {5,
            // 9, 11}, roleIds is {5, 9}; Intersect also removes the repeated 5.
            var roleIds = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights
                    .Where(drmr => drmr.AllowRead && drmr.DomainId == domainId)
                    .Select(drmr => drmr.RoleId
                        .GetValueOrThrow())
                    .Intersect(
                        NavigationContextManager.ActiveRoleIdsForCurrentDomain)
                    .ToList();
            // A single security filter is built, pairing the active domain with those roles. If no
            // role qualifies, it carries an empty role list.
            MetadataInstanceListParameters parameters =
                new MetadataInstanceListParameters(DomainService, LanguageService)
                {
                    MetadataTypeId = id,
                    LanguageId = NavigationContextManager.ActiveLanguageId.GetValueOrThrow(
                    $"Unable to retrieve the ID of the navigation language"),
                    SecurityFilters = new List<SecurityFilter> { new SecurityFilter { DomainId = domainId, RoleIds = roleIds } }
                };
            // The grid's filter values are applied last, on top of the type, language and security
            // settings.
            parameters.LoadGridParameters( filterDTO);
            return parameters;
        }
               
        #endregion

        #endregion

    }
}
