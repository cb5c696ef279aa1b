/*
 * Builds one grid row for the task management screen from a task entity, turning it into labels,
 * dd/MM/yyyy date strings and values fetched through the services passed in.
 * LoadUserTaskManagement does all the work. It first fills the identity and audit fields, then the
 * current assignment, then reads the state history. Only when an open history entry exists does it
 * resolve the current state, the linked metadata instance, its picture, the redirect URL, the
 * deadline flag and the state color. The caller supplies the metadata task list, the instance list
 * and the state color dictionary, and each row is matched against them in memory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Task;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Organization.Models.TasksManagement
{
    public class TasksManagementGridViewModel
    {
        public long? Id { get; set; }
        
        public string NameLabel { get; set; }
        
        public string DescriptionLabel { get; set; }
        
        public string CurrentTaskState { get; set; }
        
        public string RoleOrUserLabelAssignment { get; set; }

        public Assignment AssignmentEntity { get; set; }

        public DateTime CreationDateTime { get; set; }
        
        public string StringCreationDateTime { get; set; }

        public DateTime? UpdateDateTime { get; set; }
        
        public string StringUpdateDateTime { get; set; }

        public string CreationUser { get; set; }

        public string UpdateUser { get; set; }

        public DateTime DeadLine { get; set; }
        
        public string StringDeadLine { get; set; }
        
        public List<StatesHistory> TaskStateHistories { get; set; }

        public long CurrentTaskStateId { get; set; }
        
        public StatesHistory CurrentTaskStateHistory { get; set; }
        
        public string MetadataInstanceLabel { get; set; }
        
        public string MetadataRedirectUrl { get; set; }
        
        public bool ExpiredTaskDeadLine { get; set; }
        
        public string MetadataTypePicture { get; set; }
        
        public string StateColor { get; set; }

        public string MetadataTypeLabel { get; set; }

        /// <summary>
        /// Throws through GetValueOrThrow when the task has no creation time, creation user,
        /// deadline or id, while an update user is optional. Fields set inside the open-history
        /// block keep their defaults (null, zero, false) when no history entry is open.
        /// </summary>
        public void LoadUserTaskManagement(Task userTask,
            List<MetadataTask> metadataTasks, 
            List<MetadataInstance> allMetadataInstancesWithTasks,
            IAssignmentService assignmentService,
            IRoleService roleService,
            IStatesHistoryService statesHistoryService,
            IUserService userService,
            ITaskStateService taskStateService,
            IMetadataUrlProvider metadataUrlProvider,
            INavigationRightsCache rightsCache,
            IMetadataTypePictureService metadataTypePictureService,
            Dictionary<long?, string> states)
        {
            Id = userTask.Id;
            NameLabel = userTask.GetLabel();
            DescriptionLabel = userTask.GetDescription();

            CreationDateTime = userTask.CreationTime.GetValueOrThrow($"Creation time of the task with id {userTask.Id} is null");
            // The invariant culture keeps the day/month/year order and slash separators the same
            // whatever culture the server runs under.
            StringCreationDateTime = CreationDateTime.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            CreationUser = UserHelper.GetFullName(userService.GetById(userTask.CreationUserId.GetValueOrThrow($"Creation user Id of the task with id {userTask.Id} is null"), false));

            UpdateDateTime = userTask.UpdateTime;
            StringUpdateDateTime = UpdateDateTime?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            // The ternary filters out the null case first, so the GetValueOrThrow inside cannot
            // throw here, and UpdateUser stays null for a task that was never updated.
            UpdateUser = userTask.UpdateUserId != null
                ? UserHelper.GetFullName(
                    userService.GetById(
                        userTask.UpdateUserId.GetValueOrThrow(
                            $"Creation user Id of the task with id {userTask.Id} is null"), false))
                : null;

            DeadLine = userTask.DeadLine.GetValueOrThrow($"Unable to retrieve the deadline entity for the task having the {userTask.Id}");
            StringDeadLine = DeadLine.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

            // A null assignment leaves RoleOrUserLabelAssignment null. When both a role id and a
            // user id are set, the role wins because it is checked first.
            AssignmentEntity = assignmentService.GetCurrentByTaskId(userTask.Id.GetValueOrThrow($"Unable to retrieve the assignment entity for the task having the {userTask.Id}"));
            if (AssignmentEntity != null)
            {
                if (AssignmentEntity.RoleId != null)
                {
                    // The null-conditional call gives a null label when the role lookup returns
                    // null.
                    RoleOrUserLabelAssignment = roleService.GetById(AssignmentEntity.RoleId.GetValueOrThrow($"Unable to retrieve the role (assignment) for the task having the {userTask.Id}"), false)?.GetLabel();
                }
                else if (AssignmentEntity.UserId!= null)
                {
                    RoleOrUserLabelAssignment = UserHelper.GetFullName(
                        userService.GetById(
                            AssignmentEntity.UserId.GetValueOrThrow(
                                $"Creation user Id of the task with id {userTask.Id} is null"), false));
                }
            }

            TaskStateHistories = statesHistoryService.GetStatesHistoriesForTask(userTask.Id.GetValueOrThrow($"Unable to retrieve the state histories for the task having the {userTask.Id}"));
            // The open entry is one that was never updated, with neither an update time nor an
            // update user. If several match, the first in the order the service returns is taken.
            var statesHistoryForTask = TaskStateHistories.FirstOrDefault(tsh => !tsh.UpdateTime.HasValue && !tsh.UpdateUserId.HasValue);
            if (statesHistoryForTask != null)
            {
                CurrentTaskStateId = statesHistoryForTask.TaskStateId.GetValueOrThrow($"Unable to retrieve the current task state for the task having the {userTask.Id}");
                // This uses the same predicate as the search above, so it yields the same entry as
                // statesHistoryForTask.
                CurrentTaskStateHistory = TaskStateHistories.FirstOrDefault(tsh => !tsh.UpdateTime.HasValue && !tsh.UpdateUserId.HasValue);

                var taskState = taskStateService.GetById(CurrentTaskStateId, true);
                CurrentTaskState = taskState.GetLabel();

                // The task is joined to a metadata instance through the list the caller supplies.
                // metadataInstance may end up null, which leaves the label and type label null,
                // while ComputeRedirectUrl and GetPictureFor are still called with null.
                var metadataTask = metadataTasks.FirstOrDefault(mt => mt.TaskId == userTask.Id);
                var metadataId = metadataTask?.MetadataId;
                var metadataInstance = allMetadataInstancesWithTasks.FirstOrDefault(m => m.Id == metadataId);
                MetadataInstanceLabel = metadataInstance?.GetMainLabel();
                MetadataTypeLabel = metadataInstance?.MetadataType.GetLabel();
                MetadataRedirectUrl = metadataUrlProvider.ComputeRedirectUrl(metadataInstance, rightsCache, MetadataRedirectionModes.PortalSheet);

                // TimeSpan.Days truncates toward zero, so the flag turns true only once the
                // deadline is a full day past. A deadline 10 hours ago gives Days 0 (not expired),
                // and one 30 hours ago gives -1 (expired). DateTime.Now is local time.
                ExpiredTaskDeadLine = DeadLine.Subtract(DateTime.Now).Days < 0;
                MetadataTypePicture = metadataTypePictureService.GetPictureFor(metadataInstance?.MetadataType);

                if (metadataInstance?.StateId != null)
                {
                    // states maps instance state ids to colors, and an id missing from it leaves
                    // StateColor null.
                    if (states.TryGetValue(metadataInstance.StateId, out var stateColor))
                    {
                        StateColor = stateColor;
                    }
                }
            }
        }
    }
}
