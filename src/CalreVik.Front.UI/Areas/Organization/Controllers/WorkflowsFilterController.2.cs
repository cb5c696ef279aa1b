/*
 * Serves the workflow filter page of the organization area: a GET renders the page shell, and AJAX
 * endpoints fill its lists, grid and transition panel. WorkflowFilter and MetadataTypeFilter
 * return JSON option lists, each narrowed by the other list's selection. GetWorkflow builds the
 * next transitions of each state, and the POST MetadataInstancesByWorkflow feeds a Kendo grid with
 * instances whose current state belongs to the chosen workflow. ChangeTransitionMetadataInstance
 * runs the picked transitions and reports the results. Every endpoint reads the user, selected
 * roles or active domain from NavigationContextManager and trims results by user rights or
 * licensing visibility.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Areas.Common.Models.Workflows;
using CalreVik.Front.UI.Areas.Organization.Models.Workflows;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Mvc;
using MoreLinq;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using System;
using Notification = CalreVik.Front.BLL.Notification;


namespace CalreVik.Front.UI.Areas.Organization.Controllers
{
	/// <summary>
	/// Controller  for WorkflowsFilter page
	/// </summary>
	[Area("Organization")]
	[FeatureRequirement("Management_WorkflowManagement")]
	public class WorkflowsFilterController : CalreVikControllerBase
	{
		#region ctor

		private readonly IWorkflowService _workflowService;
		private readonly IMetadataTypesWorkflowService _metadataTypesWorkflowService;
		private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
		private readonly IMetadataTypeService _metadataTypeService;
		private readonly IMetadataTypePictureService _metadataTypePictureService;
		private readonly IWorkflowEngine _workflowEngine;
		private readonly IMetadataInstanceService _metadataInstanceService;
		private readonly IMetadataTypeManagementService _metadataTypeManagementService;
		private readonly IRoleRightWorkflowTransitionService _roleRightWorkflowTransitionService;

		/// <summary>
		/// All dependencies are injected and stored unchanged; no action keeps state between
		/// requests.
		/// </summary>
		public WorkflowsFilterController(IWorkflowService workflowService, IMetadataTypesWorkflowService metadataTypesWorkflowService, IMetadataInstanceSearchService metadataInstanceSearchService, IMetadataTypeService metadataTypeService, IMetadataTypePictureService metadataTypePictureService, IWorkflowEngine workflowEngine, IMetadataInstanceService metadataInstanceService, IMetadataTypeManagementService metadataTypeManagementService, IRoleRightWorkflowTransitionService roleRightWorkflowTransitionService)
		{
			_workflowService = workflowService;
			_metadataTypesWorkflowService = metadataTypesWorkflowService;
			_metadataInstanceSearchService = metadataInstanceSearchService;
			_metadataTypeService = metadataTypeService;
			_metadataTypePictureService = metadataTypePictureService;
			_workflowEngine = workflowEngine;
			_metadataInstanceService = metadataInstanceService;
			_metadataTypeManagementService = metadataTypeManagementService;
			_roleRightWorkflowTransitionService = roleRightWorkflowTransitionService;
		}

		#endregion ctor

		#region Navigation

		/// <summary>
		/// redirect to the workflow filter page
		/// </summary>
		public IActionResult Index()
		{
			// Passes no route values, so the request lands on the parameterless GET overload.
			return RedirectToAction(nameof(MetadataInstancesByWorkflow));
		}

		/// <summary>
		/// show the workflow filter page
		/// </summary>
		[HttpGet]
		[RequireAuthentication]
		public IActionResult MetadataInstancesByWorkflow()
		{
			// Turns on the help and profile buttons, and records action tracking under the
			// "Management" context.
			var model = new CalreVikViewModelBase
			{
				AreaLabel = "Organization",
				ControllerLabel = "WorkflowsFilter",
				ActionLabel = "MetadataInstancesByWorkflow",
				DisplayingHelp = true,
				DisplayingUserProfileButton = true,
				ActiveActionTracking = true,
				ActionTrackingContext = "Management"
			};

			// The view is named by full path because it sits under Views/Workflows, so the default
			// lookup for this controller would not find it.
			return View("~/Areas/Organization/Views/Workflows/WorkflowsFilter.cshtml", model);
		}

		/// <summary>
		/// Data source of the Kendo grid; if the workflow id does not resolve, the grid gets an
		/// empty result.
		/// </summary>
		[HttpPost]
		public IActionResult MetadataInstancesByWorkflow(long workflowId, List<long> metadataTypesId, [DataSourceRequest] DataSourceRequest request)
		{
			List<MetadataInstanceByWorkflowModel> result = new List<MetadataInstanceByWorkflowModel>();

			var selectedDomain = this.NavigationContextManager?.ActiveDomain;

			// These state ids go into the right filter, so the search only returns instances that
			// sit in a state the user can take a transition from.
			var allowedStatesId = _workflowEngine.GetAllowedStatesWithExecutableTransition(this.NavigationContextManager.User, false);

			// Limits the search to the active domain only.
			var metadataRightFilter = new MetadataRightFilter(
				domains: selectedDomain.SingleItemAsEnumerable(),
				stateIds: allowedStatesId);

			var workflow = _workflowService.GetById(workflowId, true, false, true);

			List<long?> allowedMetadataType;

			if (workflow != null)
			{
				var rights = this.ActiveUserRightsProvider.GetNavigationRights(false);
				// Metadata type ids on which the user holds any domain-role right, with duplicates
				// removed.
				allowedMetadataType = rights.AllUserDomainRoleMetadataRights.Select(drmr => drmr.MetadataTypeId).Distinct().ToList();

				List<long> metadataTypesIds = new List<long>();

				// An empty selection means every metadata type linked to the workflow.
				if (!metadataTypesId.Any())
				{
					metadataTypesId = workflow.MetadataTypesWorkflows.Select(mtw => mtw.MetadataTypeId.Value).Distinct().ToList();
				}

				// Keeps types that are linked to the workflow, readable by the user and selected.
				// Example: linked {1,2,3}, rights {2,3,5}, selection empty gives {1,2,3}, so the
				// result is {2,3}.
				metadataTypesIds = workflow.MetadataTypesWorkflows.Where(mtw => allowedMetadataType.Contains(mtw.MetadataTypeId.Value) && metadataTypesId.Contains(mtw.MetadataTypeId.Value)).Select(mtw => mtw.MetadataTypeId.Value).Distinct().ToList();

				foreach (var metadataTypeId in metadataTypesIds)
				{
					var metadataInstances = new List<MetadataInstance>();

					var metadataType = _metadataTypeService.GetById(metadataTypeId);

					if (metadataType != null)
					{
						// Instances without a state are dropped because the state check below
						// reads StateId.Value.
						var metadataTypeInstances = _metadataInstanceSearchService
							.GetAllForMetadataType(metadataType, metadataRightFilter)
							.Where(e => e.StateId != null);

						metadataInstances.AddRange(metadataTypeInstances);
					}

					foreach (var metadataInstance in metadataInstances)
					{
						// A metadata type can be linked to several workflows, so only instances
						// whose current state is one of this workflow's states are shown.
						if (workflow.States.Any(s => metadataInstance.StateId.Value == s.Id.Value))
						{
							var metadataInstanceByWorkflowModel = new MetadataInstanceByWorkflowModel(_metadataTypePictureService);
							metadataInstanceByWorkflowModel.Load(metadataInstance);

							result.Add(metadataInstanceByWorkflowModel);
						}
					}
				}
			}

			// Sorted by label first, then paged, sorted and filtered by the Kendo request.
			return Json(result.OrderBy(data => data.MetadataInstanceLabel).ToDataSourceResult(request));
		}

		/// <summary>
		/// For each requested workflow, builds its states with the transitions the user may trigger
		/// from each one.
		/// </summary>
		[HttpPost]
		public IActionResult GetWorkflow(List<long> workflowsId)
		{
			var model = new List<WorkFlowResultFilter>();

			// An empty selection is filled in place with every enabled workflow.
			if (!workflowsId.Any())
			{
				_workflowService.GetAllWithoutDisabled().ForEach(w => workflowsId.Add(w.Id.Value));
			}

			// A lazy projection, so it is enumerated again on each Contains call below.
			var visibleMetadataTypeIds = _metadataTypeManagementService.GetAllVisibleForLicensing().Select(m => m.Id);

			var roleIds = this.NavigationContextManager.SelectedRoleIds.ToList();

			// Only transitions granted to the currently selected roles may be offered.
			var allowedTransitionIds = _roleRightWorkflowTransitionService.GetByRoleIds(roleIds).Select(rrwt => rrwt.TransitionId).ToList();

			foreach (var workflowId in workflowsId)
			{
				var workflow = _workflowService.GetById(workflowId, true, false, true);

				if (workflow != null)
				{
					var metadataTypeWorkflows = _metadataTypesWorkflowService.GetByWorkflowId(workflow.Id.Value);

					// A workflow is skipped entirely unless at least one of its metadata types is
					// visible under licensing.
					if (metadataTypeWorkflows.Select(mtw => mtw.MetadataTypeId).Any(id => visibleMetadataTypeIds.Contains(id)))
					{
						List<TransitionNextMetadataInstanceByWorkflows> transitionNextInstances = new List<TransitionNextMetadataInstanceByWorkflows>();

						foreach (var state in workflow.States)
						{
							TransitionNextMetadataInstanceByWorkflows transitionNextInstance = new TransitionNextMetadataInstanceByWorkflows();
							List<TransitionNextModel> transitionNextModels = new List<TransitionNextModel>();
							// Transitions the engine allows from this state for the user,
							// intersected with the role-granted ids. A state with none still gets
							// an entry, with an empty list.
							var transitions = _workflowEngine.GetNextTransitions(state.Id.Value, this.NavigationContextManager.User)
								.Where(t => allowedTransitionIds.Contains(t.Id));

							if (transitions != null)
							{
								// Each option holds the transition id as a string value and its
								// label as text.
								transitions.ForEach(t => transitionNextModels.Add(new TransitionNextModel() { Value = t.Id.Value.ToString(), Text = t.GetLabel() }));
							}

							transitionNextInstance.Load(state, transitionNextModels);

							transitionNextInstances.Add(transitionNextInstance);
						}

						var workFlowResultFilter = new WorkFlowResultFilter();
						workFlowResultFilter.Load(workflow);

						workFlowResultFilter.TransitionNextByStates.AddRange(transitionNextInstances);

						model.Add(workFlowResultFilter);
					}
				}
			}

			return PartialView("~/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml", model);
		}

		/// <summary>
		/// The bind prefix matches form keys named "workflowsId[]", the form that array values are
		/// posted with.
		/// </summary>
		public IActionResult MetadataTypeFilter([Bind(Prefix = "workflowsId[]")] List<long> workflowsId)
		{
			List<MetadataTypeFilterModel> metadtaTypeModels = new List<MetadataTypeFilterModel>();

			List<MetadataTypesWorkflow> metadataTypesWorkflows = new List<MetadataTypesWorkflow>();

			var selectedRoles = this.NavigationContextManager.SelectedRoleIds;

			// Only read rights held through the roles selected right now count.
			var domainRoleMetadataRights = this.ActiveUserRightsProvider.GetNavigationRights(false).AllUserDomainRoleMetadataRights
																		.Where(drmr => drmr.AllowRead && selectedRoles.Contains(drmr.RoleId.Value));

			var readableMetadataTypeIds = domainRoleMetadataRights.Select(drmr => drmr.MetadataTypeId);

			// With no workflow selected, every link between a metadata type and a workflow is a
			// candidate.
			if (workflowsId.Any())
			{
				foreach (var workflowId in workflowsId)
				{
					metadataTypesWorkflows.AddRange(_metadataTypesWorkflowService.GetByWorkflowId(workflowId));
				}
			}
			else
			{
				metadataTypesWorkflows.AddRange(_metadataTypesWorkflowService.GetAll());
			}

			List<MetadataType> metadataTypes = new List<MetadataType>();

			if (metadataTypesWorkflows.Any())
			{
				metadataTypesWorkflows = metadataTypesWorkflows.Where(mtw => readableMetadataTypeIds.Contains(mtw.MetadataTypeId)).ToList();

				foreach (var metadataTypeWorkflow in metadataTypesWorkflows)
				{
					// A type linked to several workflows is loaded once. For example, links (wf1,
					// type 4) and (wf2, type 4) yield type 4 a single time.
					if (!metadataTypes.Any(t => t.Id.Value == metadataTypeWorkflow.MetadataTypeId.Value))
					{
						metadataTypes.Add(_metadataTypeService.GetById(metadataTypeWorkflow.MetadataTypeId.Value));
					}
				}
			}

			foreach (var metadataType in metadataTypes)
			{
				MetadataTypeFilterModel metadataTypeFilterModel = new MetadataTypeFilterModel();
				metadataTypeFilterModel.Load(metadataType);

				metadtaTypeModels.Add(metadataTypeFilterModel);
			}

			// Options are returned sorted by display text.
			metadtaTypeModels = metadtaTypeModels.OrderBy(model => model.Text).ToList();

			return Json(metadtaTypeModels);
		}

		/// <summary>
		/// The mirror of MetadataTypeFilter: lists workflows for the selected metadata types, using
		/// the same bracketed bind prefix.
		/// </summary>
		public IActionResult WorkflowFilter([Bind(Prefix = "metadataTypesId[]")] List<long> metadataTypesId)
		{
			List<WorkflowsFilterModel> workflowModels = new List<WorkflowsFilterModel>();

			List<MetadataTypesWorkflow> metadataTypesWorkflows = new List<MetadataTypesWorkflow>();

			foreach (var metadataTypeId in metadataTypesId)
			{
				metadataTypesWorkflows.AddRange(_metadataTypesWorkflowService.GetByMetadataTypeId(metadataTypeId));
			}

			var visibleMetadataTypeIds = _metadataTypeManagementService.GetAllVisibleForLicensing().Select(m => m.Id);

			List<Workflow> workflows = new List<Workflow>();
			// With no links found, either because nothing was selected or because the selected
			// types have no workflow, every enabled workflow is offered.
			if (metadataTypesWorkflows.Any())
			{
				foreach (var metadataTypeWorkflow in metadataTypesWorkflows)
				{
					// Each workflow is added once, and only if it is enabled and not deleted.
					if (!workflows.Any(w => w.Id.Value == metadataTypeWorkflow.WorkflowId.Value))
					{
						var workflow = _workflowService.GetById(metadataTypeWorkflow.WorkflowId.Value, false, false, false);
						if (workflow.Enabled && !workflow.IsDeleted)
						{
							workflows.Add(workflow);
						}
					}
				}
			}
			else
			{
				workflows = _workflowService.GetAllWithoutDisabled().ToList();
			}

			foreach (var workflow in workflows)
			{
				var workflowTypeWorkflows = _metadataTypesWorkflowService.GetByWorkflowId(workflow.Id.Value);

				// Uses the same licensing visibility rule as GetWorkflow.
				if (workflowTypeWorkflows.Select(mtw => mtw.MetadataTypeId).Any(id => visibleMetadataTypeIds.Contains(id)))
				{
					WorkflowsFilterModel workflowModel = new WorkflowsFilterModel();
					workflowModel.Load(workflow);

					workflowModels.Add(workflowModel);
				}
			}

			workflowModels = workflowModels.OrderBy(model => model.Text).ToList();

			return Json(workflowModels);
		}

		#endregion Navigation

		#region transition

		/// <summary>
		/// Each entry pairs an instance id with a transition id. Transitions run one after another,
		/// and an id that does not resolve is skipped without any notification.
		/// </summary>
		public IActionResult ChangeTransitionMetadataInstance(List<MetadataChangeTransitionModel> changeTransitions)
		{
			var notifications = new List<Notification.UserNotification>();
			Notification.UserNotification notification = null;
			// Labels pile up as semicolon-ended text, for example "A;B;".
			string instanceSuccessFullyUpdate = string.Empty;
			string instanceUnsuccessfullyUpdate = string.Empty;

			foreach (var changeTransition in changeTransitions)
			{
				// The instance is loaded with its content before the engine runs the transition on
				// it.
				var metadataInstance = _metadataInstanceService.GetById(changeTransition.MetadataId, loadContent: true);

				if (metadataInstance != null)
				{
					var state = _workflowEngine.ExecuteTransition(changeTransition.TransitionId, metadataInstance, this.NavigationContextManager.User);

					// Success means the engine returned a state that has an Id; a null state or a
					// null Id counts as failure.
					if (state?.Id != null)
					{
						instanceSuccessFullyUpdate += $"{metadataInstance.GetMainLabel()};";
					}
					else
					{
						instanceUnsuccessfullyUpdate += $"{metadataInstance.GetMainLabel()};";
					}
				}
			}

			// At most one success and one error notification are built, each listing all affected
			// labels; an empty input returns an empty JSON array.
			if (!string.IsNullOrEmpty(instanceSuccessFullyUpdate))
			{
				notification = new Notification.UserNotification("success",
					this.UITranslationProvider.GetLabel("UI.Organization.Workflow", "changeTransitionInstanceSuccess"),
					instanceSuccessFullyUpdate);

				notifications.Add(notification);
			}

			if (!string.IsNullOrEmpty(instanceUnsuccessfullyUpdate))
			{
				notification = new Notification.UserNotification("error",
					this.UITranslationProvider.GetLabel("UI.Organization.Workflow", "changeTransitionInstanceError"),
					instanceUnsuccessfullyUpdate);

				notifications.Add(notification);
			}

			return Json(notifications);
		}

		#endregion transition
	}
}
