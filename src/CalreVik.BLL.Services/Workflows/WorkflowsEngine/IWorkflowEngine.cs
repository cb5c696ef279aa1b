using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.Contracts.Constants.Workflows;

namespace CalreVik.BLL.Services.Workflows.WorkflowsEngine
{

    /// <summary>
    /// Contract of the workflow engine. Workflows, target types and transitions are addressed by
    /// long ids, and the acting user is given either as an id or as IUserExtendedInfos.
    /// </summary>
    public interface IWorkflowEngine
    {
        State ApplyDefaultTransitionOnMetadataInstance(MetadataInstance metadataInstance, IUserExtendedInfos user);

        /// <summary>
        /// Applies workflows to every instance in the list and saves the whole list in one bulk
        /// operation instead of one save per instance.
        /// </summary>
        List<FieldValue> ApplyWorkflowsForMetadataInstancesAndBulkSaveListMetadataInstances(List<MetadataInstance> metadataInstances, long userId);

        void ApplyWorkflow(long workflowId, long userId);

        void ApplyWorkflows(IList<long> workflowIdList, TargetWorkflowEnum targetWorkflowEnum, long userId);

        void ApplyWorkflowsForTargetTypes(IList<long> targetTypeIdList, TargetWorkflowEnum targetWorkflowEnum, long userId);

        /// <summary>
        /// Overload for a single target type id. The other ApplyWorkflows takes a list of workflow
        /// ids, so the meaning of the long argument differs between the two.
        /// </summary>
        void ApplyWorkflows(long targetTypeId, TargetWorkflowEnum targetWorkflowEnum, long userId);

        void DisapplyWorkflow(long workflowId);

        void UnassignState(State state);

        /// <summary>
        /// Both flags default to false, so callers that omit them get neither the cancel transition
        /// nor the role-restricted result.
        /// </summary>
        IList<Transition> GetNextTransitions(long stateId, IUserExtendedInfos user, bool includeCancelTransition = false, bool onlySelectedRoles = false);

        void InitWorkflow(long workflowId, IWorkflowApplicable workflowApplicable, IUserExtendedInfos user);

        State GetInitialStateToApply(IWorkflowApplicable workflowApplicable);

        IEnumerable<long> GetAllowedStatesOfCreationWorkflow(IUserExtendedInfos user);

        IEnumerable<long> GetAllowedStateForMetadataType(long metadataTypeId, IUserExtendedInfos user);

        /// <summary>
        /// Restituisce gli Id degli stati su cui l'utente ha diritto di accesso (ha un ruolo a lui associato)
        /// </summary>
        IEnumerable<long> GetAllowedState(IUserExtendedInfos user);

        /// <summary>
        /// Restituisce gli Id degli stati su cui l'utente ha diritto di accesso (ha un ruolo a lui associato) con transizioni eseguibili.
        /// </summary>
        /// <param name="user">L'utente corrente.</param>
        /// <param name="ignoreFinalStates">Se true, gli stati finali non vengono inclusi nella lista.</param>
        /// <returns>Gli Id degli stati autorizzati.</returns>
        IEnumerable<long> GetAllowedStatesWithExecutableTransition(IUserExtendedInfos user, bool ignoreFinalStates = false);

        bool IsEventOnMetadataAnUpdate(IWorkflowApplicable workflowApplicable);

        /// <summary>
        /// The trigger id is nullable here, while CheckIfWorkflowMustBeApplied requires one.
        /// </summary>
        string GetTargetOperationOfEventTrigger(long? eventTriggerId);

        bool CheckIfWorkflowMustBeApplied(long eventTriggerId, long targetTypeId, TargetWorkflowEnum targetWorkflowEnum);

        /// <summary>
        /// Runs one transition over the whole list of applicables for the same user and returns a
        /// single State. Execution is immediate unless scheduleExecution is set.
        /// </summary>
        State ExecuteTransition(long transitionId, List<IWorkflowApplicable> workflowApplicables, IUserExtendedInfos user, bool scheduleExecution = false);

        void UpdateWorkFlowIfNeccessary(IUserExtendedInfos user, MetadataInstance metadataInstance, string metadataOriginKeys);
    }
}
