/*
 * Serves the administration pages for workflow transitions. It builds the Kendo grid rows for a
 * workflow's transitions, with start and end state labels. It also builds the shared partial view
 * used to create or edit a transition, listing the workflow's states and the actions of the
 * "Delete" category only. Create, update and delete requests go to the transitions management
 * service, whose result enum is turned into success or error user notifications. Both form
 * builders rely on GetFilteredActions to hide delete actions that do not fit the workflow's
 * metadata-type links.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Workflows;
using Action = CalreVik.BLL.Core.Entities.Workflows.Action;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Workflows.TransitionsManagement;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.Workflows;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Administration.Controllers.Workflows
{
    /// <summary>
    /// Routed under the Administration area, so URLs and view lookups resolve inside that area.
    /// </summary>
    [Area("Administration")]
    public class TransitionController : CalreVikControllerBase
    {
        private readonly ITransitionService _transitionService;
        private readonly IStateService _stateService;
        private readonly IWorkflowService _workflowService;

        private readonly IActionService _actionService;

        private readonly IActionCategoryService _actionCategoryService;

        private readonly ITransitionActionService _transitionActionService;

        /// <summary>
        /// Within this controller, this is the only injected service that writes: it upserts and
        /// deletes transitions and reports the outcome as a result enum. Every other service here
        /// is used only for lookups.
        /// </summary>
        private readonly ITransitionsManagementService _transitionsManagementService;

        private readonly ITransitionsStartStateService _transitionsStartStateService;

        /// <summary>
        /// Consulted only by GetFilteredActions, to decide which delete actions apply to a
        /// workflow.
        /// </summary>
        private readonly IMetadataTypesWorkflowService _metadataTypesWorkflowService;
        
        public TransitionController(ITransitionService transitionService, 
            IStateService stateService,IWorkflowService workflowService,
            IActionService actionService, IActionCategoryService actionCategoryService, 
            ITransitionActionService transitionActionService,
            ITransitionsManagementService transitionsManagementService,
            ITransitionsStartStateService transitionsStartStateService,
            IMetadataTypesWorkflowService metadataTypesWorkflowService)
        {
            _transitionService = transitionService;
            _stateService = stateService;
            _workflowService = workflowService;
            _actionService = actionService;
            _actionCategoryService = actionCategoryService;
            _transitionActionService = transitionActionService;
            _transitionsManagementService = transitionsManagementService;
            _transitionsStartStateService = transitionsStartStateService;
            _metadataTypesWorkflowService = metadataTypesWorkflowService;
        }

        /// <summary>
        /// Builds one grid row per transition of the workflow. Each start-state link triggers its
        /// own state lookup, so the number of calls grows with transitions times links. Links whose
        /// state is no longer found are silently skipped.
        /// </summary>
        public IActionResult GetTransitionByWorkflow(long workflowId, [DataSourceRequest] DataSourceRequest request)
        {
            var models = new List<TransitionViewModel>();

            var transitions = _transitionService.GetByWorkflowId(workflowId);

            foreach (var transition in transitions)
            {
                var model = new TransitionViewModel();
                // Transition Id is nullable and is read with Value, so transitions returned here
                // are expected to carry an Id.
                var startStates = _transitionsStartStateService.GetByTransitionId(transition.Id.Value);

                foreach (var item in startStates)
                {
                    var state = _stateService.GetById(item.StateId.Value);

                    if (state != null)
                        model.StartStates.Add(state.GetLabel());
                }

                var arrivalState = transition.ArrivalState;
                // A transition without an arrival state keeps the model's default EndState.
                if (arrivalState != null)
                    model.EndState = arrivalState.GetLabel();

                model.Load(transition);

                models.Add(model);
            }

            // Paging, sorting and filtering from the grid request are applied in memory, to the
            // complete list built above.
            return Json(models.ToDataSourceResult(request));
        }

        /// <summary>
        /// Builds the empty creation form: every state of the workflow is listed unchecked, and no
        /// transition is loaded.
        /// </summary>
        public IActionResult TransitionCreate(long workflowId)
        {
            var workflow = _workflowService.GetById(workflowId,false,false,false);
            var model = new TransitionActionViewModel();
            model.WorkflowId = workflowId;
            var states = _stateService.GetByWorkflowId(workflow.Id.Value);
            foreach (var item in states)
            {
                var stateMode = new StateViewModel();
                stateMode.Load(item);
                model.States.Add(stateMode);
            }

            var actionCategories = _actionCategoryService.GetAll();
            var actions = GetFilteredActions(workflowId);

            // Only the category whose InternalName is "Delete" is added; all other categories are
            // dropped. For example, with categories Delete and Notify, only Delete reaches the
            // form, together with its filtered actions.
            foreach (var actionCategory in actionCategories)
            {
                if (actionCategory.InternalName == "Delete")
                {
                    var actionCatModel = new ActionCategoryViewModel();
                    actionCatModel.Load(actionCategory, actions.Where(a => a.ActionCategoryId == actionCategory.Id.Value));
                    model.ActionCategories.Add(actionCatModel);
                }
            }

            return PartialView("~/Areas/Administration/Views/WorkFlows/_TransitionAction.cshtml",model);
        }

        //retourne les actions disponibles en fonction du metadatatype du workflow
        private IEnumerable<Action> GetFilteredActions(long workflowId)
        {
            // Materialized because the list is enumerated twice by the All checks below. All
            // returns true on an empty list, so a workflow with no metadata-type links loses both
            // DeleteMetadata and DeleteAssociation.
            var mtworkflowList = _metadataTypesWorkflowService.GetByWorkflowId(workflowId).ToList();

            // The filters below chain lazily, and the query runs each time a caller enumerates it.
            // Example: links with MetadataTypeId 5 and a null AssociationDefinitionId keep
            // DeleteMetadata and drop DeleteAssociation.
            var actions = _actionService.GetAll();
            //si le workflow est general on retire les actions specifiques
            if (mtworkflowList.All(mtw => mtw.MetadataTypeId == null))
                actions = actions.Where(a => a.InternalName != "DeleteMetadata");
            
            if (mtworkflowList.All(mtw => mtw.AssociationDefinitionId == null))
                actions = actions.Where(a => a.InternalName != "DeleteAssociation");
            return actions;
        }

        [HttpGet]
        public IActionResult TransitionAction(long id)
        {
            // An unknown id returns the partial with an empty model instead of an error response.
            var model = new TransitionActionViewModel();
            var transition = _transitionService.GetById(id);

            if (transition == null)
                return PartialView("~/Areas/Administration/Views/WorkFlows/_TransitionAction.cshtml", model);

            model.Load(transition);

            var state = transition.ArrivalState;
            // The workflow id comes from the arrival state, so this path relies on ArrivalState
            // being set, unlike the grid method which tolerates null.
            model.WorkflowId = state.WorkflowId;

            var states = _stateService.GetByWorkflowId(state.WorkflowId);

            // Materialized because Any runs once per workflow state in the loop below.
            var selectedStartStates = _transitionsStartStateService.GetByTransitionId(transition.Id.Value).ToList();

            foreach (var item in states)
            {
                StateViewModel stateMode = new StateViewModel();
                stateMode.Load(item);
                // A state is pre-checked when any existing start-state link of this transition
                // references its id.
                stateMode.IsChecked = selectedStartStates.Any(a => item.Id == a.StateId);
                model.States.Add(stateMode);
            }

            // The existing action links are handed to the category model together with the
            // available actions.
            var transitionActions = _transitionActionService.GetByTransitionId(transition.Id.Value);
            
            var actionCategories = _actionCategoryService.GetAll();
            var actions = GetFilteredActions(state.WorkflowId);

            foreach (var actionCategory in actionCategories)
            {
                // Start transitions get no action category at all, so their form shows states
                // only.
                if (actionCategory.InternalName == "Delete" && transition.IsStart == false)
                {
                    var actionCatModel = new ActionCategoryViewModel();
                    actionCatModel.Load(actionCategory, actions.Where(a => a.ActionCategoryId == actionCategory.Id.Value), transitionActions);
                    model.ActionCategories.Add(actionCatModel);
                }
            }

            return PartialView("~/Areas/Administration/Views/WorkFlows/_TransitionAction.cshtml", model);
        }

        [HttpPost]
        public IActionResult TransitionAction(TransitionActionViewModel transitionActionViewModel)
        {
            // Flattens checked actions across all categories. Example: Delete with actions 1
            // checked and 2 unchecked, plus a category with action 3 checked, gives [1, 3].
            var selectedActionsId = transitionActionViewModel.ActionCategories.SelectMany(actionCat => actionCat.ActionModels.Where(action => action.IsChecked).Select(action => action.Id)).ToList();

            // The view model itself carries the transition's own fields, while start states,
            // actions and roles are passed as separate id lists.
            var serviceResult = _transitionsManagementService.UpsertTransition(transitionActionViewModel,
                transitionActionViewModel.StartStatesId.ToList(), selectedActionsId,
                transitionActionViewModel.RolesId.ToList());

            var userNotifications = new List<UserNotification>();

            UserNotification userNotification = null;
            // The notification text is the description attached to the enum value, whichever
            // branch follows.
            var message = serviceResult.TransitionsManagementServiceResultEnum.GetDescription();
            
            // AddSuccess and UpdateSuccess both count as success, for a new or an updated transition
            // respectively.
            if (serviceResult.TransitionsManagementServiceResultEnum == TransitionsManagementServiceResultEnum.AddSuccess
                || serviceResult.TransitionsManagementServiceResultEnum == TransitionsManagementServiceResultEnum.UpdateSuccess)
            {
                userNotification = new UserNotification("success", message);
            }

            // For failures, detail messages are appended as an HTML list, so the client must
            // render the message as HTML.
            if (serviceResult.TransitionsManagementServiceResultEnum == TransitionsManagementServiceResultEnum.AddError ||
                serviceResult.TransitionsManagementServiceResultEnum == TransitionsManagementServiceResultEnum.UpdateError ||
                serviceResult.TransitionsManagementServiceResultEnum == TransitionsManagementServiceResultEnum.AlreadyExist)
            {
                if (serviceResult.ErrorsDetails != null && serviceResult.ErrorsDetails.Any())
                {
                    message += " : " + serviceResult.ErrorsDetails.ToHtmlList();
                }

                userNotification = new UserNotification("error", message);
            }
            
            // A result value outside both groups leaves the notification null, and that null is
            // still added to the returned list.
            userNotifications.Add(userNotification);

            return Json(userNotifications);
        }

        /// <summary>
        /// Bulk delete: each id is sent separately and yields one notification, in input order. A
        /// DeleteError for one id does not stop the remaining ones.
        /// </summary>
        public IActionResult TransitionsDelete(List<long> transitionIds)
        {
            var userNotifications = new List<UserNotification>();

            foreach (var transitionId in transitionIds)
            {
                var serviceResult = _transitionsManagementService.DeleteTransition(transitionId);

                UserNotification userNotification = null;
                var message = serviceResult.TransitionsManagementServiceResultEnum.GetDescription();
                if (serviceResult.TransitionsManagementServiceResultEnum == TransitionsManagementServiceResultEnum.DeleteSuccess)
                {
                    userNotification = new UserNotification("success", message);
                }

                if (serviceResult.TransitionsManagementServiceResultEnum == TransitionsManagementServiceResultEnum.DeleteError)
                {
                    if (serviceResult.ErrorsDetails != null && serviceResult.ErrorsDetails.Any())
                    {
                        message += " : " + serviceResult.ErrorsDetails.ToHtmlList();
                    }
                    userNotification = new UserNotification("error", message);
                }

                userNotifications.Add(userNotification);
            }

            return Json(userNotifications);
        }

        /// <summary>
        /// Single delete from a form post. Instead of returning JSON, the notification is
        /// registered for the next page and the browser is redirected. WorkflowId is used only to
        /// build that redirect.
        /// </summary>
        public IActionResult TransitionDelete(long Id, long WorkflowId)
        {
            var serviceResult = _transitionsManagementService.DeleteTransition(Id);

            UserNotification userNotification = null;
            var message = serviceResult.TransitionsManagementServiceResultEnum.GetDescription();

            if (serviceResult.TransitionsManagementServiceResultEnum == TransitionsManagementServiceResultEnum.DeleteSuccess)
            {
                userNotification = new UserNotification("success", message);
            }

            if (serviceResult.TransitionsManagementServiceResultEnum == TransitionsManagementServiceResultEnum.DeleteError)
            {
                if (serviceResult.ErrorsDetails != null && serviceResult.ErrorsDetails.Any())
                {
                    message += " : " + serviceResult.ErrorsDetails.ToHtmlList();
                }
                userNotification = new UserNotification("error", message);
            }

            // The manager is resolved at call time rather than injected. The registered
            // notification must be in place before the redirect so the workflow page can show it.
            IUserNotificationManager notificationManager = GetService<IUserNotificationManager>();
            notificationManager.RegisterNotification(userNotification);

            return RedirectToAction("WorkflowAction", "Workflows", new { workflowId = WorkflowId });
        }
    }
}
