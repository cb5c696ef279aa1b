/*
 * Serves the administration screens for the states of a workflow: a partial form to create or edit
 * one state, a save endpoint, a Kendo grid data source listing a workflow's states, and a bulk
 * delete. GenerateModel builds the form model from the state, its next transitions, its expiry
 * transition and every visibility option. The save and delete endpoints pass work to the states
 * management service and turn its result enum into JSON user notifications. After a successful
 * save the controller keeps one final state per workflow. It also stamps the portal menu update
 * time when a metadata type linked to the workflow is shown in the portal menu.
 */
namespace CalreVik.Front.UI.Areas.Administration.Controllers.Workflows
{
    using Microsoft.AspNetCore.Mvc;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using System.Collections.Generic;
    using System.Linq;
    using CalreVik.BLL.Core.Services.Abstractions.Workflows;
    using CalreVik.BLL.Core.Entities.Workflows;
    using CalreVik.Framework.Helpers;
    using NLog;
    using CalreVik.Front.BLL.MVC.Controllers;
    using CalreVik.Front.BLL.Notification;
    using CalreVik.Front.UI.Areas.Administration.Models.Workflows;
    using CalreVik.BLL.Services.Workflows.StatesManagement;
    using CalreVik.BLL.Core.Services.Abstractions;
    using CalreVik.BLL.Core.Entities.Meta;
    using CalreVik.BLL.Services.Portal;

    /// <summary>
    /// Routed under the Administration area. The save and delete actions answer with a JSON list of
    /// UserNotification objects rather than a view, so the calling page has to display the outcome
    /// itself.
    /// </summary>
    [Area("Administration")]
    public class StatesController : CalreVikControllerBase
    {
        #region Ctor & Injected services

        public StatesController(IMetadataVisibilityOptionService metadataVisibilityOptionService,
                                IStatesMetadataVisibilityOptionService statesMetadataVisibilityOptionService,
                                IStateService stateService,
                                IMetadataTypeService metadataTypeService,
                                IWorkflowService workflowService,
                                IStatesManagementService statesManagementService,
                                ITransitionService transitionService,
                                IPortalMenuService portalMenuService)
        {
            _metadataTypeService = metadataTypeService;
            _statesManagementService = statesManagementService;
            _transitionService = transitionService;
            _portalMenuService = portalMenuService;
            _metadataVisibilityOptionService = metadataVisibilityOptionService;
            _statesMetadataVisibilityOptionService = statesMetadataVisibilityOptionService;
            _stateService = stateService;
            _workflowService = workflowService;
        }

        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IStatesManagementService _statesManagementService;
        private readonly ITransitionService _transitionService;
        private readonly IPortalMenuService _portalMenuService;
        private readonly IMetadataVisibilityOptionService _metadataVisibilityOptionService;
        private readonly IStatesMetadataVisibilityOptionService _statesMetadataVisibilityOptionService;
        private readonly IStateService _stateService;
        private readonly IWorkflowService _workflowService;

        #endregion Ctor & Injected services

        #region Methods (helper)

