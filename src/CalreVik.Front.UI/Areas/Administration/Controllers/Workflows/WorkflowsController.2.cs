/*
 * Administers workflow definitions: a Kendo grid lists every workflow with the labels of its
 * linked metadata types, a form creates or edits one, and actions delete one or several. Saving
 * resolves the posted metadata type and event trigger ids to entities and hands them to the
 * workflow management service. For an existing workflow, it first compares the stored metadata
 * type links with the posted ones to purge user grid options and refresh the portal menu
 * timestamp. Each outcome becomes a user notification. Success redirects to the edit page, while
 * failure re-renders the form after LoadViewModel refills its transition and operation lists.
 */
using System;
using System.Collections.Generic;
using CalreVik.Front.UI.Areas.Administration.Models.Workflows;
using System.Linq;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.BLL.Services.Workflows.Management;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.Framework.Extensions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Contracts.Constants.Security;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using Newtonsoft.Json;
using NLog;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.BLL.Services.UserGridOptions;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.Portal;

namespace CalreVik.Front.UI.Areas.Administration.Controllers.Workflows
{
    /// <summary>
    /// The area and feature attributes apply to every action below, while authentication is
    /// required per action through RequireAuthentication.
    /// </summary>
    [Area("Administration")]
    [FeatureRequirement("Custom_WorkFlow")]
    public class WorkflowsController : CalreVikControllerBase
    {
        #region Constructor

        /// <summary>
        /// Injected services, assigned once in the constructor. _workflowService serves reads and
        /// cache clearing, and _workflowManagementService performs the upserts and deletions.
        /// </summary>
        private readonly IWorkflowService _workflowService;
        private readonly IEventTriggerService _eventTriggerService;
        private readonly IMetadataOperationService _metadataOperationService;
        private readonly IMetadataTypesWorkflowService _metadataTypesWorkflowService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IWorkflowManagementService _workflowManagementService;
        private readonly ITransitionService _transitionService;
        private readonly IUserGridOptionManagementService _userGridOptionManagementService;
        private readonly IMetadataTypeManagementService _metadataTypeManagementService;
        private readonly IPortalMenuService _portalMenuService;

        /// <summary>
        /// Stores each injected service as given, with no validation.
        /// </summary>
        public WorkflowsController(
            IWorkflowService workflowService,
            IEventTriggerService eventTriggerService,
            IMetadataOperationService metadataOperationService,
            IMetadataTypesWorkflowService metadataTypesWorkflowService,
            IMetadataTypeService metadataTypeService,
            IWorkflowManagementService workflowManagementService,
            ITransitionService transitionService,
            IUserGridOptionManagementService userGridOptionManagementService,
            IMetadataTypeManagementService metadataTypeManagementService,
            IPortalMenuService portalMenuService
            ) : base()
        {
            _workflowService = workflowService;
            _eventTriggerService = eventTriggerService;
            _metadataOperationService = metadataOperationService;
            _metadataTypesWorkflowService = metadataTypesWorkflowService;
            _metadataTypeService = metadataTypeService;
            _workflowManagementService = workflowManagementService;
            _transitionService = transitionService;
            _userGridOptionManagementService = userGridOptionManagementService;
            _metadataTypeManagementService = metadataTypeManagementService;
            _portalMenuService = portalMenuService;
        }
        #endregion

        /// <summary>
        /// Logger du controller
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #region Workflows

        /// <summary>
        /// Index
        /// </summary>
        public IActionResult Index()
        {
            // The bare controller URL always lands on the workflow grid page.
            return RedirectToAction("WorkFlowList");
        }

