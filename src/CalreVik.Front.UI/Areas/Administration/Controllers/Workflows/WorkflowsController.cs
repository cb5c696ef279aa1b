/*
 * Administers workflow definitions whose target is Record: it lists them in a Kendo grid labelled
 * with their visible metadata types, shows a create or edit form, saves through the workflow
 * management service, and deletes one or many. The POST save turns the posted type and event
 * trigger ids into entities, upserts, and maps the result enum to a notification. Success
 * redirects to the edit GET. Any other outcome re-renders the form after LoadViewModel, which the
 * GET, invalid-post and error paths all call to refill the transitions and operations the form
 * needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Framework;
using CalreVik.BLL.Core.Entities;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.Workflows.Management;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using NLog;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using CalreVik.Front.UI.Areas.Administration.Models.Workflows;
using CalreVik.Front.BLL.Notification;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;

namespace CalreVik.Front.UI.Areas.Administration.Controllers.Workflows
{
    /// <summary>
    /// The area and feature attributes apply to the whole controller. RequireAuthentication is
    /// added action by action.
    /// </summary>
    [Area("Administration")]
    [FeatureRequirement("Custom_WorkFlow")]
    public class WorkflowsController : CalreVikControllerBase
    {
        #region Fields

        #region Private static fields

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #endregion

       
        #region Private instance fields

        /// <summary>
        /// Services received through the constructor and never reassigned. Reads go through
        /// _workflowService, while writes and deletions go through _workflowManagementService.
        /// </summary>
        private readonly IWorkflowService _workflowService;
        private readonly IEventTriggerService _eventTriggerService;
        private readonly IMetadataOperationService _metadataOperationService;
        private readonly IMetadataTypesWorkflowService _metadataTypesWorkflowService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IWorkflowManagementService _workflowManagementService;
        private readonly ITransitionService _transitionService;
        private readonly IMetadataTypeManagementService _metadataTypeManagementService;
        #endregion

        #endregion
        
        #region Constructors

        /// <summary>
        /// Only stores the injected services. No work is done at construction.
        /// </summary>
        public WorkflowsController(IWorkflowService workflowService, 
                                   IEventTriggerService eventTriggerService, 
                                   IMetadataOperationService metadataOperationService,
                                   IMetadataTypesWorkflowService metadataTypesWorkflowService,
                                   IMetadataTypeService metadataTypeService,
                                   IWorkflowManagementService workflowManagementService,
                                   ITransitionService transitionService,
                                   IMetadataTypeManagementService metadataTypeManagementService)
        {
            _workflowService = workflowService;
            _eventTriggerService = eventTriggerService;
            _metadataOperationService = metadataOperationService;
            _metadataTypesWorkflowService = metadataTypesWorkflowService;
            _metadataTypeService = metadataTypeService;
            _workflowManagementService = workflowManagementService;
            _transitionService = transitionService;
            _metadataTypeManagementService = metadataTypeManagementService;
        }

        #endregion

        #region Actions

        public IActionResult Index()
        {
            // The controller's root URL always redirects to the workflow grid page.
            return RedirectToAction("WorkFlowList");
        }

        #region WorkFlowList 

        [RequireAuthentication]
        public IActionResult WorkFlowList()
        {
            // The view model gets the controller's context accessor, and its flags set the page
            // chrome and the "Administration" action-tracking context. Grid data is loaded
            // separately by GetWorkFlows.
            CalreVikViewModelBase viewModel = new CalreVikViewModelBase(this.ContextAccessor)
            {
                AreaLabel = "Administration",
                ControllerLabel = "Workflows",
                ActionLabel = "WorkFlowList",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration",
            };                      

            return View("~/Areas/Administration/Views/WorkFlows/WorkFlowsList.cshtml", viewModel);
        }

        public IActionResult GetWorkFlows([DataSourceRequest] DataSourceRequest request)
        {
            // Clears the service cache on each grid read, ahead of GetAll, so every request
            // rebuilds the list.
            _workflowService.ClearCache();

            List<WorkflowListViewModel> dataSource = new List<WorkflowListViewModel>();

            var workflows = _workflowService.GetAll();
            // Fetched once per request. Any linked metadata type absent from this list contributes
            // no label.
            var metaTypes = _metadataTypeManagementService.GetAllVisibleForLicensing();

            foreach (var workflow in workflows)
            {
                var workflowModel = new WorkflowListViewModel();

                workflowModel.Load(workflow);

                // One lookup per workflow, assuming each workflow returned has an id.
                var metadataTypesWorkflow = _metadataTypesWorkflowService.GetByWorkflowId(workflow.Id.Value);

                foreach (var metadataTypeAssociated in metadataTypesWorkflow)
                {
                    var metadataType = metaTypes.FirstOrDefault(mt => mt.Id == metadataTypeAssociated.MetadataTypeId);

                    // Labels are deduplicated: a type linked through several event triggers is
                    // listed once.
                    if (metadataType != null && !workflowModel.MetadataTypes.Contains(metadataType.GetLabel()))
                        workflowModel.MetadataTypes.Add(metadataType.GetLabel());
                }


                dataSource.Add(workflowModel);
            }

            // The default order is by label. ToDataSourceResult then applies the grid request's
            // paging, filters and sorts.
            return Json(dataSource.OrderBy(w => w.Label).ToDataSourceResult(request));
        }
        #endregion

        #region WorkflowCreate

        [RequireAuthentication]
        public IActionResult WorkflowCreate()
        {
            // Opens an empty form. Without an Id, LoadViewModel would add nothing, so it is not
            // called here.
            WorkflowActionViewModel workflowModel = new WorkflowActionViewModel(this.ContextAccessor)
            {
                AreaLabel = "Administration",
                ControllerLabel = "Workflows",
                ActionLabel = "WorkflowCreate",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            
            return View("~/Areas/Administration/Views/WorkFlows/WorkflowsAction.cshtml", workflowModel);

        }
        #endregion

        #region WorkflowAction
        [HttpGet, RequireAuthentication]
        public IActionResult WorkflowAction(long Id)
        {
            WorkflowActionViewModel workflowModel = new WorkflowActionViewModel(this.ContextAccessor)
            {
                AreaLabel = "Administration",
                ControllerLabel = "Workflows",
                ActionLabel = "WorkflowAction",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };

            // An unknown id redirects to the list rather than rendering an empty edit form.
            var theWorkflow = _workflowService.GetById(Id, true, false, false);
            if (theWorkflow == null) return RedirectToAction("WorkFlowList");

            workflowModel.Load(theWorkflow);

            // Runs after Load so that the model's Id is set and the dependent lists get filled.
            LoadViewModel(workflowModel);
            return View("~/Areas/Administration/Views/WorkFlows/WorkflowsAction.cshtml", workflowModel);
        }

        private void LoadViewModel(WorkflowActionViewModel workflowModel)
        {
            // Transitions and operations only exist for a saved workflow, so a model without an Id
            // keeps empty lists.
            if (workflowModel.Id != null)  // Operation at workflow
            {
                var transitions = _transitionService.GetByWorkflowId(workflowModel.Id.Value);
                // Options use the transition label as text and its id as the value. The POST
                // parses that value back as the default transition id.
                workflowModel.Transitions.AddRange(transitions.Select(t => new SelectListItem(t.GetLabel(), t.Id.ToString())));

                // Every metadata operation except the one with internal name "Delete" is listed.
                var operations = _metadataOperationService.GetAll().Where(o => o.InternalName != "Delete");
                foreach (var operation in operations)
                {
                    OperationViewModel viewmodel = new OperationViewModel();
                    viewmodel.Load(operation);

                    workflowModel.Operations.Add(viewmodel);
                }
            }

        }

        [HttpPost]
        public IActionResult WorkflowAction(WorkflowActionViewModel workflowModel)
        {
            // On validation failure the form is shown again with its lists rebuilt, and nothing is
            // saved.
            if (ModelState.IsValid == false)
            {
                LoadViewModel(workflowModel);
                return View("~/Areas/Administration/Views/WorkFlows/WorkflowsAction.cshtml", workflowModel);
            }
            WorkflowResult result = null;

            List<MetadataType> metadataTypes = new List<MetadataType>();

            // Ids with no matching metadata type are dropped silently.
            foreach (var metadataTypeId in workflowModel.MetadataTypeId)
            {
                var metadataType = _metadataTypeService.GetById(metadataTypeId, false, false);

                if (metadataType != null)
                {
                    metadataTypes.Add(metadataType);
                }
            }

            List<EventTrigger> eventTriggers = new List<EventTrigger>();

            // Trigger ids that resolve to nothing are dropped the same way, so only existing
            // triggers reach the upsert.
            foreach (var eventTriggerId in workflowModel.EventsTriggerId)
            {
                var eventTrigger = _eventTriggerService.GetById(eventTriggerId, false, false);

                if (eventTrigger != null)
                {
                    eventTriggers.Add(eventTrigger);
                }
            }

            // Upserts with the Record target. The acting user is resolved here and throws if
            // missing. The default transition id is parsed only when a value was posted, otherwise
            // null is passed.
            result = _workflowManagementService.UpsertWorkflow(workflowModel, TargetWorkflowEnum.Record, workflowModel.Enabled, eventTriggers.Select(e => e.Id.Value).ToList(), metadataTypes.Select(t => t.Id.Value).ToList(), this.NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"), workflowModel.DefaultTransition?.Value == null ? null : CalreVik.Framework.Helpers.NullableTools.TryParse<long>(workflowModel.DefaultTransition.Value));
            
            UserNotification notification = null;
            string resultMessage = EnumTools.GetDescription(result.WorkflowManagementResultEnum);
            var userNotificationManager = GetService<IUserNotificationManager>();


            // Only Created and Updated are treated as success. Every other result re-renders the
            // form with an error notification.
            if (result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.Created || result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.Updated)
            {
                notification = new UserNotification("success", resultMessage);
            }
            else
            {
                if(result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.DuplicateMetadataTypesWorkflow)
                {
                    foreach(var error in result.DuplicateMetadataTypesWorkflowMessages)
                    {
                        // One model error per conflict message, each under its own key built from
                        // the prefix plus the message.
                        ModelState.AddModelError("DuplicateMetadataTypesWorkflowMessages" + error, error);
                    }

                    var eventTriggerToRemove = new List<long>();
                    // Conflicting triggers are removed from the trigger JSON sent back to the
                    // form. Posted [3,7,9] with 7 in conflict yields "[3,9]".
                    foreach(var duplicate in result.DuplicateMetadataTypesWorkflows)
                    {
                        eventTriggerToRemove.Add(duplicate.EventTriggerId.Value);
                    }

                    workflowModel.EventsTriggerIdJson = JsonConvert.SerializeObject(workflowModel.EventsTriggerId.Where(et => !eventTriggerToRemove.Contains(et)));
                }

                notification = new UserNotification("error", resultMessage);

                userNotificationManager.RegisterNotification(notification);

                LoadViewModel(workflowModel);

                // Returns the view instead of redirecting, so the model-state errors above are
                // rendered.
                return View("~/Areas/Administration/Views/WorkFlows/WorkflowsAction.cshtml", workflowModel);
            }

            userNotificationManager.RegisterNotification(notification);
            // For a new workflow, the id comes from the upsert result. The redirect re-opens the
            // saved workflow through the GET action.
            var id = workflowModel.IsNew ? result.Workfow.Id : workflowModel.Id;
            return RedirectToAction("WorkflowAction", new {Id = id});
        }

        #endregion


        #region WorkflowsDelete

        [RequireAuthentication]
        public IActionResult WorkflowsDelete(List<long> workflowsId)
        {
            List<UserNotification> notifications = new List<UserNotification>();
            // Each workflow is deleted on its own call with false as the second argument, and the
            // outcome is collected rather than registered. The JSON array keeps the order of the
            // posted ids.
            foreach (var workflowId in workflowsId)
            {
                WorkflowResult result = null;

                result = _workflowManagementService.DeleteWorkflow(workflowId, false);

                UserNotification notification = null;
                string resultMessage = EnumTools.GetDescription(result.WorkflowManagementResultEnum);
                // Deleted maps to success. DeletionFailure and DeletionFailureRecordsAssociated
                // map to error.
                if (result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.Deleted)
                {
                    notification = new UserNotification("success", resultMessage);
                }
                else if (result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.DeletionFailure || result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.DeletionFailureRecordsAssociated)
                {
                    notification = new UserNotification("error", resultMessage);
                }

                notifications.Add(notification);
            }

            return Json(notifications);
        }


        #endregion

        #region WorkflowDelete

        [RequireAuthentication]
        public IActionResult WorkflowDelete(long Id)
        {
            WorkflowResult result = null;

            // Single deletion, with the same result mapping as the batch action. The notification
            // is registered and the user always returns to the list.
            result = _workflowManagementService.DeleteWorkflow(Id, false);

            UserNotification notification = null;
            string resultMessage = EnumTools.GetDescription(result.WorkflowManagementResultEnum);
            if (result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.Deleted)
            {
                notification = new UserNotification("success", resultMessage);
            }
            else if (result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.DeletionFailure || result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.DeletionFailureRecordsAssociated)
            {
                notification = new UserNotification("error", resultMessage);
            }

            var userNotificationManager = GetService<IUserNotificationManager>();

            userNotificationManager.RegisterNotification(notification);

            return RedirectToAction("WorkFlowList");
        }
        #endregion
        #endregion

    }
}
