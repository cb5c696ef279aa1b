/*
 * Backs a workflow filter screen in the Organization area, where a user picks workflows and
 * metadata types, views the metadata instances in those workflows' states, and pushes selected
 * instances through transitions. The GET action renders the page. MetadataTypeFilter and
 * WorkflowFilter narrow each other's choice lists through the MetadataTypesWorkflow links.
 * GetWorkflow renders workflow rows listing, per state, the transitions the selected roles may
 * run. The POST grid action returns a Kendo data source result plus label lists for client-side
 * filters, and ChangeTransitionMetadataInstance executes the chosen transitions and returns
 * notifications. Nothing is kept between requests: rights, roles and the user are read again from
 * the navigation context on each call.
 */
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Organization.Models.Workflows;
using CalreVik.Front.UI.Areas.Common.Models.Workflows;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using MoreLinq;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Workflows;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Organization.Controllers
{
    /// <summary>
    /// The feature attribute on the class covers every action below, while RequireAuthentication is
    /// placed only on the GET page action.
    /// </summary>
    [Area("Organization")]
    [FeatureRequirement("Management_WorkflowManagement")]
    public class WorkflowsFilterController : CalreVikControllerBase
    {
        /// <summary>
        /// Injected services, assigned once in the constructor and only read afterwards.
        /// </summary>
        private readonly IWorkflowService _workflowService;
        private readonly IMetadataTypesWorkflowService _metadataTypesWorkflowService;
        private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
        private readonly IMetadataTypePictureService _metadataTypePictureService;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IMetadataTypeManagementService _metadataTypeManagementService;
        private readonly IRoleRightWorkflowTransitionService _roleRightWorkflowTransitionService;

        public WorkflowsFilterController(IWorkflowService workflowService, IMetadataTypesWorkflowService metadataTypesWorkflowService, IMetadataInstanceSearchService metadataInstanceSearchService,
            IMetadataTypePictureService metadataTypePictureService, IWorkflowEngine workflowEngine, IMetadataInstanceService metadataInstanceService,
            IMetadataTypeManagementService metadataTypeManagementService, IRoleRightWorkflowTransitionService roleRightWorkflowTransitionService)
        {
            _workflowService = workflowService;
            _metadataTypesWorkflowService = metadataTypesWorkflowService;
            _metadataInstanceSearchService = metadataInstanceSearchService;
            _metadataTypePictureService = metadataTypePictureService;
            _workflowEngine = workflowEngine;
            _metadataInstanceService = metadataInstanceService;
            _metadataTypeManagementService = metadataTypeManagementService;
            _roleRightWorkflowTransitionService = roleRightWorkflowTransitionService;
        }

        #region Actions

        /// <summary>
        /// Sends the area's default route to the GET filter page.
        /// </summary>
        public IActionResult Index()
        {
            return RedirectToAction(nameof(MetadataInstancesByWorkflow));
        }

        /// <summary>
        /// Fills the view model with area, controller and action labels and turns on help, the
        /// profile button and action tracking under the Management context. The view sits in the
        /// Workflows folder, not a folder named after this controller, so its full path is given.
        /// </summary>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult MetadataInstancesByWorkflow()
        {
            CalreVikViewModelBase viewModel = new CalreVikViewModelBase(ContextAccessor)
            {
                AreaLabel = "Organization",
                ControllerLabel = "WorkflowsFilter",
                ActionLabel = "MetadataInstancesByWorkflow",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Management"
            };

            return View("~/Areas/Organization/Views/Workflows/WorkflowsFilter.cshtml", viewModel);
        }

        [HttpPost]
        public IActionResult MetadataInstancesByWorkflow(long workflowId, List<long> metadataTypesId, [DataSourceRequest] DataSourceRequest request)
        {
            // A post with no type ids can bind to null, and the Any and Where calls below need a
            // list.
            if (metadataTypesId == null)
            {
                metadataTypesId = new List<long>();
            }
            List<MetadataInstanceByWorkflowModel> data = new List<MetadataInstanceByWorkflowModel>();
            // Computed once per request and passed to each MetadataRightFilter built in the loop
            // below.
            var allowedStateIds = WorkflowEngine.GetAllowedStatesWithExecutableTransition(NavigationContextManager.User); //All allowed state for current user
            // Related entities are loaded because MetadataTypesWorkflows and States are read
            // below. An unknown id gives null, and the response is then an empty grid with empty
            // filter lists.
            Workflow wf = _workflowService.GetById(workflowId, withRelatedEntities: true);
            if (wf != null)
            {
                // Distinct ids of the metadata types linked to this workflow; each link is assumed
                // to carry a type id.
                List<long> workflowMetadataTypeIds = wf.MetadataTypesWorkflows
                   .Select(mtw => mtw.MetadataTypeId.Value)
                   .Distinct()
                   .ToList();

                //Checking if filter contains metadata type that correspond to this workflow
                if (!metadataTypesId.Any())
                {
                    // An empty filter means every type of the workflow; otherwise the filter is
                    // cut down to the workflow's types. Example: filter [3, 7] with workflow types
                    // [7, 9] leaves [7], and filter [3] leaves an empty list, so no type is
                    // searched and the grid is empty.
                    metadataTypesId = workflowMetadataTypeIds;
                }
                else
                {
                    //Filtering metadatatypeids with workfow metadata type ids
                    metadataTypesId = metadataTypesId.Where(id => workflowMetadataTypeIds.Contains(id)).ToList();
                }

                //Droits en lecture sur les types de metadonnées du workflow pour l'utilisateur courant
                var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
                // Deferred query over the read-allowed rights on the kept types; it is enumerated
                // again each time it is used, here and inside the loop.
                var userAllowedDomainRoleMetadataRights = navigationRights.AllUserDomainRoleMetadataRights
                    .Where(drmr => metadataTypesId.Contains(drmr.MetadataTypeId.Value) && drmr.AllowRead);

                // Only types with at least one read right survive, so a type the user cannot read
                // is never searched.
                var userReadableVisibleMetadataTypeIds =
                    userAllowedDomainRoleMetadataRights
                        .Select(drmr => drmr.MetadataTypeId.Value)
                        .Distinct()
                        .ToList();

                // A type-id list that holds no readable type makes this loop do nothing.
                var readableMetadataType = MetadataTypeService.GetByIds(userReadableVisibleMetadataTypeIds);

                //A partir du workflow, on recupere toutes les instances des types de métadonnées associés
                foreach (MetadataType metadataType in readableMetadataType)
                {
                    List<MetadataInstance> metadataInstances = new List<MetadataInstance>();
                    if (metadataType != null)
                    {

                        // Collects the distinct domain ids of the read-allowed rights on this type
                        // only; together with the allowed states they form the filter handed to
                        // the search.
                        var deniedDomainIds = userAllowedDomainRoleMetadataRights
                            .Where(drmr => drmr.MetadataTypeId == metadataType.Id)
                            .Select(drmr => drmr.DomainId.Value)
                            .Distinct();
                        var metadataRightFilter = new MetadataRightFilter(deniedDomainIds, allowedStateIds);
                        // Instances with no state are dropped, since they cannot match any
                        // workflow state.
                        var minstances = _metadataInstanceSearchService
                            .GetAllForMetadataType(metadataType, metadataRightFilter)
                            .Where(e => e.StateId != null);

                        metadataInstances.AddRange(minstances);
                    }

                    foreach (MetadataInstance metadataInstance in metadataInstances)
                    {
                        // Keeps only instances whose current state is one of this workflow's
                        // states; other instances of the same type are not shown.
                        if (wf.States.Any(s => metadataInstance.StateId == s.Id))
                        {
                            // The model takes the picture service at construction, and Load copies
                            // the instance's labels and ids into it.
                            MetadataInstanceByWorkflowModel model = new MetadataInstanceByWorkflowModel(_metadataTypePictureService);
                            model.Load(metadataInstance);
                            data.Add(model);
                        }
                    }
                }
            }

            #region Filtres

            // Sorted by domain label, then instance label. This is the order the grid gets when
            // its request carries no sort of its own.
            List<MetadataInstanceByWorkflowModel> resultData = data.OrderBy(data => data.DomainLabel).ThenBy(data => data.MetadataInstanceLabel).ToList();
            // Filter lists are built from the whole result, not from the requested page, so the
            // client filters offer every domain, type and state present in the data.
            List<long> domainIds = resultData.Select(m => m.DomainId).Distinct().ToList();
            List<CalreVik.BLL.Core.Entities.Domains.Domain> domains = DomainService.GetByIds(domainIds);
            List<long> metadatatyesIds = resultData.Select(m => m.MetadataTypeId).Distinct().ToList();
            List<MetadataType> metadataTypes = MetadataTypeService.GetByIds(metadatatyesIds);
            List<long> statesIds = resultData.Select(m => m.StateId).Distinct().ToList();
            List<State> states = StateService.GetByIds(statesIds);
            // Each list holds labels sorted alphabetically; the lowercase property names become
            // the JSON keys the client reads.
            var filters = new
            {
                domains = domains.Select(data => data.GetLabel()).OrderBy(label => label).ToList(),
                metadataTypes = metadataTypes.Select(m => m.GetLabel()).OrderBy(label => label).ToList(),
                state = states.Select(data => data.GetLabel()).OrderBy(label => label).ToList()
            };

            #endregion

            // Kendo applies the request's paging, sorting, filtering and grouping; Total counts
            // the rows before paging.
            DataSourceResult result = resultData.ToDataSourceResult(request);
            // The workflow id is echoed back with the grid data and the filter lists.
            return Json(new { Data = result.Data, Total = result.Total, workflowId = workflowId, filters = filters });

        }

        #endregion

        #region Ajax

        /// <summary>
        /// Returns a partial view with one row per requested workflow, each listing its states and
        /// the transitions the current roles may run from them.
        /// </summary>
        [HttpPost]
        public IActionResult GetWorkflow(List<long> workflowsId)
        {
            List<WorkFlowResultFilter> workflows = new List<WorkFlowResultFilter>();
            // If search of workflow is empty, we load all workflows
            if (!workflowsId.Any())
            {
                // An empty selection is filled in place with the ids of all workflows that are not
                // disabled.
                _workflowService.GetAllWithoutDisabled().ForEach(w => workflowsId.Add(w.Id.Value));
            }
            //Visible metadataType for licensing
            IEnumerable<long?> visibleMetadataTypeIds = _metadataTypeManagementService.GetAllVisibleForLicensing().Select(m => m.Id);

            // Transitions granted to the user's selected roles, materialised once and reused for
            // every state of every workflow.
            var roleIds = NavigationContextManager.SelectedRoleIds.ToList();
            var allowedTransitionIds = _roleRightWorkflowTransitionService
                .GetByRoleIds(roleIds)
                .Select(rrwt => rrwt.TransitionId)
                .ToList();
            // Each id is loaded separately; ids with no workflow are skipped.
            foreach (long id in workflowsId)
            {
                Workflow workflow = _workflowService.GetById(id, withRelatedEntities: true);
                if (workflow != null)
                {
                    // A workflow is listed only if at least one of its linked metadata types is
                    // among the types visible for licensing.
                    IEnumerable<MetadataTypesWorkflow> metadataTypesWorkflows = _metadataTypesWorkflowService.GetByWorkflowId(workflow.Id.Value);
                    // Check if workflow as metadataType(WorkflowsFilter Filter) and is visible (licensing)
                    if (metadataTypesWorkflows.Select(mtw => mtw.MetadataTypeId).Any(id => visibleMetadataTypeIds.Contains(id)))
                    {
                        List<TransitionNextMetadataInstanceByWorkflows> transitionsByState = new List<TransitionNextMetadataInstanceByWorkflows>();
                        foreach (State state in workflow.States)
                        {
                            TransitionNextMetadataInstanceByWorkflows transitions = new TransitionNextMetadataInstanceByWorkflows();
                            List<TransitionNextModel> transitionNextModels = new List<TransitionNextModel>();
                            // The engine's next transitions for this state and user are narrowed
                            // to those the roles allow. Example: engine gives 4, 5, 6 and roles
                            // allow 5, 6, 8, so 5 and 6 remain.
                            var transitionNexts = _workflowEngine.GetNextTransitions(state.Id.Value, NavigationContextManager.User).Where(t => allowedTransitionIds.Contains(t.Id));

                            if (transitionNexts != null)
                            {
                                transitionNexts.ForEach(t =>
                                {
                                    // Value is the transition id as text and Text its label, the
                                    // shape the state's choice list uses.
                                    transitionNextModels.Add(new TransitionNextModel()
                                    {
                                        Value = t.Id.Value.ToString(),
                                        Text = t.GetLabel()
                                    });
                                });
                            }
                            // A state with no allowed transition is still added, with an empty
                            // list.
                            transitions.Load(state, transitionNextModels);
                            transitionsByState.Add(transitions);
                        }
                        WorkFlowResultFilter model = new WorkFlowResultFilter();
                        model.Load(workflow);
                        model.TransitionNextByStates.AddRange(transitionsByState);
                        workflows.Add(model);
                    }

                }

            }

            // The partial view gets only the workflows that passed the licensing check.
            return PartialView("~/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml", workflows);

        }

        /// <summary>
        /// Returns, as JSON sorted by label, the metadata types linked to the given workflows that
        /// the user can read under the selected roles; the prefix matches values posted as
        /// workflowsId[].
        /// </summary>
        public IActionResult MetadataTypeFilter([Bind(Prefix = "workflowsId[]")] List<long> workflowsId)
        {
            List<MetadataTypeFilterModel> dataSource = new List<MetadataTypeFilterModel>();
            List<MetadataTypesWorkflow> metadataTypeWorkflows = new List<MetadataTypesWorkflow>();

            // Only rights that belong to the roles currently selected in the navigation context
            // count below.
            var selectedRoles = NavigationContextManager.SelectedRoleIds;

            // User Metadatatype accessibility 
            var userMetadataRights = ActiveUserRightsProvider
              .GetNavigationRights()
              .AllUserDomainRoleMetadataRights
              .Where(drmr => drmr.AllowRead && selectedRoles.Contains(drmr.RoleId.Value));
            // Deferred projection of the type ids the selected roles may read, checked once per
            // link below.
            var readableMetadataTypeIds = userMetadataRights.Select(drmr => drmr.MetadataTypeId);

            //If workflows are selected, we retrieve metadatatypes corresponding
            if (workflowsId.Any())
            {
                // A type linked to several selected workflows appears once per link here; repeats
                // are removed further down.
                foreach (long id in workflowsId)
                {
                    metadataTypeWorkflows.AddRange(_metadataTypesWorkflowService.GetByWorkflowId(id));
                }
            }
            //If not, we retrieve all metadataTypes from MetadataWorfklows
            else
            {
                // No workflow selected means every workflow-type link is considered.
                metadataTypeWorkflows.AddRange(_metadataTypesWorkflowService.GetAll());
            }

            List<MetadataType> metadataTypes = new List<MetadataType>();
            if (metadataTypeWorkflows.Any())
            {
                // Drops links to types the selected roles cannot read.
                metadataTypeWorkflows = metadataTypeWorkflows.Where(mtw => readableMetadataTypeIds.Contains(mtw.MetadataTypeId)).ToList();
                foreach (MetadataTypesWorkflow metadataTypeWorkflow in metadataTypeWorkflows)
                {
                    // Keeps the first link for each type, so each type is fetched and listed once.
                    if (!metadataTypes.Any(t => t.Id.Value == metadataTypeWorkflow.MetadataTypeId.Value))
                    {
                        // The cast selects the GetById declared on IDataReadService<MetadataType>.
                        metadataTypes.Add(((IDataReadService<MetadataType>)MetadataTypeService).GetById(metadataTypeWorkflow.MetadataTypeId.Value));
                    }
                }

            }
            foreach (MetadataType metadataType in metadataTypes)
            {
                MetadataTypeFilterModel model = new MetadataTypeFilterModel();
                model.Load(metadataType);
                dataSource.Add(model);
            }
            // Sorted by display text for the choice list.
            dataSource = dataSource.OrderBy(model => model.Text).ToList();
            return Json(dataSource);
        }

        /// <summary>
        /// Returns, as JSON sorted by label, the enabled, non-deleted workflows linked to the given
        /// metadata types, keeping only those with a type visible for licensing; the prefix matches
        /// values posted as metadataTypesId[].
        /// </summary>
        public IActionResult WorkflowFilter([Bind(Prefix = "metadataTypesId[]")] List<long> metadataTypesId)
        {
            List<WorkflowsFilterModel> dataSource = new List<WorkflowsFilterModel>();
            List<MetadataTypesWorkflow> workflowMetadataTypes = new List<MetadataTypesWorkflow>();

            //Recuperation des workflows associés aux types de métadonnées sélectionnés 
            foreach (long id in metadataTypesId)
            {
                // Gathers every workflow link of each selected type; a workflow shared by several
                // types appears more than once.
                workflowMetadataTypes.AddRange(_metadataTypesWorkflowService.GetByMetadataTypeId(id));
            }

            //Visible metadataType for licensing
            IEnumerable<long?> visibleMetadataTypeIds = _metadataTypeManagementService.GetAllVisibleForLicensing().Select(m => m.Id);
            // Holds each workflow once; filled either from the links or, when there are none, from
            // all non-disabled workflows.
            var workflows = new List<Workflow>();
            // If there is at least one metadatatype
            if (workflowMetadataTypes.Any())
            {
                //Removing duplicates
                foreach (var workflowMetadataType in workflowMetadataTypes)
                {
                    // Each workflow id is fetched only once, and it is kept only when enabled and
                    // not deleted.
                    if (!workflows.Any(w => w.Id.Value == workflowMetadataType.WorkflowId.Value))
                    {
                        var workflow = _workflowService.GetById(workflowMetadataType.WorkflowId.Value);
                        if (workflow.Enabled && !workflow.IsDeleted)
                            workflows.Add(workflow);
                    }
                }
            }
            // If metadata types are not defined we retrieve all workflows
            else
            {
                // Reached both when no type is selected and when the selected types have no
                // workflow link, so either case lists all non-disabled workflows.
                workflows = _workflowService.GetAllWithoutDisabled().ToList();
            }

            foreach (Workflow workflow in workflows)
            {
                IEnumerable<MetadataTypesWorkflow> metadataTypeWorkflows = _metadataTypesWorkflowService.GetByWorkflowId(workflow.Id.Value);
                // Same licensing check as in GetWorkflow: at least one linked type must be
                // visible.
                if (metadataTypeWorkflows.Select(mtw => mtw.MetadataTypeId).Any(id => visibleMetadataTypeIds.Contains(id)))
                {
                    WorkflowsFilterModel model = new WorkflowsFilterModel();
                    model.Load(workflow);
                    dataSource.Add(model);
                }
            }
            // Sorted by display text for the choice list.
            dataSource = dataSource.OrderBy(model => model.Text).ToList();
            return Json(dataSource);
        }

        /// <summary>
        /// Runs each requested transition on its metadata instance for the current user and returns
        /// JSON with at most two notifications: one listing the instances moved and one listing
        /// those that failed.
        /// </summary>
        public IActionResult ChangeTransitionMetadataInstance(List<MetadataChangeTransitionModel> changeTransitions)
        {
            List<UserNotification> notifications = new List<UserNotification>();
            UserNotification notification = null;
            // Instance labels are appended here, each followed by a semicolon.
            string transitionExecutedLabelSuccess = string.Empty;
            string transitionExecutedLabelError = string.Empty;

            foreach (var changeTransition in changeTransitions)
            {
                // An id that matches no instance is skipped and appears in neither notification.
                MetadataInstance metadataInstance = _metadataInstanceService.GetById(changeTransition.MetadataId);
                if (metadataInstance != null)
                {
                    // The engine takes a list of workflow-applicable items, so the single instance
                    // is wrapped in one. A returned state with an id counts as success.
                    State state = _workflowEngine.ExecuteTransition(changeTransition.TransitionId, new List<IWorkflowApplicable> { metadataInstance }, NavigationContextManager.User);
                    if (state != null && state.Id.HasValue)
                    {
                        transitionExecutedLabelSuccess += $"{metadataInstance.GetMainLabel()};";
                        // Skips the error append so each instance lands in one list only.
                        continue;
                    }
                    transitionExecutedLabelError += $"{metadataInstance.GetMainLabel()};";
                }
            }
            // Example: A moved and B failed gives a success notification with "A;" and an error
            // notification with "B;". An empty request list gives an empty JSON array.
            if (!string.IsNullOrEmpty(transitionExecutedLabelSuccess))
            {
                notification = new UserNotification("success", UITranslationProvider.GetLabel("UI.Organization.Workflow", "changeTransitionInstanceSuccess"), transitionExecutedLabelSuccess);
                notifications.Add(notification);
            }
            if (!string.IsNullOrEmpty(transitionExecutedLabelError))
            {
                // Same translation group as the success message, with the error key and the failed
                // labels.
                notification = new UserNotification("error", UITranslationProvider.GetLabel("UI.Organization.Workflow", "changeTransitionInstanceError"), transitionExecutedLabelError);
                notifications.Add(notification);
            }
            return Json(notifications);
        }
        #endregion
    }
}
