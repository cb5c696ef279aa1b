/*
 * Seeds task states by internal name, inserting a state with its start and final flags only when
 * no state with that name exists.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

using NLog;
namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class TaskStatesSeedingOperations : ITaskStatesSeedingOperations
    {
        private readonly ITaskStatesRecordRepository _taskStatesRecordRepository;

        public TaskStatesSeedingOperations(ITaskStatesRecordRepository taskStatesRecordRepository)
        {
            _taskStatesRecordRepository = taskStatesRecordRepository;
        }

        public TaskStatesRecord GetOrCreateTaskState(string internalName, string internalDescription, bool isStart = false, bool isFinal = false)
        {
            // Existing states are returned as stored, so a changed description or changed
            // IsStart/IsFinal flags passed here are not applied to them.
            var taskState = GetTaskStates(internalName);

            if (taskState == null)
            {
                taskState = new TaskStatesRecord
                {
                    InternalName = internalName,
                    InternalDescription = internalDescription,
                    IsStart = isStart,
                    IsFinal = isFinal
                 };
                _taskStatesRecordRepository.Save(taskState);
                Logger.Info($"Created TaskStatesRecord with id {taskState.EntityId}");
            }

            return taskState;
        }

        /// <summary>
        /// Matches on InternalName only; GetOrCreateTaskState treats a null result as a missing
        /// state and inserts one.
        /// </summary>
        public TaskStatesRecord GetTaskStates(string internalName)
        {
            return _taskStatesRecordRepository.GetFirst(e => e.InternalName == internalName);
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
