/*
 * Adds, updates and deletes workflow states, checking each change against the owning workflow
 * before anything is written. Both public methods report outcomes through a
 * StatesManagementServiceResult and catch exceptions from their main body, logging them and
 * mapping them to an error code. Upsert and delete share ValidateWorkflowModel, which loads the
 * workflow with related entities, applies the intended change to it in memory and runs workflow
 * validation on the result. Deletion first removes start-state settings, visibility options and
 * engine assignments, then either removes the state physically or marks it deleted.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Globalization;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Services.Workflows.WorkflowsValidation;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.ModelValidation;

using NLog;

using System;
using System.Collections.Generic;
using System.Linq;


namespace CalreVik.BLL.Services.Workflows.StatesManagement
{
    public class StatesManagementService : IStatesManagementService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IStateService _stateService;
        private readonly IStatesMetadataVisibilityOptionService _statesMetadataVisibilityOptionService;
        private readonly CalreVik.BLL.Core.Services.Globalization.Abstractions.IEntityTranslationProvider _entityTranslationProvider;
        private readonly ITranslationUpdateService _translationUpdateService;
        private readonly IWorkflowService _workflowService;
        private readonly IWorkflowValidation _workflowValidation;
        private readonly ITransitionsStartStateService _transitionsStartStateService;
        private readonly CalreVik.BLL.Core.Authentication.INavigationContextManager _navigationContextManager;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IMetadataStatesHistoryService _metadataStatesHistoryService;

        public StatesManagementService(IStateService stateService, IStatesMetadataVisibilityOptionService statesMetadataVisibilityOptionService,
            CalreVik.BLL.Core.Services.Globalization.Abstractions.IEntityTranslationProvider entityTranslationProvider, ITranslationUpdateService translationUpdateService,
            IWorkflowService workflowService, IWorkflowValidation workflowValidation, ITransitionsStartStateService transitionsStartStateService,
            CalreVik.BLL.Core.Authentication.INavigationContextManager navigationContextManager, IWorkflowEngine workflowEngine, IMetadataStatesHistoryService metadataStatesHistoryService)
        {
            _stateService = stateService;
            _statesMetadataVisibilityOptionService = statesMetadataVisibilityOptionService;
            _entityTranslationProvider = entityTranslationProvider;
            _translationUpdateService = translationUpdateService;
            _workflowService = workflowService;
            _workflowValidation = workflowValidation;
            _transitionsStartStateService = transitionsStartStateService;
            _navigationContextManager = navigationContextManager;
            _workflowEngine = workflowEngine;
            _metadataStatesHistoryService = metadataStatesHistoryService;
        }

        /// <summary>
        /// Refuses states assigned to metadata before any validation runs. Any exception from
        /// loading, checking, validating or deleting is logged and returned as DeleteError with
        /// ErrorsDetails left null, so only validation failures carry messages.
        /// </summary>
        public StatesManagementServiceResult DeleteState(long stateId)
        {
            StatesManagementServiceResult result = new StatesManagementServiceResult();

            try
            {
                State state = _stateService.GetById(stateId, false, true);

                // Check if is assigned to metadata
                if (_stateService.IsAssignedToMetadata(stateId))
                {
                    // Short-circuits before validation, so ErrorsDetails stays null and nothing is
                    // deleted.
                    result.StatesManagementServiceResultEnum = StatesManagementServiceResultEnum.AssignedToMetadata;
                    return result;
                }

                // Validation runs on a copy of the workflow with this state and its start-state
                // links removed, so errors describe the workflow as it would be after deletion.
                IList<IEntityModelError> errors = ValidateWorkflowModel(state.WorkflowId, state, WorkflowOperation.Delete).ToList();
                if (!errors.Any())
                {
                    DeleteStateWithDependencies(state);
                    result.StatesManagementServiceResultEnum = StatesManagementServiceResultEnum.DeleteSuccess;
                }
                else
                {
                    result.ErrorsDetails = errors.Select(e => e.GetMessage()).ToList();
                    result.StatesManagementServiceResultEnum = StatesManagementServiceResultEnum.DeleteError;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error during deletion of state {stateId}");
                result.StatesManagementServiceResultEnum = StatesManagementServiceResultEnum.DeleteError;
            }

            return result;
        }

        /// <summary>
        /// For internal/test use only. DO NOT USE outside of controller logic because the following method does not
        /// check workflow and state validity (for example, verify that the state does not belong to a closed workflow).
        /// </summary>
        /// <param name="state"></param>
        /// <param name="forcePhysicalDeletion"></param>
        /// <exception cref="ArgumentNullException"></exception>
        internal void DeleteStateWithDependencies(State state, bool forcePhysicalDeletion = false)
        {
            if (state == null) throw new ArgumentNullException(nameof(state));

            // GetValueOrThrow stops here when the state has no Id, which lets the later lines read
            // state.Id.Value directly. Start-state settings and visibility options are removed
            // before the state itself.
            List<TransitionsStartState> settings = _transitionsStartStateService.GetByStateId(state.Id.GetValueOrThrow("State id is null")).ToList();
            _transitionsStartStateService.DeleteListPhysical(settings);

            _statesMetadataVisibilityOptionService.DeleteListPhysical(_statesMetadataVisibilityOptionService.GetByStateId(state.Id.Value).ToList());

            _workflowEngine.UnassignState(state); // Remove transitions as some may be based on the state
            if (forcePhysicalDeletion)
            {
                // Only the forced path removes metadata state history.
                IList<MetadataStatesHistory> metadataHistoryItems = _metadataStatesHistoryService.GetByState(state.Id.Value);
                _metadataStatesHistoryService.DeleteListPhysical(metadataHistoryItems);
            }

            // A forced call always deletes physically. Otherwise the state service decides, and a
            // state it rejects is soft-deleted with the current user id and saved instead.
            if (forcePhysicalDeletion || _stateService.IsPhysicalDeletable(state.Id.Value))
                _stateService.DeletePhysical(state);
            else
            {
                state.MarkForDeletion(_navigationContextManager.UserId);
                _stateService.Save(state);
            }
        }

        /// <summary>
        /// A model without Id adds a new state, and one with Id updates the stored state. The
        /// duplicate check runs outside the try block, so its exceptions reach the caller; failures
        /// after that point return AddError or UpdateError.
        /// </summary>
        public StatesManagementServiceResult UpsertState(IStateActionViewModel stateModel, IList<long> visibilityOptionsIds, long? expirationTransitionId)
        {
            if (stateModel == null) throw new ArgumentNullException();

            StatesManagementServiceResult result = new StatesManagementServiceResult();

            // Check state unicity
            if (_stateService.Exists(stateModel.WorkflowId, stateModel.Label, stateModel.Id))
            {
                result.StatesManagementServiceResultEnum = StatesManagementServiceResultEnum.AlreadyExist;
                return result;
            }

            try
            {
                State state = null;

                if (!stateModel.Id.HasValue)
                {
                    Logger.Info($"Add state {stateModel.Label} to Workflow {stateModel.WorkflowId}");
                    state = new State(_entityTranslationProvider);
                    // Label and description are set on the entity only for a new state. On update
                    // they reach the database solely through the translation update below.
                    state.SetInternalFields(stateModel.Label, stateModel.Description);
                    state.WorkflowId = stateModel.WorkflowId;
                }
                else
                {
                    Logger.Info($"Update state {stateModel.Label} of Workflow {stateModel.WorkflowId}");
                    state = _stateService.GetById(stateModel.Id.Value, false, false);
                }

                // These fields are applied on both paths before validation, so the validator sees
                // the new values.
                state.DaysBeforeExpiration = stateModel.DaysBeforeExpiration;
                state.DisplayColor = stateModel.Color;
                state.IsFinal = stateModel.IsFinal;
                state.ExpirationTransitionId = expirationTransitionId;

                // Validate the creation
                IList<IEntityModelError> errors = ValidateWorkflowModel(state.WorkflowId, state, stateModel.Id.HasValue ? WorkflowOperation.Update : WorkflowOperation.Add);
                // Returns before Save, so a state that fails validation is never persisted.
                if (errors.Any())
                {
                    result.StatesManagementServiceResultEnum = (stateModel.Id.HasValue) ? StatesManagementServiceResultEnum.UpdateError : StatesManagementServiceResultEnum.AddError;
                    result.ErrorsDetails = errors.Select(e => e.GetMessage()).ToList();
                    return result;
                }

                // Save the state
                _stateService.Save(state);

                // Save the description
                TranslationLabelValueHolder entityTranslationHolder = new TranslationLabelValueHolder { Description = stateModel.Description, MainLabel = stateModel.Label };
                // Runs after Save because the lines that follow read state.Id.Value, which for a
                // new state depends on Save having assigned an Id.
                TranslationLabelResult translationResult = _translationUpdateService.UpdateEntityTranslation(state, entityTranslationHolder);
                if (translationResult.TranslationResultEnum == TranslationResultEnum.UpdateSuccess)
                {
                    // The state is reloaded only when the translation update succeeds. Any other
                    // translation outcome still ends in a success result, with the in-memory
                    // entity returned.
                    state = _stateService.GetById(state.Id.Value, false, true);
                }

                // Save the visibility options
                _statesMetadataVisibilityOptionService.MergeListVisibilityOptions(state.Id.Value, visibilityOptionsIds);

                result.State = state;
                result.StatesManagementServiceResultEnum = (stateModel.Id.HasValue) ? StatesManagementServiceResultEnum.UpdateSuccess : StatesManagementServiceResultEnum.AddSuccess;

                return result;

            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error during saving state {stateModel.Label} to workflow : {stateModel.WorkflowId}");
                result.StatesManagementServiceResultEnum = (stateModel.Id.HasValue) ? StatesManagementServiceResultEnum.UpdateError : StatesManagementServiceResultEnum.AddError;
                return result;
            }

        }

        /// <summary>
        /// Works on the workflow as loaded and inserts a shallow copy of the state, not the
        /// caller's instance. For example, with states {1, 2, 3}, an Update of state 2 removes 2
        /// and appends the modified copy, giving {1, 3, 2'}. An Add only appends the copy, and a
        /// Delete removes state 2 along with its start-state links.
        /// </summary>
        private IList<IEntityModelError> ValidateWorkflowModel(long workflowId, State state, WorkflowOperation operation)
        {
            Workflow workflow = _workflowService.GetById(workflowId, withRelatedEntities: true);
            State stateModel = state.ShallowCopy();

            if (operation == WorkflowOperation.Delete || operation == WorkflowOperation.Update)
            {
                if (operation == WorkflowOperation.Delete)
                {
                    // Only Delete drops start-state links, so an Update is validated with its
                    // existing links intact.
                    workflow.TransitionStartStates.RemoveAll(t => t.StateId == stateModel.Id);

                }
                workflow.States.RemoveAll(e => e.Id == stateModel.Id);
            }
            if (operation == WorkflowOperation.Add || operation == WorkflowOperation.Update)
            {
                workflow.States.Add(stateModel);
            }


            // The sequence is materialized so callers can both test it with Any and map it to
            // messages.
            return _workflowValidation.ValidateWorkflow(workflow).ToList();
        }
    }
}
