/*
 * Manages tasks that are attached to metadata instances. It creates or updates a task together
 * with its assignment, translation, metadata link and state history. It logically deletes one or
 * several tasks after a per-domain rights check, and it moves a task to a chosen state. Public
 * methods catch exceptions and report them as an Error value in a TaskManagementResult instead of
 * throwing. Assignments arrive as strings whose first character picks user or role and whose
 * remainder is the id, and each successful change ends with a notification mail linking to the
 * task's metadata instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Task;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Tasks.TaskEmailing;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Globalization;
using CalreVik.Framework.Extensions;

namespace CalreVik.BLL.Services.Tasks
{
    using Task = CalreVik.BLL.Core.Entities.Tasks.Task;

    /// <summary>
    /// Holds no state besides the injected services, so every call reads and writes through them
    /// and instances can serve repeated calls.
    /// </summary>
    public class MetadataTasksManagementService : IMetadataTasksManagementService
    {
        private readonly ITranslationUpdateService _translationUpdateService;
        private readonly ITaskService _taskService;
        private readonly IMetadataTaskService _metadataTaskService;
        private readonly IAssignmentService _assignmentService;
        private readonly IStatesHistoryService _statesHistoryService;
        private readonly ITaskStateService _taskStateService;
        private readonly IRoleService _roleService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IActingUserManager _actingUserManager;
        private readonly IMetadataTaskEmailService _metadataTaskEmailService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IUserService _userService;
        private readonly IMetadataUrlProvider _metadataUrlProvider;
        private readonly IUserSecurityService _userSecurityService;
        /// <summary>
        /// Shared by all instances; each catch block logs here before turning the exception into a
        /// result value.
        /// </summary>
        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Only stores the injected services without checks, so a null service surfaces as an
        /// exception on first use, which the public methods then report as Error.
        /// </summary>
        public MetadataTasksManagementService(ITranslationUpdateService translationUpdateService, ITaskService taskService, IMetadataTaskService metadataTaskService, IAssignmentService assignmentService, IStatesHistoryService statesHistoryService, ITaskStateService taskStateService, IRoleService roleService, INavigationContextManager navigationContextManager, IActingUserManager actingUserManager, IMetadataTaskEmailService metadataTaskEmailService, IMetadataInstanceService metadataInstanceService, IUserService userService, IMetadataUrlProvider metadataUrlProvider, IUserSecurityService userSecurityService)
        {
            _translationUpdateService = translationUpdateService;
            _taskService = taskService;
            _metadataTaskService = metadataTaskService;
            _assignmentService = assignmentService;
            _statesHistoryService = statesHistoryService;
            _taskStateService = taskStateService;
            _roleService = roleService;
            _navigationContextManager = navigationContextManager;
            _actingUserManager = actingUserManager;
            _metadataTaskEmailService = metadataTaskEmailService;
            _metadataInstanceService = metadataInstanceService;
            _userService = userService;
            _metadataUrlProvider = metadataUrlProvider;
            _userSecurityService = userSecurityService;
        }

        /// <summary>
        /// A non-null taskId means update and a null one means create. assignment must be "U" or
        /// "R" followed by an id, for example "U42" for user 42. Returns UpdateSuccess or
        /// AddSuccess with the task, the assignment and its label. A create whose assignment has no
        /// usable prefix returns RoleOrUserNotFound, and any exception returns Error.
        /// </summary>
        public TaskManagementResult Save(long? taskId, long metadataId, string name, string description, string assignment, DateTime deadLine, long actionUserId, INavigationRightsCache navigationRightsCache)
        {
            try
            {
                // 2 case : Update or Create a task
                // For an update mode
                if (taskId != null)
                {
                    // Get the task entity
                    var taskEntityToUpdate = _taskService.GetById(taskId.Value);

                    // Get the current task assignment
                    var currentTaskAssignment = _assignmentService.GetCurrentByTaskId(taskId.Value);
                    // Without a current assignment there is nothing to compare the requested one
                    // against, so the update stops before anything is saved.
                    if (currentTaskAssignment is null)
                    {
                        Logger.Error($"Unable to find task assignment for task with id {taskId}");
                        return GetServiceResult(null, TaskManagementResultEnum.Error);
                    }

                    // Update the task assignment if needed
                    var newTaskAssignment = UpdateTaskAssignmentIfNeeded(taskEntityToUpdate, currentTaskAssignment, assignment);

                    // Get the role label assignment
                    var roleLabelAssignment = GetLabelAssignment(newTaskAssignment);

                    // Update the deadline
                    // Convert the new deadline to UTC time 
                    var deadLineTimeUtc = DateTime.SpecifyKind(deadLine, DateTimeKind.Utc);

                    // Convert the deadline to the time zone of the user
                    taskEntityToUpdate.DeadLine = DataTypeConversionManager.ConvertToTimeZoneUser(deadLineTimeUtc);

                    // Update the modified task
                    if (taskEntityToUpdate != null)
                    {
                        // The deadline above was relabelled as UTC by SpecifyKind without shifting
                        // its clock time, for example 14:00 stays 14:00, before the user time zone
                        // conversion. Tracking uses the caller-supplied actionUserId, while a
                        // replaced assignment is marked deleted with the navigation context's user
                        // id.
                        taskEntityToUpdate.ManageTrackingProperties(actionUserId);

                        _taskService.Save(taskEntityToUpdate);
                        // The task is saved before its name and description are written, because
                        // they are stored as translations of the saved entity rather than as
                        // fields set here.
                        _translationUpdateService.AddOrUpdateTranslation(taskEntityToUpdate, name, description, null);

                        // Only if the assignment has changed send the mail
                        if (newTaskAssignment.Id != currentTaskAssignment.Id)
                        {
                            // UpdateTaskAssignmentIfNeeded returns the same object when nothing
                            // changed or when replacing failed, so equal Ids mean no mail. A
                            // freshly saved replacement always has a different object and Id.
                            ManageSendMailForCreationOrUpdate(metadataId, newTaskAssignment, navigationRightsCache);
                        }

                        return GetServiceResult(taskEntityToUpdate, TaskManagementResultEnum.UpdateSuccess, newTaskAssignment, roleLabelAssignment);
                    }
                }

                // Case of a create
                return CreateNewTaskWithRelatedEntitiesAndSendEmail(metadataId, name, description, assignment, deadLine, actionUserId, navigationRightsCache);
            }
            catch (Exception e)
            {
                // Exceptions from lookups, saves, translations or mail all land here, so a mail
                // failure after a successful save still reports Error.
                Logger.Error(e, $"Error occured while saving task and it's related entities for task with id {taskId}");
                return GetServiceResult(null, TaskManagementResultEnum.Error);
            }
        }

        private Assignment UpdateTaskAssignmentIfNeeded(Task taskToUpdate, Assignment currentTaskAssignment, string newAssignment)
        {
            var newTaskAssignment = currentTaskAssignment;
            try
            {
                // Distinguish the user and the role from the assignment
                long? userId = null;
                long? roleId = null;

                // If it's a user
                if (newAssignment.StartsWith("U"))
                {
                    userId = (long)Convert.ToDouble(newAssignment.Substring(1));
                }
                else
                {
                    roleId = (long)Convert.ToDouble(newAssignment.Substring(1));
                }

                // Create a new assignment to plug to the task if the assignments are different
                if (currentTaskAssignment.UserId != userId || currentTaskAssignment.RoleId != roleId)
                {
                    // Delete the previous assignment
                    currentTaskAssignment.MarkForDeletion(_navigationContextManager.UserId);
                    // Runs only when either id differs, for example current user 42 and new "R7".
                    // The old row is marked deleted and saved before the new one is created;
                    // matching ids cause no write at all.
                    _assignmentService.Save(currentTaskAssignment);

                    var newAssignmentToPlug = new Assignment
                    {
                        TaskId = taskToUpdate.Id,
                        RoleId = roleId,
                        UserId = userId
                    };

                    // The new assignment points at the existing task Id and carries exactly one of
                    // RoleId or UserId, taken from the parsed prefix.
                    _assignmentService.Save(newAssignmentToPlug);

                    newTaskAssignment = newAssignmentToPlug;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error occured while deleting the previous assignment and saving the new one for task with id {taskToUpdate.Id}");
            }

            return newTaskAssignment;
        }

        /// <summary>
        /// Builds the display label for an assignment. It uses the role's label when RoleId is set,
        /// else the user's full name, else an empty string. A role lookup returning null gives a
        /// null label, and any exception is logged and leaves the empty string.
        /// </summary>
        private string GetLabelAssignment(Assignment taskAssignment)
        {
            var result = string.Empty;
            try
            {
                if (taskAssignment.RoleId != null)
                {
                    var roleAssignment = _roleService.GetById(taskAssignment.RoleId.GetValueOrThrow("Unable to retrieve the role (assignment) for the task under creation"));
                    result = roleAssignment?.GetLabel();
                }
                else if (taskAssignment.UserId != null)
                {
                    var userAssignment = _userService.GetById(taskAssignment.UserId.GetValueOrThrow("Unable to retrieve the user (assignment) for the task under creation"));
                    result = UserHelper.GetFullName(userAssignment);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error occured while retrieving the label of the assignment with id : {taskAssignment.Id}");
            }

            return result;
        }

        /// <summary>
        /// Runs the create path in a fixed order. The assignment is validated first, then the task
        /// is saved to obtain its Id. The translation, metadata link, starting state history entry
        /// and assignment all copy that Id, and the mail goes last. An invalid assignment returns
        /// before anything is written.
        /// </summary>
        private TaskManagementResult CreateNewTaskWithRelatedEntitiesAndSendEmail(long metadataId, string name, string description, string assignment, DateTime deadLine, long creationUserId, INavigationRightsCache navigationRightsCache)
        {
            // Manage the assignment role or user
            if (VerifyAndTreatAssignmentTask(assignment, out var roleId, out var userId, out var labelAssignment, out var tempServiceResult))
            {
                // Here tempServiceResult is RoleOrUserNotFound, carrying the raw assignment string
                // and the starting state label.
                return tempServiceResult;
            }

            var newTask = new Task();
            newTask.SetInternalFields(name, description);

            // Convert the new deadline to UTC time
            var deadLineTimeUtc = DateTime.SpecifyKind(deadLine, DateTimeKind.Utc);

            // Convert the deadline to the timezone of the user
            newTask.DeadLine = DataTypeConversionManager.ConvertToTimeZoneUser(deadLineTimeUtc);

            newTask.ManageTrackingProperties(creationUserId);

            // Must come before every later save, since MetadataTask, StatesHistory and Assignment
            // all take newTask.Id.
            _taskService.Save(newTask);
            _translationUpdateService.AddOrUpdateTranslation(newTask, name, description, null);

            var metadataTask = new MetadataTask
            {
                MetadataId = metadataId,
                TaskId = newTask.Id
            };

            _metadataTaskService.Save(metadataTask);

            // New tasks always enter at the state returned by GetStartingState, and that state's
            // label is also returned in the result.
            var newState = _taskStateService.GetStartingState();
            var newStateHistory = new StatesHistory
            {
                TaskId = newTask.Id,
                TaskStateId = newState.Id
            };

            _statesHistoryService.Save(newStateHistory);

            var newAssignment = new Assignment()
            {
                TaskId = newTask.Id,
                RoleId = roleId,
                UserId = userId
            };

            _assignmentService.Save(newAssignment);

            // The mail is sent only after every entity is saved, so a failure while mailing leaves
            // a complete task behind while Save reports Error.
            ManageSendMailForCreationOrUpdate(metadataId, newAssignment, navigationRightsCache);

            return GetServiceResult(newTask, TaskManagementResultEnum.AddSuccess, newAssignment, labelAssignment, newState.GetLabel());
        }

        /// <summary>
        /// Shared by creation and reassignment. It loads the metadata instance, builds a
        /// PortalSheet-mode link to it and hands both to the mail service with the assignment.
        /// </summary>
        private void ManageSendMailForCreationOrUpdate(long metadataId, Assignment taskAssignment, INavigationRightsCache navigationRightsCache)
        {
            // Get the metadataInstance for the task
            var metadataInstance = _metadataInstanceService.GetById(metadataId);

            // Compute the redirection url for the mail
            var redirectionUrl = _metadataUrlProvider.ComputeRedirectUrl(metadataInstance, navigationRightsCache, MetadataRedirectionModes.PortalSheet);

            _metadataTaskEmailService.SendMailAfterTaskAssignment(metadataInstance, taskAssignment, redirectionUrl);
        }

        private bool VerifyAndTreatAssignmentTask(string assignment, out long? roleId, out long? userId, out string labelAssignment, out TaskManagementResult taskManagementResult)
        {
            taskManagementResult = new TaskManagementResult();
            roleId = null;
            userId = null;

            if (assignment.StartsWith("U"))
            {
                userId = (long)Convert.ToDouble(assignment.Substring(1));
            }

            if (assignment.StartsWith("R"))
            {
                roleId = (long)Convert.ToDouble(assignment.Substring(1));
            }

            labelAssignment = string.Empty;

            // The two prefixes exclude each other, so at most one of the lookups below runs.
            if (roleId != null)
            {
                var roleAssignment = _roleService.GetById(roleId.GetValueOrThrow("Unable to retrieve the role (assignment) for the task under creation"));
                labelAssignment = roleAssignment?.GetLabel();
            }

            if (userId != null)
            {
                var userAssignment = _userService.GetById(userId.GetValueOrThrow("Unable to retrieve the user (assignment) for the task under creation"));
                labelAssignment = UserHelper.GetFullName(userAssignment);
            }

            if (roleId == null && userId == null)
            {
                // The raw assignment string goes into the label slot, so the caller can show what
                // was rejected.
                taskManagementResult = GetServiceResult(null, TaskManagementResultEnum.RoleOrUserNotFound, null, assignment, _taskStateService.GetStartingState().GetLabel());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Name and description labels are null when entity is null, as on error results; the
        /// optional labels default to empty strings.
        /// </summary>
        private TaskManagementResult GetServiceResult(Task entity, TaskManagementResultEnum resultState, Assignment assignment = null, string roleLabelAssignment = "", string currentTaskState = "")
        {
            return new TaskManagementResult
            {
                Task = entity,
                LabelDescription = entity?.GetDescription(),
                LabelName = entity?.GetLabel(),
                TaskManagementResultEnum = resultState,
                Assignment = assignment,
                RoleAssignmentLabel = roleLabelAssignment,
                CurrentTaskStateLabel = currentTaskState
            };
        }

        /// <summary>
        /// Logically deletes one task if the acting user may do so, otherwise returns
        /// NoRightToDeleteTask. Label and task are put on the result even when the right is
        /// missing. A task whose Id is null leaves the result enum at its default value.
        /// </summary>
        public TaskManagementResult DeleteLogical(long taskId, INavigationRightsCache navigationRightsCache)
        {
            var result = new TaskManagementResult();
            try
            {
                // The null-forgiving access throws when no acting user is found, and the catch
                // turns that into Error.
                var actingUserId = _actingUserManager.GetCurrentlyActingUserId(true)!.Value;

                var taskEntity = _taskService.GetById(taskId);
                var deletableTaskIds = GetDeletableTaskIdsFromUserAndTasks(new List<Task> { taskEntity }, navigationRightsCache, actingUserId);

                result.LabelName = taskEntity.GetLabel();
                result.Task = taskEntity;

                if (!deletableTaskIds.Contains(taskId))
                {
                    result.TaskManagementResultEnum = TaskManagementResultEnum.NoRightToDeleteTask;
                }
                else if (taskEntity.Id != null)
                {
                    taskEntity.MarkForDeletion(actingUserId);

                    // Here the deletion mail is sent before the task is saved, the reverse of the
                    // order used in DeleteList.
                    SendMailForTaskDeletion(taskEntity, navigationRightsCache);

                    _taskService.Save(taskEntity);
                    result.TaskManagementResultEnum = TaskManagementResultEnum.DeleteSuccess;
                }
            }
            catch (Exception e)
            {
                result.TaskManagementResultEnum = TaskManagementResultEnum.Error;
                Logger.Warn(e, $"Error while trying to delete the task with the id : {taskId}");
            }

            return result;
        }

        /// <summary>
        /// Deletes several tasks with an all-or-nothing rights check: if any requested id is not
        /// deletable, nothing is deleted. For example, ids [1, 2] with only 1 deletable return
        /// NoRightToDeleteTask. Ids that match no task also fail the check, since they never appear
        /// among the deletable ids.
        /// </summary>
        public TaskManagementResult DeleteList(List<long> taskIds, INavigationRightsCache navigationRightsCache)
        {
            var result = new TaskManagementResult();
            var taskEntityToDelete = new Task();

            try
            {
                var actingUserId = _actingUserManager.GetCurrentlyActingUserId(true)!.Value;
                // Deferred query: ToList below evaluates it once and the foreach evaluates it
                // again.
                var tasksToDelete = _taskService.GetAll().Where(t => taskIds.Contains(t.Id!.Value));
                var deletableTaskIds = GetDeletableTaskIdsFromUserAndTasks(tasksToDelete.ToList(), navigationRightsCache, actingUserId);

                if (!taskIds.All(id => deletableTaskIds.Contains(id)))
                {
                    result.TaskManagementResultEnum = TaskManagementResultEnum.NoRightToDeleteTask;
                    return result;
                }

                foreach (var taskEntity in tasksToDelete)
                {
                    // Kept outside the loop so the catch can log which task was being processed
                    // when the exception occurred.
                    taskEntityToDelete = taskEntity;
                    if (taskEntity.Id != null)
                    {
                        result.LabelName = taskEntity.GetLabel();
                        // Overwritten on each pass, so the result ends up describing the last task
                        // processed.
                        result.Task = taskEntity;

                        taskEntity.MarkForDeletion(actingUserId);

                        _taskService.Save(taskEntity);

                        // Each task is saved before its mail. If a later task fails, the earlier
                        // ones stay deleted while the result becomes Error.
                        SendMailForTaskDeletion(taskEntity, navigationRightsCache);
                    }
                }

                result.TaskManagementResultEnum = TaskManagementResultEnum.DeleteListSuccess;
            }
            catch (Exception e)
            {
                result.TaskManagementResultEnum = TaskManagementResultEnum.Error;
                Logger.Warn(e, $"Error while trying to delete the task with the id : {taskEntityToDelete.Id}");
            }

            return result;
        }

        /// <summary>
        /// Returns ids of tasks the acting user may delete. A task qualifies when the domain of its
        /// first linked metadata instance grants the "Management_Administration_Tasks" feature, or
        /// when the acting user created it. Tasks with no linked metadata id are never returned,
        /// even for their creator.
        /// </summary>
        private List<long> GetDeletableTaskIdsFromUserAndTasks(List<Task> tasks, INavigationRightsCache navigationRightsCache, long actingUserId)
        {
            // Retrieve all tasks link to metadata

            var result = new List<long>();
            var tasksIds = tasks.Select(t => t.Id!.Value).ToList();

            var linkedMetadataIds = _metadataTaskService.GetMetadataIdsForTasks(tasksIds);
            var linkedMetadataIdsList = linkedMetadataIds.SelectMany(t => t.Value).Distinct().ToList();
            var metadataInstances = _metadataInstanceService.GetByIdsFromDataBase(linkedMetadataIdsList);
            // Maps each metadata id to its domain, so a task's domain is found in two lookups:
            // task to metadata, then metadata to domain.
            var metadataInstancesDomainIds = metadataInstances.ToDictionary(mi => mi.Id!.Value, mi => mi.GetDomainId());

            // Retrieve user rights for all found domains
            var userRightsIds = metadataInstancesDomainIds.Select(dmi => dmi.Value).Distinct().Where(d => _userSecurityService.CheckUserAccessForApplicationFeature("Management_Administration_Tasks", d, navigationRightsCache));
            
            // userRightsIds is a deferred query, so the access check runs again for every Contains
            // call inside this loop.
            foreach (var t in tasks)
            {
                // Get return metadata Id for each task
                var returnMetadataId = linkedMetadataIds[t.Id!.Value].FirstOrDefault();

                // FirstOrDefault yields 0 for a task with no linked metadata, and such a task is
                // skipped.
                if (returnMetadataId != 0)
                {
                    // Get the right for each confirmed metadata
                    var metadataDomainId = metadataInstancesDomainIds[returnMetadataId];

                    // Either a granted domain or being the task's creator is enough; the two
                    // conditions are independent.
                    if (userRightsIds.Contains(metadataDomainId) || t.CreationUserId == actingUserId)
                    {
                        result.Add(t.Id!.Value);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Records a transition of the task to chosenNextState with the given comment, then mails
        /// about it. The returned result carries the assignment label as RoleAssignmentLabel and
        /// the new state's label as CurrentTaskStateLabel. A null taskId, a missing metadata link
        /// or a null state Id all end in Error.
        /// </summary>
        public TaskManagementResult MoveToChosenSate(long? taskId, TaskState chosenNextState, string comment, INavigationRightsCache navigationRightsCache)
        {
            var result = new TaskManagementResult();
            try
            {
                string assignmentLabel = string.Empty;
                var taskEntity = _taskService.GetById(taskId.GetValueOrThrow("TaskId was null"));
                var returnMetadataId = _metadataTaskService.GetMetadataTaskForTask(taskId.Value).MetadataId;

                // assignmentLabel is filled through ref and stays empty when the task has no
                // current assignment.
                var assignment = GetAssignment(taskId, ref assignmentLabel);

                // An entry without update user and update time is taken as the open one. It is
                // passed back to Save before the new entry is added, and this step is skipped when
                // none exists.
                var lastTaskStateHistory = _statesHistoryService.GetStatesHistoriesForTask(taskId.Value).FirstOrDefault(tsh => !tsh.UpdateUserId.HasValue && !tsh.UpdateTime.HasValue);
                if (lastTaskStateHistory != null)
                {
                    _statesHistoryService.Save(lastTaskStateHistory);
                }

                var newTaskStateHistory = new StatesHistory
                {
                    TaskId = taskId,
                    TaskStateId = chosenNextState.Id.GetValueOrThrow($"The id of the chosen next state was null for the tsk having the id {taskId}"),
                    Comment = comment
                };

                _statesHistoryService.Save(newTaskStateHistory);

                // This variable holds the label of the chosen state, looked up again by its Id,
                // not a role label.
                var roleLabelAssignment = _taskStateService.GetById(chosenNextState.Id.GetValueOrThrow($"The id of the chosen next state was null for the tsk having the id {taskId}")).GetLabel();

                result.TaskManagementResultEnum = TaskManagementResultEnum.TransitionSuccess;

                // Generate the mail
                // Get the metadataInstance associated with the task
                var metadataInstance = _metadataInstanceService.GetById(returnMetadataId.Value);

                // Compute the redirection url for the mail
                var redirectionUrl = _metadataUrlProvider.ComputeRedirectUrl(metadataInstance, navigationRightsCache, MetadataRedirectionModes.PortalSheet);

                // The mail goes out only after both history saves, so an exception here leaves the
                // new state saved while the method returns Error.
                _metadataTaskEmailService.SendMailAfterTaskTransitionTriggered(metadataInstance, taskEntity, assignment, roleLabelAssignment, redirectionUrl);

                return GetServiceResult(taskEntity, TaskManagementResultEnum.TransitionSuccess, assignment, assignmentLabel, roleLabelAssignment);
            }
            catch (Exception e)
            {
                result.TaskManagementResultEnum = TaskManagementResultEnum.Error;
                Logger.Warn(e, $"Error while trying to update state of the task with the id : {taskId}");
            }

            return result;
        }

        /// <summary>
        /// Returns the current assignment, possibly null, and writes its label through the ref
        /// parameter: the role's label when RoleId is set, else the user's full name.
        /// </summary>
        private Assignment GetAssignment(long? taskId, ref string assignmentLabel)
        {
            var assignment = _assignmentService.GetCurrentByTaskId(taskId.GetValueOrThrow("TaskId was null"));
            if (assignment != null)
            {
                if (assignment.RoleId != null)
                {
                    var roleAssignment = _roleService.GetById(assignment.RoleId.GetValueOrThrow("Unable to retrieve the role (assignment) for the task under creation"));
                    assignmentLabel = roleAssignment?.GetLabel();
                }
                else if (assignment.UserId != null)
                {
                    var userAssignment = _userService.GetById(assignment.UserId.GetValueOrThrow("Unable to retrieve the user (assignment) for the task under creation"));
                    assignmentLabel = UserHelper.GetFullName(userAssignment);
                }
            }

            return assignment;
        }

        /// <summary>
        /// Sent the mail for deletion
        /// </summary>
        private void SendMailForTaskDeletion(Task task, INavigationRightsCache navigationRightsCache)
        {
            // Builds the link in AdvancedSheet mode, unlike the PortalSheet links in creation and
            // transition mails. The .Value calls throw when the task has no Id or its link has no
            // metadata id; both callers catch that as Error.
            var metadataId = _metadataTaskService.GetMetadataTaskForTask(task.Id!.Value).MetadataId;

            var metadataInstance = _metadataInstanceService.GetById(metadataId.Value);

            var assignment = _assignmentService.GetCurrentByTaskId(task.Id.GetValueOrThrow("TaskId was null"));

            var redirectionUrl = _metadataUrlProvider.ComputeRedirectUrl(metadataInstance, navigationRightsCache, MetadataRedirectionModes.AdvancedSheet);

            _metadataTaskEmailService.SendMailAfterTaskDeleted(metadataInstance, task, assignment, redirectionUrl);
        }
    }
}
