/*
 * Moves metadata instances out of states that have an automatic expiration transition once they
 * have stayed in that state longer than the state's DaysBeforeExpiration. Execute loads those
 * states, the instances currently in them and each instance's latest state history. It then groups
 * the histories by state and hands the expired instances of each state to the workflow engine.
 * Unlike the other jobs, it records no execution history and catches nothing.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using Quartz;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.BLL.Services.Scheduling.Execution.Jobs
{
    public sealed class WorkflowTransitionValidationJob : JobBase, IJob
    {
        private readonly IStateService _stateService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IMetadataStatesHistoryService _metadataStatesHistoryService;
        private readonly IWorkflowEngine _workflowEngine;

        public WorkflowTransitionValidationJob(
            IScheduleExecutionStatusService scheduleExecutionStatusService,
            IScheduleService scheduleService,
            IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService,
            IStateService stateService,
            IMetadataInstanceService metadataInstanceService,
            IMetadataStatesHistoryService metadataStatesHistoryService,
            IWorkflowEngine workflowEngine) : base(scheduleExecutionStatusService, scheduleService, scheduleExecutionHistoriesManagementService)
        {
            _stateService = stateService;
            _metadataInstanceService = metadataInstanceService;
            _metadataStatesHistoryService = metadataStatesHistoryService;
            _workflowEngine = workflowEngine;
        }

        Task IJob.Execute(IJobExecutionContext context)
        {
            var statesWithTransitions = _stateService.GetStatesWithAutomaticTransitions();

            // State and instance ids must be non-null and unique, because ToDictionary throws on a
            // duplicate key and .Value throws on a null Id.
            var statesDictionary = statesWithTransitions.ToDictionary(s => s.Id.Value);

            var idStates = statesWithTransitions.Select(s => s.Id.Value).ToList();

            var metadataInstances = _metadataInstanceService.GetByStateIds(idStates).Cast<IWorkflowApplicable>().ToList();

            var metadataInstanceDictionary = metadataInstances.ToDictionary(m => m.Id.Value);

            // These history entries give the time each instance entered its state.
            var metadataStatesHistories = _metadataStatesHistoryService.GetLatestByIWorkflowApplicableList(metadataInstances);

            foreach (var metadataStatesHistoryByState in metadataStatesHistories.GroupBy(msh => msh.StateId.Value))
            {
                // Histories whose state is not one of the loaded states are skipped.
                statesDictionary.TryGetValue(metadataStatesHistoryByState.Key, out var state);
                if (state != null)
                {
                    var dateTimeNow = System.DateTime.UtcNow;
                    // An instance expires when the history's CreationTime plus
                    // DaysBeforeExpiration is before now: with 10 days, an entry created 12 days
                    // ago is expired. Each such history is mapped to its loaded instance, and
                    // instances whose current StateId differs from this state are dropped.
                    var metadataInstancesObsolete = metadataStatesHistoryByState.Where(msh => msh.CreationTime.Value.AddDays(state.DaysBeforeExpiration.Value) < dateTimeNow)
                                                        .Select(msh => metadataInstanceDictionary[msh.MetadataId.Value]).Where(m => m.StateId == state.Id).ToList();
                    // The state's expiration transition runs once for the whole batch of expired
                    // instances, flagged as a scheduled execution.
                    _workflowEngine.ExecuteTransition(state.ExpirationTransitionId.Value, metadataInstancesObsolete, null, scheduleExecution: true);
                }
            }

            return Task.CompletedTask;
        }
    }
}
