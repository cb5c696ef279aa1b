/*
 * MVC actions for workflow transitions on any workflow-applicable item; the factory picks the
 * matching service from TargetWorkflowEnum. ExecuteTransition runs one transition through the
 * workflow engine, then reloads the item to learn whether it still exists and which state it
 * reached, and returns a JSON result with notifications. GetStateAndTransitions lists the next
 * transitions of the current state only when one of the user's roles holding a transition right is
 * assigned in the metadata's domain. Both actions pass the event trigger's target operation to the
 * engine as a flag that reads "Delete".
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Workflows;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Common.Models.Workflows;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Services.Abstractions;


namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    [Area("Common")]
    public class WorkFlowTransitionAction : CalreVikControllerBase
    {
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IWorkflowApplicableFactory _workflowApplicableFactory;
        private readonly IRoleRightWorkflowTransitionService _rightWorkflowTransitionService;
        private readonly ITransitionService _transitionService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        public WorkFlowTransitionAction(IWorkflowEngine workflowEngine,
                                        IWorkflowApplicableFactory workflowApplicableFactory,
                                        IRoleRightWorkflowTransitionService rightWorkflowTransitionService,
                                        ITransitionService transitionService,
                                        IMetadataInstanceService metadataInstanceService)
        {
            _workflowEngine = workflowEngine;
            _workflowApplicableFactory = workflowApplicableFactory;
            _rightWorkflowTransitionService = rightWorkflowTransitionService;
            _transitionService = transitionService;
            _metadataInstanceService = metadataInstanceService;
        }

        /// <summary>
        /// Loads the item, executes the transition, and builds the follow-up transitions from the
        /// StateId on the copy loaded before execution. It returns an error result if no state came
        /// back, and otherwise reloads the item to report deletion or the state it reached.
        /// </summary>
        public IActionResult ExecuteTransition(long workflowApplicableId, long transitionId, TargetWorkflowEnum targetWorkflow, bool fromImpactAnalysis = false)
        {
            var workflowApplicableService = _workflowApplicableFactory.GetService(targetWorkflow);
            var result = new WorkflowTransitionActionResultModel();
            var workflowApplicableItem = workflowApplicableService.GetById(workflowApplicableId);
            bool stateIsFinal = workflowApplicableItem.State?.IsFinal ?? false;
            // The label is captured before the transition, so notifications can still name the
            // item if the transition deletes it.
            var notificationLabel = workflowApplicableItem?.GetMainLabel();
            var targetOperation = _workflowEngine.GetTargetOperationOfEventTrigger(workflowApplicableItem.EventTriggerId);
            // The engine takes a list of items, so a single-item list is passed. It returns the
            // new state or null.
            var newState = _workflowEngine.ExecuteTransition(transitionId, new List<CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes.IWorkflowApplicable> { workflowApplicableItem }, this.NavigationContextManager.User);

            if (workflowApplicableItem.StateId is not null)
            {
                // GetValueOrThrow throws with the given message if StateId is empty. The third
                // argument is true only when the target operation is "Delete".
                List<Transition> nextTransitions = _workflowEngine.GetNextTransitions(workflowApplicableItem.StateId.GetValueOrThrow("Unable to retrieve StateId"), NavigationContextManager.User, targetOperation == "Delete", true).ToList();
                result.Load(nextTransitions, newState, targetOperation);
            }

            var notificationManager = GetService<IUserNotificationManager>();

            // This is the failure path: the item had no state, or the engine returned no state or
            // a state without an Id. Only the error notification is returned, with no reload.
            if (workflowApplicableItem.StateId is null || newState is null || newState.Id is null)
            {
                result.Notifications.Add(new UserNotification("error", UITranslationProvider.GetLabel("UI.Organization.Workflow","changeTransitionInstanceError"), notificationLabel));                
                return this.Json(result);
            }

            // The item is reloaded with the second argument set to true. A null result is treated
            // below as the transition having removed the item.
            workflowApplicableItem = workflowApplicableService.GetById(workflowApplicableId, true);
            UserNotification notification;

            // On deletion the success message goes through the notification manager instead of the
            // result, and ForceReload is set.
            if (workflowApplicableItem is null)
            {
                notification = new UserNotification("success", UITranslationProvider.GetLabel("Generic.Notifications", "deleteSuccess"), notificationLabel);               
                notificationManager.RegisterNotification(notification);
                result.ForceReload = true;
                return this.Json(result);
            }

            notification = new UserNotification("success", UITranslationProvider.GetLabel("UI.Organization.Workflow", "changeTransitionInstanceSuccess"), notificationLabel);
            // IsTargetInstanceValidated is set only when the reloaded state is final; otherwise it
            // keeps its default.
            if (workflowApplicableItem.State?.IsFinal ?? false)
                result.IsTargetInstanceValidated = true;

            if (workflowApplicableItem.State is not null)
            {
                result.IsStartState = workflowApplicableItem.State.IsStart;
                result.IsFinalState = workflowApplicableItem.State.IsFinal;
            }
            
            // When ForceReload is set, the success notice is registered with the manager.
            // Otherwise it is returned in the result's Notifications.
            if (result.ForceReload)
                notificationManager.RegisterNotification(notification);
            else
                result.Notifications.Add(notification);

            return this.Json(result);
        }
        
        /// <summary>
        /// Returns the current state plus next transitions, or an empty list if the user lacks a
        /// fitting role in the metadata's domain.
        /// </summary>
        public IActionResult GetStateAndTransitions(long workflowApplicableId, TargetWorkflowEnum targetWorkflowEnum, long metadataId)
        {
            var result = new WorkflowTransitionActionResultModel();
            var workflowApplicableItem = _workflowApplicableFactory.GetService(targetWorkflowEnum).GetById(workflowApplicableId);
            var currentWorkflowApplicableState = workflowApplicableItem.State;
            // The item must have a state with an Id, because State.Id.Value is read without a
            // check.
            List<Transition> nextTransitions = _transitionService.GetNextTransitionsOfState(currentWorkflowApplicableState.Id.Value).ToList();
            var transitionIds = nextTransitions.Select(e => e.Id.Value).ToList();
            var rightWorkflowTransitions = _rightWorkflowTransitionService.GetByTransitionsIds(transitionIds, true).ToList();
            // These are roles granted the right to at least one next transition. The check below
            // is per role, not per transition.
            var permissibleRolesForTransition = rightWorkflowTransitions.Select(r => r.RoleId.Value).Distinct().ToList();
            var navContext = ActiveUserRightsProvider.GetNavigationRights();
            // Example: transitions are granted to roles 3 and 5, and the user has role 5 in
            // domains 10 and 12, so permissibleDomains is [10, 12].
            var permissibleDomains = navContext.AllUserRoleAndDomains.Where(r => permissibleRolesForTransition.Contains(r.RoleId.Value)).Select(d => d.DomainId.Value).ToList();
            // This throws if the metadata has no domain id.
            var metadataDomainId = _metadataInstanceService.GetById(metadataId).GetDomainId().GetValueOrThrow($"Unable to find the metadata domain with id {metadataId}");
            var target = _workflowEngine.GetTargetOperationOfEventTrigger(workflowApplicableItem.EventTriggerId);
            var listTransitionOfState = new List<Transition>();
            
            // Continuing the example, metadata in domain 12 gets the engine's transition list,
            // while metadata in domain 11 gets an empty list and still receives its current state.
            if (permissibleDomains.Contains(metadataDomainId))
                listTransitionOfState = _workflowEngine.GetNextTransitions(workflowApplicableItem.StateId.GetValueOrThrow("Unable to retrieve StateId"), NavigationContextManager.User, target == "Delete", true).ToList();

            result.Load(listTransitionOfState, currentWorkflowApplicableState, target);
            return this.Json(result);
        }
    }
}