        /// <summary>
        /// Every visibility option is listed, marked when linked to the state. Without an id this
        /// returns an empty model with no transitions or expiry transition, which is what the create
        /// form starts from; with an id it loads the state.
        /// </summary>
        private StateActionViewModel GenerateModel(long? id = null)
        { 
            // Starts as an empty list, so with no id the loop further down finds no links and
            // leaves every visibility option unchecked.
            IEnumerable<StatesMetadataVisibilityOption> statesVisibilityOptions = new List<StatesMetadataVisibilityOption>();
            var model = new StateActionViewModel();
            
            if(id != null)
            {
                statesVisibilityOptions = _statesMetadataVisibilityOptionService.GetByStateId(id.Value);
                var state = _stateService.GetById(id.Value);
                model.Load(state);
                // True only when this state is final and no other state of its workflow is.
                // Example: with A final and B not final, A gets true because the Any finds
                // nothing; B gets false because A is another final state.
                model.IsUniqueFinal = !_stateService.GetByWorkflowId(state.WorkflowId).Any(e => (e.Id != state.Id && e.IsFinal == true) ||
                                                                                                (e.Id == state.Id && e.IsFinal == false));

                // Each next transition of the state becomes one row in the model's Transitions
                // list, in the order the service returns them.
                var transitions = _transitionService.GetNextTransitionsOfState(id.Value);

                foreach(var transition in transitions)
                {
                    var transitionViewModel = new TransitionViewModel();
                    transitionViewModel.Load(transition);
                    model.Transitions.Add(transitionViewModel);
                }

                // The expiry transition is loaded only when both a day count and a transition id
                // are set; otherwise the model keeps whatever ExpirationTransition it was created
                // with.
                if(state.DaysBeforeExpiration != null)
                { 
                    if(state.ExpirationTransitionId != null)
                    {
                        var transition = _transitionService.GetById(state.ExpirationTransitionId.Value);
                        model.ExpirationTransition.Load(transition);
                    }
                }
            }

            var metadataVisibilityOptions = _metadataVisibilityOptionService.GetAll();

            foreach(var metadataVisibilityOption in metadataVisibilityOptions)
            {
                var visibilityOptionViewModel = new VisibilityOptionViewModel();
                visibilityOptionViewModel.Load(metadataVisibilityOption);

                // Matching is by visibility option id. Example: if the state is linked to options
                // 2 and 5, only those two view models are checked and all the others stay
                // unchecked.
                visibilityOptionViewModel.IsChecked = statesVisibilityOptions.Any(s => s.MetadataVisibilityOptionId == metadataVisibilityOption.Id);

                model.VisibilityOptions.Add(visibilityOptionViewModel);
            }
            return model;
        }

        #endregion Methods (helper)

        #region Attributes

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #endregion Attributes

        #region Actions

        [HttpGet]
        public IActionResult StateAction(long? id)
        {
            // The same partial view serves both editing and creating; a null id yields the blank
            // model.
            StateActionViewModel stateViewModel = this.GenerateModel(id);
            var workflow = _workflowService.GetById(stateViewModel.WorkflowId);

            return PartialView("~/Areas/Administration/Views/WorkFlows/_StateAction.cshtml", stateViewModel);
        }

        public IActionResult StateCreate(long workflowId)
        {
            // The workflow id comes from the request and is not set by GenerateModel, so the
            // posted form saves the new state into that workflow.
            StateActionViewModel stateViewModel = this.GenerateModel();
            stateViewModel.WorkflowId = workflowId;

            return PartialView("~/Areas/Administration/Views/WorkFlows/_StateAction.cshtml", stateViewModel);
        }

        [HttpPost]
        public IActionResult StateAction(StateActionViewModel stateModel)
        {
            List<UserNotification> userNotifications = new List<UserNotification>();
            // Only checked options are passed on, reduced to their ids. A null option list or a
            // null expiry transition reaches the service as null.
            StatesManagementServiceResult result = _statesManagementService.UpsertState(stateModel,
                                                                                        stateModel.VisibilityOptions?.Where(e => e.IsChecked == true)
                                                                                                                     .Select(e => e.Id.Value)
                                                                                                                     .ToList(),
                                                                                        stateModel.ExpirationTransition?.Id);

            UserNotification userNotification = null;
            // The description of the service's result value becomes the notification text. Error
            // details may be appended to it below.
            string resultDescription = result.StatesManagementServiceResultEnum.GetDescription();

            if(result.StatesManagementServiceResultEnum == StatesManagementServiceResultEnum.AddSuccess ||
               result.StatesManagementServiceResultEnum == StatesManagementServiceResultEnum.UpdateSuccess)
            {
                userNotification = new UserNotification("success", resultDescription);

                if(stateModel.IsFinal == true)
                {
                    // Keeps the single-final-state rule: once this state is saved as final, every
                    // other final state of the same workflow is cleared and saved back (the saved
                    // state's id, which a new state's model does not carry).
                    var otherFinalStates = _stateService.GetFinalStatesOfWorkflow(stateModel.WorkflowId).Where(s => s.Id.Value != result.State.Id.Value).ToList();
                    otherFinalStates.ForEach(s => s.IsFinal = false);
                    _stateService.SaveList(otherFinalStates);
                }

                // Runs only after a successful add or update, once the final-state clearing is
                // done.
                this.RefreshPortalIfNeeded(stateModel);
            }
            else if(result.StatesManagementServiceResultEnum == StatesManagementServiceResultEnum.AlreadyExist ||
                    result.StatesManagementServiceResultEnum == StatesManagementServiceResultEnum.AddError ||
                    result.StatesManagementServiceResultEnum == StatesManagementServiceResultEnum.UpdateError)
            {
                // When details exist they are appended after " : " as an HTML list, so the
                // notification can show every reason in one message.
                if(result.ErrorsDetails != null && result.ErrorsDetails.Any())
                {
                    resultDescription += " : " + result.ErrorsDetails.ToHtmlList();
                }

                userNotification = new UserNotification("error", resultDescription);
            }

            // Exactly one entry is added. For a result value outside the handled cases it stays
            // null.
            userNotifications.Add(userNotification);

            return Json(userNotifications);
        }

