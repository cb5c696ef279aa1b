/*
 * Builds one row of a task grid from a task entity by querying several services in turn.
 * LoadUserTask must be called after construction; it fills the name, description, creator picture,
 * deadline, current assignee label and current state, and leaves the state fields unset when the
 * task has no open state history entry. Nullable ids are unwrapped through GetValueOrThrow with a
 * message naming the task.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Task;
using CalreVik.BLL.Core.Utilities;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.Pictures.TaskStatePicture;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.Framework.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CalreVik.Front.BLL.MVC.Models
{
    public class TaskGridItemViewModel : IMetadataTypePictureViewModel, ITaskStatePictureViewModel
    {

        public long? Id { get; set; }

        public string NameLabel { get; set; }

        public string DescriptionLabel { get; set; }

        public string TaskStateLabel { get; set; }

        public string TaskStateKey { get; set; }

        public string RoleOrUserLabelAssignment { get; set; }

        public Assignment AssignmentEntity { get; set; }

        public UserPictureGridViewModel CreateUser { get; set; }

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
        public string DomainLabel { get; set; }

        /// <summary>
        /// Load the task entity and the context
        /// </summary>
        public void LoadUserTask(Task userTask, MetadataInstance metadataInstance, IAssignmentService assignmentService, IRoleService roleService, IStatesHistoryService statesHistoryService, IUserService userService, ITaskStateService taskStateService, IUserPictureService userPictureService)
        {
            Id = userTask.Id;
            NameLabel = userTask.GetLabel();

            DescriptionLabel = userTask.GetDescription();
            // The creator must have an id; the picture model looks that user up and prepares a
            // thumbnail or a fallback colour.
            CreateUser = new UserPictureGridViewModel(
                userTask.CreationUserId.GetValueOrThrow(
                    $"Creation user Id of the task with id {userTask.Id} is null"),
                UserPicturePredefinedFormats.Thumbnail,
                userService,
                userPictureService
            );

            DeadLine = userTask.DeadLine.GetValueOrThrow($"Unable to retrieve the deadline entity for the task having the {Id}");

            // Uses the invariant culture and a fixed day/month/four-digit-year pattern, so the
            // text does not follow the request culture.
            StringDeadLine = DeadLine.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

            AssignmentEntity = assignmentService.GetCurrentByTaskId(Id.GetValueOrThrow($"Unable to retrieve the assignment entity for the task having the {Id}"));

            // A role assignment takes precedence: the user branch runs only when no RoleId is set,
            // and with neither id, or no current assignment, the label stays null.
            if (AssignmentEntity != null)
            {
                if (AssignmentEntity.RoleId.HasValue)
                {
                    RoleOrUserLabelAssignment = roleService.GetById(AssignmentEntity.RoleId.GetValueOrThrow($"Unable to retrieve the role (assignment) for the task having the {Id}"))?.GetLabel();
                }
                else if (AssignmentEntity.UserId.HasValue)
                {
                    RoleOrUserLabelAssignment = UserHelper.GetFullName(userService.GetById(AssignmentEntity.UserId.GetValueOrThrow(
                            $"Creation user Id of the task with id {userTask.Id} is null")));
                }
            }

            TaskStateHistories = statesHistoryService.GetStatesHistoriesForTask(Id.GetValueOrThrow($"Unable to retrieve the state histories for the task having the {Id}"));

            // The open state entry is the one never updated, recognised by both UpdateTime and
            // UpdateUserId being null; if several qualify, the first in the list returned by the
            // service wins.
            var currentStateHistory = TaskStateHistories.FirstOrDefault(tsh => tsh.UpdateTime == null && tsh.UpdateUserId == null);

            if (currentStateHistory != null)
            {
                CurrentTaskStateId = currentStateHistory.TaskStateId.GetValueOrThrow($"Unable to retrieve the current task state for the task having the {Id}");
                CurrentTaskStateHistory = TaskStateHistories.FirstOrDefault(tsh=>tsh.UpdateTime == null && tsh.UpdateUserId==null);
                // The returned state supplies both the translated label and the InternalName used
                // as TaskStateKey.
                var taskState = taskStateService.GetById(CurrentTaskStateId, true);
                TaskStateLabel = taskState.GetLabel();
                TaskStateKey = taskState.InternalName;
                // TimeSpan.Days truncates toward zero, so the deadline counts as expired only once
                // it is at least a full day past: 30 hours ago gives -1 and true, 10 hours ago
                // gives 0 and false. Without an open state entry this flag stays false.
                ExpiredTaskDeadLine = DeadLine.Subtract(DateTime.Now).Days < 0;
            }
        }
    }
}
