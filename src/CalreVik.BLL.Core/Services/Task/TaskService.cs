using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Mapping.DALToBLL.Task;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Task;
using CalreVik.Contracts.Constants;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Task;

using Task = CalreVik.BLL.Core.Entities.Tasks.Task;

/// <summary>
/// Services for Task entities
/// </summary>
public class TaskService : ITaskService
{
	private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

	#region Private properties

	private readonly TasksDALToBLLMapper _mapper;

	private readonly ITasksRecordRepository _repository;

	private readonly IEntityModelErrorFactory _modelAnomalyFactory;

	private readonly IMetadataTaskService _metadataTaskService;

	private readonly ITaskStateService _taskStateService;

	private readonly IStatesHistoryService _statesHistoryService;

	private readonly IAssignmentService _taskAssignmentService;

	#endregion

	public TaskService(ITasksRecordRepository repository,
		TasksDALToBLLMapper mapper,
		IEntityModelErrorFactory modelAnomalyFactory,
		IMetadataTaskService metadataTaskService,
		ITaskStateService taskStateService,
		IStatesHistoryService statesHistoryService,
		IAssignmentService taskAssignmentService)
	{
		_repository = repository;
		_mapper = mapper;
		_modelAnomalyFactory = modelAnomalyFactory;
		_metadataTaskService = metadataTaskService;
		_taskStateService = taskStateService;
		_statesHistoryService = statesHistoryService;
		_taskAssignmentService = taskAssignmentService;
	}

	#region ITaskService members

	/// <summary>
	/// Gets all IEnumerable{Task} in the repository
	/// </summary>
	/// <returns>All te entities Tasks in the repository, including the logical deleted ones</returns>
	public IEnumerable<Task> GetAll()
	{
		return _mapper.MapList(_repository.GetAll());
	}

	/// <summary>
	/// Gets all IEnumerable{Task} in the repository that are not logical deleted
	/// </summary>
	/// <returns>All te non logical deleted entities Tasks in the repository</returns>
	public IEnumerable<Task> GetAllNonDeleted()
	{
		return _mapper.MapList(_repository.GetAllNonDeleted());
	}

	/// <summary>
	/// Gets the Task entity by id
	/// </summary>
	/// <param name="id">Id to search for the Task entity</param>
	/// <param name="allowNonExisting">If false, will throw an exception if the entity doesn't exist in the data source. Else null.</param>
	/// <returns>Task with such id, if found. Else null or an exception, depending on allowNonExisting</returns>
	public Task? GetById(long id, bool allowNonExisting = true)
	{
		TasksRecord tasksRecord = _repository.GetById(id);
		if (tasksRecord == null)
		{
			// With allowNonExisting true, which is the default, a missing record gives null rather
			// than an exception.
			if (allowNonExisting is false)
				throw new TechnicalException(TechnicalExceptionCodesEnum.DataNotFound,
				$"The Task entity with id {id} does not exists");
			else return null;
		}

		return _mapper.Map(tasksRecord);
	}

	/// <summary>
	/// Gets a list of Tasks entity by ids
	/// </summary>
	/// <param name="taskIds">List of ids to search for the Tasks entity</param>
	/// <param name="excludeDeleted">Should deleted entities be excluded</param>
	/// <returns>List of Tasks with such ids that were found</returns>
	public List<Task> GetByIds(List<long> taskIds, bool excludeDeleted = true)
	{

		List<TasksRecord> list = [];
		// We extract ids from the list in groups of less than 2100 at a time since the IN clause for linq2sql has a limit
		// of less than 2100 entries

		foreach (List<long> ids in IEnumerableTools.SplitList(taskIds, SettingConsts.MaximumElementsForCriteria))
		{
			// With excludeDeleted true, a record is kept only when both DeleteUserId and
			// DeleteTime are null. An empty id list runs no query and returns an empty list.
			list.AddRange(_repository.GetList(e => ids.Contains(e.TaskId)
												   && (excludeDeleted == false ||
														(e.DeleteUserId == null && e.DeleteTime == null))));
		}

		return _mapper.MapList(list);
	}