        /// <summary>
        /// Liste des workflows
        /// </summary>
        /// <returns>ViewResult</returns>
        [RequireAuthentication]
        public IActionResult WorkFlowList()
        {
            // These flags only configure the shared page chrome (help, profile button, action
            // tracking under the "Administration" context); the grid rows themselves come from
            // GetWorkFlows.
            CalreVikViewModelBase model = new CalreVikViewModelBase()
            {
                AreaLabel = "Administration",
                ControllerLabel = "Workflows",
                ActionLabel = "WorkFlowList",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            return View("~/Areas/Administration/Views/WorkFlows/WorkFlowsList.cshtml", model);
        }

        /// <summary>
        /// Récupération de la liste des workflows
        /// </summary>
        /// <param name="request">Requête</param>
        /// <returns>Les workflows à afficher</returns>
        public IActionResult GetWorkFlows([DataSourceRequest] DataSourceRequest request)
        {
            // Clears the workflow service cache on every grid read, before GetAll, so the rows are
            // rebuilt from the service each time rather than from cached entries.
            _workflowService.ClearCache();

            List<WorkflowListViewModel> viewModel = new List<WorkflowListViewModel>();

            // == Récupération des workflows ==
            var workflows = _workflowService.GetAll();
           
            // Loaded once and reused for every workflow, so a linked metadata type missing from
            // this list is simply left out of that workflow's labels.
            var metadataTypesToDisplay = _metadataTypeManagementService.GetAllVisibleForLicensing();

            foreach (var workflow in workflows)
            {
                WorkflowListViewModel workflowModel = new WorkflowListViewModel();
                workflowModel.Load(workflow);

                // One lookup per workflow. Id.Value assumes every workflow returned by GetAll
                // carries an id.
                var metadataTypesAssociated = _metadataTypesWorkflowService.GetByWorkflowId(workflow.Id.Value);

                foreach (var metadataTypeAssociated in metadataTypesAssociated)
                {
                    // Matches each link against the visible types by id. A null result means the
                    // type is not in the visible list and is skipped.
                    var metadataType = metadataTypesToDisplay.FirstOrDefault(mt => mt.Id == metadataTypeAssociated.MetadataTypeId);

                    // Prevents duplicate labels. If type 5 is linked through triggers 1 and 2, its
                    // label is added once.
                    if (metadataType != null &&
                        !workflowModel.MetadataTypes.Contains(metadataType.GetLabel()))
                    {
                        workflowModel.MetadataTypes.Add(metadataType.GetLabel());
                    }
                }

                viewModel.Add(workflowModel);
            }

            // Rows are first ordered by label, then ToDataSourceResult applies the grid request's
            // own paging, filtering and sorting on top of that order.
            return Json(viewModel.OrderBy(w => w.Label).ToDataSourceResult(request));
        }

        #endregion

        #region Création et édition de workflow

        /// <summary>
        /// Création de workflow
        /// </summary>
        /// <returns>ViewResult</returns>
        [RequireAuthentication]
        public IActionResult WorkflowCreate()
        {
            // The create form starts from an empty model. Its Id is null, so no transitions or
            // operations are loaded for it.
            WorkflowActionViewModel model = new WorkflowActionViewModel()
            {
                AreaLabel = "Administration",
                ControllerLabel = "Workflows",
                ActionLabel = "WorkflowCreate",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            return View("~/Areas/Administration/Views/WorkFlows/WorkflowsAction.cshtml", model);
        }


        /// <summary>
        /// Edition de workflow
        /// </summary>
        /// <param name="Id">Identifiant du workflow à modifier</param>
        /// <returns>ViewResult</returns>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult WorkflowAction(long Id)
        {
            WorkflowActionViewModel model = new WorkflowActionViewModel()
            {
                AreaLabel = "Administration",
                ControllerLabel = "Workflows",
                ActionLabel = "WorkflowAction",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };

            // A workflow that cannot be found sends the user back to the list instead of showing
            // an empty form.
            var workflow = _workflowService.GetById(Id, true);

            if (workflow == null)
            {
                return RedirectToAction("WorkFlowList");
            }
            else
            {
                model.Load(workflow);

                // Must run after Load, because LoadViewModel only fills the lists once the model
                // has an Id.
                LoadViewModel(model);

                return View("~/Areas/Administration/Views/WorkFlows/WorkflowsAction.cshtml", model);
            }
        }

        /// <summary>
        /// Charge les données nécessaires à la construction du viewmodel
        /// </summary>
        /// <param name="workflowModel">Modèle de vue à charger</param>
        private void LoadViewModel(WorkflowActionViewModel workflowModel)
        {
            // New workflows (no Id) get empty transition and operation lists.
            if (workflowModel.Id.HasValue)
            {
                // Récupération des transitions du workflow
                var transitions = _transitionService.GetByWorkflowId(workflowModel.Id.Value);

                // Each option shows the transition label and carries its id as a string. The save
                // action parses the selected value back to a long for the default transition.
                workflowModel.Transitions.AddRange(transitions.Select(t => new SelectListItem(t.GetLabel(), t.Id.ToString()))
                                                                 .ToList());

                // Récupération des opérations du workflow
                var operations = _metadataOperationService.GetAll()
                                                          .Where(o => o.InternalName != "Delete");
                foreach (MetadataOperation operation in operations)
                {
                    OperationViewModel operationModel = new OperationViewModel();
                    operationModel.Load(operation);
                    workflowModel.Operations.Add(operationModel);
                }
            }
        }


        /// <summary>
        /// Enregistrement d'un workflow
        /// </summary>
        /// <param name="workflowModel">Le workflow à enregistrer</param>
        /// <returns>Résultat de l'enregistrement</returns>
        [HttpPost]
        [RequireAuthentication]
        public IActionResult WorkflowAction(WorkflowActionViewModel workflowModel)
        {
            // An invalid post re-renders the same form, so the transition and operation lists must
            // be rebuilt before returning the view.
            if (!ModelState.IsValid)
            {
                LoadViewModel(workflowModel);

                return View("~/Areas/Administration/Views/WorkFlows/WorkflowsAction.cshtml", workflowModel);
            }
            else
            {
                WorkflowResult result = null;

                // Ids that resolve to no metadata type are silently dropped. Only the ids of the
                // types found are passed to the upsert.
                List<MetadataType> metadataTypes = new List<MetadataType>();
                foreach (long metadataTypeId in workflowModel.MetadataTypeId)
                {
                    MetadataType metadataType = _metadataTypeService.GetById(metadataTypeId);
                    if (metadataType != null)
                    {
                        metadataTypes.Add(metadataType);
                    }
                }

                // Throws before anything is written if the current user id cannot be resolved.
                var actingUserId = NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user");

                // Both helpers read the links still stored for this workflow and compare them with
                // the posted ones, so they must run before UpsertWorkflow replaces those links.
                if (workflowModel.Id.HasValue)
                {
                    DeleteRelatedUserGridOption(workflowModel);
                    RefreshPortalCalculationDateTime(workflowModel);
                }

                List<EventTrigger> eventTriggers = new List<EventTrigger>();
                foreach (long eventTriggerId in workflowModel.EventsTriggerId)
                {
                    EventTrigger eventTrigger = _eventTriggerService.GetById(eventTriggerId);
                    if (eventTrigger != null)
                    {
                        eventTriggers.Add(eventTrigger);
                    }
                }

                // Upserts with the MetadataInstance target, the resolved trigger and type ids, and
                // the acting user. When no default transition is selected, the last argument is
                // null.
                result = _workflowManagementService.UpsertWorkflow(workflowModel,
                TargetWorkflowEnum.MetadataInstance,
                workflowModel.Enabled,
                eventTriggers.Select(e => e.Id.Value).ToList(),
                metadataTypes.Select(t => t.Id.Value).ToList(),
                actingUserId,
                    workflowModel.DefaultTransition?.Value?.TryParse<long>());
                UserNotification notification = null;

                // The description of the result enum is used as the notification text for both
                // success and error outcomes.
                string message = result.WorkflowManagementResultEnum.GetDescription();

                IUserNotificationManager userNotificationManager = GetService<IUserNotificationManager>();

                // Only AddSuccess and UpdateSuccess count as success. Every other result goes down
                // the error path and re-renders the form.
                if (result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.AddSuccess ||
                    result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.UpdateSuccess)
                {
                    notification = new UserNotification("success", message);
                }
                else
                {
                    // Duplication des métadonnées sur l'action
                    if (result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.DuplicateEventTriggersMetadataTypes)
                    {
                        // Paramètrage du message d'erreur
                        foreach (string duplicateMessage in result.DuplicateMetadataTypesWorkflowMessages)
                        {
                            // Each conflict message gets its own model-state key (prefix plus the
                            // message), so distinct messages appear as separate errors.
                            ModelState.AddModelError("DuplicateMetadataTypesWorkflowMessages" + duplicateMessage,
                                                     duplicateMessage);
                        }

                        // MetadataTypesWorkflow en conflit
                        var eventTriggerToRemove = new List<long>();
                        // Collects the event triggers involved in a conflict. The form's trigger
                        // JSON is then rewritten without them: with posted triggers [3,7,9] and a
                        // conflict on 7, it becomes "[3,9]".
                        foreach (var duplicateMetadataTypesWorkflow in result.DuplicateMetadataTypesWorkflows)
                        {
                            eventTriggerToRemove.Add(duplicateMetadataTypesWorkflow.EventTriggerId.Value);
                        }

                        workflowModel.EventsTriggerIdJson =
                            JsonConvert.SerializeObject(workflowModel.EventsTriggerId.Where(et => !eventTriggerToRemove.Contains(et)));
                    }

                    // The error path registers its notification and returns the view directly,
                    // without a redirect, so the model errors added above stay visible.
                    notification = new UserNotification("error", message);

                    userNotificationManager.RegisterNotification(notification);
                    LoadViewModel(workflowModel);

                    return View("~/Areas/Administration/Views/WorkFlows/WorkflowsAction.cshtml", workflowModel);
                }

                // Notification à l'utilisateur
                userNotificationManager.RegisterNotification(notification);

                // A new workflow only gets its id from the upsert result, while an existing one
                // keeps the posted id. The redirect then reloads the saved workflow through the
                // GET action.
                long? workflowId = workflowModel.IsNew ? result.Workfow.Id : workflowModel.Id;
                return RedirectToAction("WorkflowAction", new { Id = workflowId });
            }
        }

        /// <summary>
        /// On recharge la date de dernier modification du menu dans les cas suivants:
        /// Ajout ou suppression d'un metadataType à un WF
        /// </summary>
        private void RefreshPortalCalculationDateTime(WorkflowActionViewModel workflowModel)
        {
            // Ids of the metadata types currently stored for the workflow, without duplicates.
            var previousMetaTypeGrid = _workflowService.GetById(workflowModel.Id.Value, false, true, true)
                                                       .MetadataTypesWorkflows.Select(m => m.MetadataTypeId.Value).Distinct().ToList();

            // Symmetric difference between the stored and posted type ids. Stored {1,2} and posted
            // {2,3} give {1,3}, which triggers the refresh. An unchanged set gives an empty list,
            // and nothing happens.
            var newMetaTypeGrid = previousMetaTypeGrid.Except(workflowModel.MetadataTypeId)
                                                      .Concat(workflowModel.MetadataTypeId.Except(previousMetaTypeGrid))
                                                      .ToList();

            if (newMetaTypeGrid.Any())
            {
                _portalMenuService.SetPortalMenuLastDateTimeUpdate();
            }
        }

        /// <summary>
        /// Supprimer une grille utilisateur si:
        /// Ajout ou suppression d'un MetadataType dans un WF
        /// </summary>
        private void DeleteRelatedUserGridOption(WorkflowActionViewModel workflowModel)
        {
            // Uses the same comparison as RefreshPortalCalculationDateTime: metadata types either
            // newly linked or unlinked by this save.
            var previousMetaTypeGrid = _workflowService.GetById(workflowModel.Id.Value, false, true, true)
                                                       .MetadataTypesWorkflows.Select(m => m.MetadataTypeId.Value).Distinct().ToList();

            var newMetaTypeGrid = previousMetaTypeGrid.Except(workflowModel.MetadataTypeId)
                                                      .Concat(workflowModel.MetadataTypeId.Except(previousMetaTypeGrid))
                                                      .ToList();
            if (newMetaTypeGrid.Any())
            {
                foreach (var newMetaTypeGridId in newMetaTypeGrid)
                {
                    // Lists the other workflows still linked to this type. The current workflow is
                    // excluded because its stored links reflect the state before the save.
                    var workflowIdByMetadataType = _metadataTypesWorkflowService.GetByMetadataTypeId(newMetaTypeGridId)
                                                  .Where(w => w.WorkflowId.Value != workflowModel.Id.Value)
                                                  .Select(m => m.WorkflowId.Value).Distinct().ToList();
                    // Grid options are deleted only for types that no other workflow uses. If type
                    // 3 is also linked to workflow 8, its grid options are kept.
                    if (!workflowIdByMetadataType.Any())
                    {
                        _userGridOptionManagementService.DeleteByMetadataTypeIds(new List<long> { newMetaTypeGridId });
                    }
                }
            }
        }

        /// <summary>
        /// Supprime un ou plusieurs workflows
        /// </summary>
        /// <param name="workflowsId">Liste des identifiants des workflows à supprimer</param>
        [RequireAuthentication]
        public IActionResult WorkflowsDelete(List<long> workflowsId)
        {
            // Each id is deleted independently, so one failure does not stop the rest. The
            // notifications are returned as JSON in input order, not registered, for the calling
            // page to show.
            List<UserNotification> notifications = new List<UserNotification>();
            foreach (long workflowId in workflowsId)
            {
                WorkflowResult result = null;

                result = _workflowManagementService.DeleteWorkflow(workflowId);
                UserNotification notification = null;

                string message = result.WorkflowManagementResultEnum.GetDescription();

                if (result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.DeleteSuccess)
                {
                    notification = new UserNotification("success", message);
                }
                else if (result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.DeleteError ||
                         result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.DeleteError)
                {
                    notification = new UserNotification("error", message);
                }

                notifications.Add(notification);
            }
            return Json(notifications);

        }

        /// <summary>
        /// Supprime un workflow
        /// </summary>
        /// <param name="Id">Identifiant du workflow à supprimer</param>
        [RequireAuthentication]
        public IActionResult WorkflowDelete(long Id)
        {
            // Deletes a single workflow, registers the outcome as a notification, and always
            // redirects to the list, whatever the result.
            WorkflowResult result = null;

            result = _workflowManagementService.DeleteWorkflow(Id);
            UserNotification notification = null;

            string message = result.WorkflowManagementResultEnum.GetDescription();

            if (result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.DeleteSuccess)
            {
                notification = new UserNotification("success", message);
            }
            else if (result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.DeleteError ||
                     result.WorkflowManagementResultEnum == WorkflowManagementResultEnum.DeleteError)
            {
                notification = new UserNotification("error", message);
            }
            IUserNotificationManager userNotificationManager = GetService<IUserNotificationManager>();
            userNotificationManager.RegisterNotification(notification);

            return RedirectToAction("WorkFlowList");
        }

       

        #endregion
    }
}
