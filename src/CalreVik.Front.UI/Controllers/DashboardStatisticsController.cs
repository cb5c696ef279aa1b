/*
 * Serves a statistics dashboard for one metadata type. MetadataList checks that the user may read
 * the type under the active domains and selected roles. It then builds the page model from the
 * readable fields, their choice lists and, when a workflow is enabled, the states the user may
 * filter on. GetMetadataInstancesList returns grid rows as JSON: it narrows the domains to those
 * where a selected role can read the type, loads rows through the instance service, maps each row
 * to a view model, then blanks values of fields whose category the user cannot read in that row's
 * domain. Each rights check reads the navigation rights cache together with the navigation
 * context, so the results follow the current session's domains, roles and language.
 */
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Front.UI.Models.DashboardStatistics;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.Framework.Extensions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.BLL.Core.Collections.MetadataInstances;
using System.Collections.Generic;
using CalreVik.BLL.Services.Workflows;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;
using System.Linq;
using System.Data;
using CalreVik.BLL.Core.Entities.Domains;

namespace CalreVik.Front.UI.Controllers
{
    /// <summary>
    /// Each action takes the metadata type id as id, and every private helper reads the same rights
    /// cache, so page columns and grid values are filtered by the same category rules.
    /// </summary>
    public class DashboardStatisticsController : CalreVikControllerBase
    {
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetadataTypesWorkflowService _metadataTypesWorkflowService;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IFieldService _fieldService;
        private readonly IFieldCategoryService _fieldCategoryService;
        private readonly IStateService _stateService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IDomainService _domainService;
        private readonly IValueListChoicesManagementService _valueListChoicesManagementService;
        private readonly ILanguageService _languageService;

        public DashboardStatisticsController(IMetadataTypeService metadataTypeService, IMetadataTypesWorkflowService metadataTypesWorkflowService,
              IWorkflowEngine workflowEngine, IFieldService fieldService, IFieldCategoryService fieldCategoryService, IStateService stateService, IMetadataInstanceService metadataInstanceService, IDomainService domainService, IValueListChoicesManagementService valueListChoicesManagementService, ILanguageService languageService)
        {
            _metadataTypeService = metadataTypeService;
            _metadataTypesWorkflowService = metadataTypesWorkflowService;
            _workflowEngine = workflowEngine;
            _fieldService = fieldService;
            _fieldCategoryService = fieldCategoryService;
            _stateService = stateService;
            _metadataInstanceService = metadataInstanceService;
            _domainService = domainService;
            _valueListChoicesManagementService = valueListChoicesManagementService;
            _languageService = languageService;
        }

        [RequireAuthentication]
        public IActionResult MetadataList(long id)
        {
            INavigationRightsCache rightsCache = ActiveUserRightsProvider.GetNavigationRights();
            IEnumerable<long> roleIds = NavigationContextManager.SelectedRoleIds;
            IEnumerable<long> domainIds = NavigationContextManager.ActiveDomainsForPortal;
            // Access is granted if at least one rights entry allows read on this type for an
            // active domain paired with a selected role; the field category of that entry plays no
            // part at this stage.
            if (!rightsCache.AllUserDomainRoleMetadataRights.Any(drmr => drmr.AllowRead && drmr.MetadataTypeId == id && domainIds.Contains(drmr.DomainId!.Value) && roleIds.Contains(drmr.RoleId!.Value)))
            {
                return LocalRedirect("/Errors/RightError");
            }
            InformationListViewModel model = new InformationListViewModel(ContextAccessor) { AreaLabel = null, ControllerLabel = "DashboardStatistics", ActionLabel = "MetadataList", DisplayingHelp = true, DisplayingUserProfileButton = true };
            MetadataType metadataType = _metadataTypeService.GetById(id);
            // The same domain and role lists used for the access check decide which fields become
            // columns.
            LoadModel(model, metadataType, domainIds.ToList(), roleIds.ToList());
            model.HasActiveWorkflow = _metadataTypesWorkflowService.DoesMetadataTypeHaveEnabledWorkflow(id);
            if(model.HasActiveWorkflow)
            {
                // Only states that are both allowed to the user by the workflow engine and
                // possible for this type are offered; for example, allowed {4, 9} and possible {2,
                // 4} yield a single option for state 4.
                List<long> allowedStates = _workflowEngine.GetAllowedState(NavigationContextManager.User).ToList();
                List<State> allStates = _stateService.GetAllPossibleStateForMetadataType(id);
                model.States = allStates.Where(s => allowedStates.Contains(s.Id!.GetValueOrThrow())).Select(s => new SelectListItem
                {
                    Text = s.GetLabel(),
                    Value = s.Id.ToString()
                }).ToList();
            }
            // The model is rendered with the InformationList view, not a view named after this
            // action.
            return View("InformationList", model);
        }