	/// <summary>
	/// Saves a Task entity
	/// </summary>
	/// <param name="task">The Task entity to save</param>
	public void Save(Task task)
	{
		// Items flagged for deletion skip validation so that a logical delete still goes through
		// when the values are invalid.
		if (!task.DeleteAtNextSave)
		{
			Logger.Trace($"Attempts to save Task with id {task.Id}");
			List<IEntityModelError> errors = ValidateBeforeSave(task).ToList();
			if (errors.Any())
			{
				throw new DataValidationException(task.PrintableIdentifier, "The object can't be saved with its current values", errors);
			}
		}
		else
		{
			Logger.Trace($"Attempts to logical delete Task with id {task.Id}");
		}

		// Convert to DAL
		TasksRecord? tasksRecord = _mapper.ReverseMap(task);

		// Save the DAL object through the repository
		_repository.Save(tasksRecord);

		if (task.DeleteAtNextSave)
		{
			// The flag is cleared only after the repository save returns, so if the save fails the
			// item is still marked for deletion.
			task.DeleteAtNextSave = false;
		}

		// If the BLL object was new, it should be udpated with the assigned id
		if (task.IsNew)
			task.Id = tasksRecord.TaskId;
	}

	/// <summary>
	/// Saves a list of Task entities
	/// </summary>
	/// <param name="tasks">The list of Task entities to save</param>
	public void SaveList(IList<Task> tasks)
	{
		// Every item is validated before anything is written, so one invalid item aborts the whole
		// list and nothing is saved.
		foreach (Task? task in tasks.Where(u => !u.DeleteAtNextSave))
		{
			List<IEntityModelError> errors = ValidateBeforeSave(task).ToList();
			if (errors.Any())
			{
				throw new DataValidationException(task.PrintableIdentifier, "The object can't be saved with its current values", errors);
			}
		}

		List<TasksRecord>? tasksRecords = _mapper.ReverseMapList(tasks);
		_repository.SaveList(tasksRecords);
		for (int i = 0; i < tasksRecords.Count; i++)
		{
			if (tasksRecords[i] == null)
			{
				throw new TechnicalException(TechnicalExceptionCodesEnum.SaveError, "Null object returned from DAL after Save");
			}

			if (tasksRecords[i].TaskId == 0)
			{
				throw new TechnicalException(TechnicalExceptionCodesEnum.SaveError, "Null id or default value id returned from DAL after Save");
			}

			// If an object is re-saved with id preset
			if (tasks[i].Id is not null)
			{
				if (tasks[i].Id != tasksRecords[i].TaskId)
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.SaveError,
						"Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
				}

				continue;
			}

			// New items take the id the repository assigned, found by position in the record list.
			tasks[i].Id = tasksRecords[i].TaskId;
		}
	}

	/// <summary>
	/// Validates a Task entity before saving
	/// </summary>
	/// <param name="task">Task entity to validate</param>
	/// <returns>The list of model validation errors</returns>
	public IEnumerable<IEntityModelError> ValidateBeforeSave(Task task)
	{
		return task.Validate(_modelAnomalyFactory);
	}

	/// <summary>
	/// Physically deletes a Task from the repository
	/// </summary>
	/// <param name="task">The entity Task to delete</param>
	public void DeletePhysical(Task task)
	{
		if (task is null)
		{
			throw new ArgumentNullException(nameof(task));
		}

		Logger.Trace($"Attempts to delete Task with id {task.Id}");

		if (task.Id is null)
		{
			throw new ArgumentException($"Unable to delete Task object with primary key = null");
		}

		TasksRecord? record = _repository.GetById(task.Id.Value);
		if (record is null)
		{
			throw new TechnicalException(TechnicalExceptionCodesEnum.DataNotFound,
				$"The DAL object Task with Id {task.Id} does not exist");
		}


		_repository.Delete(record);
		// Clearing the id marks the in-memory object as no longer stored.
		task.Id = null;
	}

	/// <summary>
	/// Physically deletes a Task from the repository
	/// </summary>
	/// <param name="taskId">The id of the entity Task to delete</param>
	public void DeletePhysical(long taskId)
	{
		// Only the id is set; DeletePhysical then reloads the stored record by that id before
		// deleting it.
		Task Task = new() { Id = taskId };
		DeletePhysical(Task);
	}


	/// <summary>
	/// Physically deletes a list of Task from the repository.
	/// Is transactional.
	/// </summary>
	/// <param name="tasks">The list of entities Task to delete.</param>
	public void DeleteListPhysical(IList<Task> tasks)
	{
		if (tasks is null)
		{
			throw new ArgumentNullException(nameof(tasks));
		}

		// The null-id check runs before the empty check, but an empty list passes both and returns
		// without touching the repository.
		if (tasks.Any(e => e.Id == null))
		{
			throw new ArgumentException($"Unable to delete Task object with primary key = null");
		}

		if (!tasks.Any())
		{
			return;
		}

		Logger.Trace("Attempts to delete a list of " + tasks.Count + " tasks");
		List<TasksRecord> list = _mapper.ReverseMapList(tasks);
		_repository.DeleteList(list);

		// Ids are reset only after DeleteList returns, so if it fails the items keep their ids.
		foreach (Task? u in tasks)
		{
			u.Id = null;
		}
	}

	/// <summary>
	/// Gets tasks associated with a given metadata ID.
	/// </summary>
	/// <param name="metadataId">The ID of the metadata.</param>
	/// <returns>List of tasks associated with the specified metadata ID.</returns>
	public List<Task> GetTasksForMetadataId(long metadataId)
	{
		// Assignment rows are filtered in memory after a full read; their TaskId values are then
		// matched against each record's EntityId.
		List<long?> metadataTaskIds = _metadataTaskService.GetAll().Where(mt => mt.MetadataId == metadataId).Select(x => x.TaskId).ToList();

		// Only non-deleted records are kept, and null ids in the list match records whose EntityId
		// is null.
		IEnumerable<TasksRecord> tasksTmp = _repository.GetAllNonDeleted().Where(t => metadataTaskIds.Contains(t.EntityId));

		return _mapper.MapList(tasksTmp);
	}

	/// <summary>
	/// Gets the tasks assigned to each of the specified role IDs.
	/// </summary>
	/// <param name="roleIds">The IDs of the roles to filter by.</param>
	/// <returns>Tasks grouped by role ID, for the roles having at least one task.</returns>
	public Dictionary<long, List<Task>> GetTasksForRoleIds(List<long> roleIds)
	{
		var groupDictionary = _taskAssignmentService.GetAll()
			.Where(mt => mt.RoleId.HasValue && roleIds.Contains(mt.RoleId.Value))
			.GroupBy(x => x.RoleId!.Value)
			.ToDictionary(
				x => x.Key,
				x => x.Select(ta => ta.TaskId!.Value)
			);

		var flatIdList = groupDictionary.SelectMany(x => x.Value).ToList();

		// GetByIds excludes deleted items by default, so deleted items disappear from every role's
		// list below.
		var tasksDicIds = GetByIds(flatIdList).ToDictionary(x => x.Id);

		// Ids without a loaded item are skipped, and roles left with no items are removed, so a
		// role can be absent from the result even though it has assignments.
		return groupDictionary.ToDictionary(
			x => x.Key,
			x => x.Value
				.Where(t => tasksDicIds.Keys.Contains(t))
				.Select(t => tasksDicIds[t]).ToList()
		)
		.Where(r => r.Value.Any())
		.ToDictionary(x => x.Key, x => x.Value);
	}

	/// <summary>
	/// Gets all non-closed tasks for a metadata
	/// </summary>
	/// <param name="metadataId">The ID of the metadata.</param>
	/// <returns>List of non-closed tasks for the metadata.</returns>
	public List<Task> GetNonClosedTasksForMetadataId(long metadataId)
	{
		IEnumerable<long?> metadataTaskIds = _metadataTaskService.GetAll().Where(mt => mt.MetadataId == metadataId).Select(x => x.TaskId).ToList();

		List<TasksRecord> tasks = _repository.GetAllNonDeleted()
			.Where(t => metadataTaskIds.Contains(t.EntityId))
			.ToList();

		TaskState tmpTaskState = _taskStateService.GetByName("Closed");

		List<TasksRecord> nonClosedTasksRecord = [];

		foreach (TasksRecord task in tasks)
		{
			// The current state is the history row not yet updated, meaning both UpdateTime and
			// UpdateUserId are null; if several rows match, the first one returned wins.
			StatesHistory? taskStateHistory = _statesHistoryService.GetStatesHistoriesForTask(task.TaskId)
				.FirstOrDefault(tsh => !tsh.UpdateTime.HasValue && !tsh.UpdateUserId.HasValue);
			if (taskStateHistory is not null)
			{
				// An item counts as open when its current state's InternalName differs from that
				// of the state named "Closed"; an item whose current history row has no state id
				// throws instead of being skipped.
				if (_taskStateService.GetById(taskStateHistory.TaskStateId.GetValueOrThrow($"The current task state history Id is null for the task having the id {task.TaskId}")).InternalName != tmpTaskState.InternalName)
				{
					nonClosedTasksRecord.Add(task);
				}
			}
			else
			{
				// An item with no current history row is logged and left out of the result, so it
				// is treated neither as open nor as an error for the caller.
				Logger.Error($"Unable to find state history for task with id {task.TaskId} for metadata with id {metadataId}");
			}
		}

		return _mapper.MapList(nonClosedTasksRecord);
	}

	/// <summary>
	/// Gets all non-closed tasks
	/// </summary>
	/// <returns>List of non-closed tasks</returns>
	public List<Task> GetNonClosedTasks()
	{

		// One state lookup and one history query are made per non-deleted item, so the cost grows
		// with the number of such items.
		List<TasksRecord> tasks = _repository.GetAllNonDeleted().ToList();

		TaskState tmpTaskState = _taskStateService.GetByName("Closed");

		List<TasksRecord> nonClosedTasksRecord = [];

		foreach (TasksRecord task in tasks)
		{
			// Same rule as for a single record: the current state is the history row with no
			// update time and no update user.
			StatesHistory? taskStateHistory = _statesHistoryService.GetStatesHistoriesForTask(task.TaskId).FirstOrDefault(tsh => !tsh.UpdateTime.HasValue && !tsh.UpdateUserId.HasValue);
			if (taskStateHistory is not null)
			{
				if (_taskStateService.GetById(taskStateHistory.TaskStateId.GetValueOrThrow($"The current task state history Id is null for the task having the id {task.TaskId}")).InternalName != tmpTaskState.InternalName)
				{
					nonClosedTasksRecord.Add(task);
				}
			}
			else
			{
				// Items lacking a current history row are logged and dropped from the result
				// rather than failing the whole call.
				Logger.Error($"Unable to find state history for task with id {task.TaskId}");
			}
		}

		return _mapper.MapList(nonClosedTasksRecord);
	}

	public List<Task> GetNonDeletedTasksCreatedByUser(long userId)
	{
		// The DeleteUserId check repeats the filter already applied by GetAllNonDeleted.
		return GetAllNonDeleted().Where(t => t.CreationUserId == userId && t.DeleteUserId == null).ToList();
	}

	#endregion ITaskService members
}