        private void RefreshPortalIfNeeded(StateActionViewModel stateModel)
        {
            // Related entities are requested because MetadataTypesWorkflows is read from the
            // workflow below.
            var workflow = _workflowService.GetById(stateModel.WorkflowId, withRelatedEntities: true);
            var metadataTypes = new List<MetadataType>();

            if(workflow != null)
            { 
                // Several links may point at the same metadata type, so the ids are made distinct
                // before matching them against all metadata types.
                var metadataTypeIds = workflow.MetadataTypesWorkflows.Select(m => m.MetadataTypeId.Value).Distinct().ToList();
                metadataTypes = _metadataTypeService.GetAll().Where(m => metadataTypeIds.Contains(m.Id.Value)).ToList();
            }

            // One metadata type shown in the portal menu is enough to stamp the update time. If
            // the workflow is not found the list stays empty and nothing is stamped.
            if(metadataTypes.Any(m => m.ShowInPortalMenu == true))
            {
                _portalMenuService.SetPortalMenuLastDateTimeUpdate();
            }
        }

        /// <summary>
        /// Feeds a Kendo grid. ToDataSourceResult applies the request's paging, sorting and
        /// filtering to the list built in memory.
        /// </summary>
        public IActionResult GetStates(long id, [DataSourceRequest] DataSourceRequest request)
        {
            var viewModels = new List<StateActionViewModel>();
            var workflow = _workflowService.GetById(id);
            // An unknown workflow id gives the grid an empty result rather than an error.
            if(workflow is null)
                return this.Json(viewModels.ToDataSourceResult(request));

            IEnumerable<State> states = _stateService.GetByWorkflowId(workflow.Id.Value);

            // Each state is mapped through the same Load used by the edit form, so the grid rows
            // carry the same fields as the form.
            foreach(State element in states)
            {
                StateActionViewModel viewModel = new StateActionViewModel();
                viewModel.Load(element);
                viewModels.Add(viewModel);
            }

            return this.Json(viewModels.ToDataSourceResult(request));
        }

        public IActionResult StatesDelete(List<long> statesIds)
        {
            List<UserNotification> userNotifications = new List<UserNotification>();

            // Each id is deleted in its own service call. One failure, such as a state still
            // assigned to metadata, does not stop the remaining deletes.
            foreach(var id in statesIds)
            { 
                StatesManagementServiceResult result = _statesManagementService.DeleteState(id);
                UserNotification userNotification = null;
                string resultDescription = result.StatesManagementServiceResultEnum.GetDescription();

                if(result.StatesManagementServiceResultEnum == StatesManagementServiceResultEnum.DeleteSuccess)
                {
                    userNotification = new UserNotification("success", resultDescription);
                }
                else if(result.StatesManagementServiceResultEnum == StatesManagementServiceResultEnum.AssignedToMetadata ||
                        result.StatesManagementServiceResultEnum == StatesManagementServiceResultEnum.DeleteError)
                {
                    if(result.ErrorsDetails != null && result.ErrorsDetails.Any())
                    {
                        resultDescription += " : " + result.ErrorsDetails.ToHtmlList();
                    }

                    userNotification = new UserNotification("error", resultDescription);
                }

                // One notification per id, in the order the ids were given. For a result outside
                // the handled cases the entry is null.
                userNotifications.Add(userNotification);
            }

            return this.Json(userNotifications);
        }

        #endregion Actions
    }
}