        public IActionResult GetMetadataInstancesList(long id)
        {
            // Parameters come first because they fix which domains the query may return rows from.
            MetadataInstanceListForStatisticsParameters metadataInstanceListForStatisticsParameters = GenerateParametersForStoredProcedure(id);
            MetadataInstancesList metadataInstances = _metadataInstanceService.GetMetadataListForStatistics(metadataInstanceListForStatisticsParameters);
            // Rich multiline text fields are picked out so each row's Load can treat those columns
            // differently.
            List<Field> richMultilineTextFields = _fieldService.GetAllForMetadataType(_metadataTypeService.GetById(id)).Where(f => f.DataType.Is("RichMultilineText")).ToList();
            List<MetadataInstanceListGridServerViewModel> metadataInstanceListGridServerViewModelList = LoadingViewModelsForResult(metadataInstances, id, richMultilineTextFields);
            // Hiding runs after the view models are built because it overwrites their FieldRights
            // and FieldValues entries.
            HideForbiddenFieldValues(metadataInstanceListGridServerViewModelList, id);
            // total comes from the service's NumberOfResults rather than from the number of view
            // models in data.
            return Json(new { data = metadataInstanceListGridServerViewModelList, total = metadataInstances.NumberOfResults  }); 
        }

        /// <summary>
        /// For every row and every field of the type, records whether the field is visible. Fields
        /// in the category named Internal are always visible. A field with no category is visible
        /// only if a read right with no category exists for the row's domain. Any other field is
        /// visible only if its category has a read right in that same domain.
        /// </summary>
        private void HideForbiddenFieldValues(List<MetadataInstanceListGridServerViewModel> metadataInstances, long metadataTypeId)
        {
            MetadataType metadataType = _metadataTypeService.GetById(metadataTypeId);
            List<long> domainIds = NavigationContextManager.ActiveDomainsForPortal.ToList();
            List<long> roleIds = NavigationContextManager.SelectedRoleIds.ToList();
            INavigationRightsCache rightsCache = ActiveUserRightsProvider.GetNavigationRights();
            // This is a deferred query, so each Any call below scans the rights cache again.
            IEnumerable<DomainRoleMetadataRights> drmr = (from rights in rightsCache.AllUserDomainRoleMetadataRights where rights.MetadataTypeId == metadataTypeId && domainIds.Contains(rights.DomainId!.Value) && roleIds.Contains(rights.RoleId!.Value) && rights.AllowRead select rights);
            // This maps each field category to the distinct domains where the user holds read
            // rights for it under the active domains and selected roles. Rights with a null
            // FieldCategoryId are left out here and checked directly against the rights below.
            Dictionary<long?, List<long?>> domainsForCategoryWithRights = (from elem in drmr where elem.FieldCategoryId != null group elem by elem.FieldCategoryId into k select new { key = k.Key, values = k }).ToDictionary(k => k.key, drmr => drmr.values.Select(x => x.DomainId).Distinct().ToList());
            // Keyed by InternalName, so two fields of the type sharing an internal name make
            // ToDictionary throw.
            Dictionary<string, long?> fieldCategories = _fieldService.GetAllForMetadataType(metadataType).ToDictionary(k => k.InternalName, v => v.FieldCategoryId);
            long? internalId = _fieldCategoryService.GetByName("Internal").Id;
            foreach (MetadataInstanceListGridServerViewModel item in metadataInstances)
            {
                foreach(string fieldInternalName in fieldCategories.Keys)
                {
                    long? categoryId = fieldCategories[fieldInternalName];
                    // Example: a field in category 7 with domainsForCategoryWithRights holding 7
                    // -> [1, 2] is hidden on a row from domain 3 and visible on a row from domain
                    // 2.
                    if(categoryId != internalId && (categoryId == null ? !drmr.Any(r => r.FieldCategoryId == null && r.DomainId == item.DomainId) : (!domainsForCategoryWithRights.ContainsKey(categoryId) || !domainsForCategoryWithRights[categoryId].Contains(item.DomainId))))
                    {
                        item.FieldRights[fieldInternalName] = false;
                        // Hidden values are replaced with an empty string so the value never
                        // reaches the JSON, while FieldRights tells the grid the cell is
                        // restricted.
                        item.FieldValues[fieldInternalName] = "";
                    } else
                    {
                        item.FieldRights[fieldInternalName] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one view model per DataRow, keeping the order of the service's results.
        /// </summary>
        private static List<MetadataInstanceListGridServerViewModel> LoadingViewModelsForResult(MetadataInstancesList dataTable, long metadataTypeId, List<Field> richMultilineTextFields)
        {
            List<MetadataInstanceListGridServerViewModel> modelsList = new List<MetadataInstanceListGridServerViewModel>();
            foreach (DataRow dataRow in dataTable.Results)
            {
                MetadataInstanceListGridServerViewModel metadataInstanceListGridServerViewModel = new MetadataInstanceListGridServerViewModel();
                metadataInstanceListGridServerViewModel.Load(dataRow, metadataTypeId, richMultilineTextFields);
                modelsList.Add(metadataInstanceListGridServerViewModel);
            }
            return modelsList;
        }

        /// <summary>
        /// Limits the query to domains that are both active in the portal and readable for this
        /// type by a selected role. Example: active domains {1, 2, 3} and rights in {2, 3, 5} give
        /// DomainIds {2, 3}.
        /// </summary>
        private MetadataInstanceListForStatisticsParameters GenerateParametersForStoredProcedure(long id)
        {
            IEnumerable<long> domainIds = NavigationContextManager.ActiveDomainsForPortal;
            IEnumerable<long> roleIds = NavigationContextManager.SelectedRoleIds;
            INavigationRightsCache rightsCache = ActiveUserRightsProvider.GetNavigationRights();
            // Rights are filtered here by role only, not by active domain; the intersection below
            // applies the domain limit.
            IEnumerable<long> roleDomainsMetadataRight = rightsCache.AllUserDomainRoleMetadataRights.Where(drmr => drmr.MetadataTypeId == id && drmr.AllowRead && roleIds.Contains(drmr.RoleId!.Value)).Select(drmr => drmr.DomainId!.Value).Distinct();

            // The language id must be set in the navigation context; otherwise GetValueOrThrow
            // raises an error with the given message.
            var dataSearchParams = new MetadataInstanceListForStatisticsParameters(_domainService, _languageService)
            {
                MetadataTypeId = id,
                LanguageId = NavigationContextManager.ActiveLanguageId.GetValueOrThrow("Unable to retrieve the ID of the navigation language"),
                DomainIds = domainIds.Intersect(roleDomainsMetadataRight).ToList()
            };
            return dataSearchParams;
        }
        
        /// <summary>
        /// Adds one column model per field the user may read, including Internal fields. Predefined
        /// lists and the DomainId field are given their possible values joined by the $_SEP_$
        /// separator.
        /// </summary>
        private void LoadModel(InformationListViewModel model, MetadataType metadataType, List<long> domainIds, List<long> roleIds)
        {
            model.MetadataType.Load(metadataType);
            INavigationRightsCache rightsCache = ActiveUserRightsProvider.GetNavigationRights();
            IEnumerable<DomainRoleMetadataRights> drdmr = rightsCache.AllUserDomainRoleMetadataRights.Where(drmr => drmr.MetadataTypeId == metadataType.Id && domainIds.Contains(drmr.DomainId!.Value) && roleIds.Contains(drmr.RoleId!.Value) && drmr.AllowRead == true);
            // If any matching right has a null FieldCategoryId, null is in this set, so fields
            // without a category are also included below.
            var fieldCategoryWithRightIds = drdmr.Select(drmr => drmr.FieldCategoryId).Distinct();
            long? internalFieldCategoryId = _fieldCategoryService.GetByName("Internal").Id;
            IEnumerable<Field> fields = _fieldService.GetAllForMetadataType(metadataType).Where(f => f.FieldCategoryId == internalFieldCategoryId || fieldCategoryWithRightIds.Contains(f.FieldCategoryId));
            foreach (Field field in fields)
            {
                FieldGridViewModel fieldGridViewModel = new FieldGridViewModel();
                fieldGridViewModel.Load(field);
                // The choice string is set only when the field and domains have at least one
                // choice; otherwise it keeps whatever Load left there.
                if (fieldGridViewModel.DataType == "PredefinedList")
                {
                    List<ValueListChoice> allPossibleValueListChoices = _valueListChoicesManagementService.GetAllValueListChoicesForFieldAndDomain(field.Id.GetValueOrThrow(), domainIds);
                    if (allPossibleValueListChoices.Any())
                    {
                        // Example: choices labelled Red and Blue produce Red$_SEP_$Blue.
                        fieldGridViewModel.AllPossibleValueListChoices = string.Join("$_SEP_$", allPossibleValueListChoices.Distinct().Select(vlc => vlc.GetLabel()));
                    }
                } else if(fieldGridViewModel.InternalName == "DomainId")
                {
                    IEnumerable<long> portalDomainIds = NavigationContextManager.ActiveDomainsForPortal;
                    // This makes one domain service lookup for each active domain.
                    fieldGridViewModel.AllPossibleValueListChoices = string.Join("$_SEP_$", portalDomainIds.Select(domainId => _domainService.GetById(domainId).GetLabel()));
                }
                model.Fields.Add(fieldGridViewModel);
            }
        }
    }
}
