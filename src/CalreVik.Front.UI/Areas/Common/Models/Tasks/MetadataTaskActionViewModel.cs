/*
 * Builds the display model for one task attached to a metadata item. LoadMetadataTask reads the
 * task's label, dates, creator, current assignee (a role or a user), state history and current
 * state through the services passed in. GetNextTaskStates then derives the allowed next states
 * from a fixed workflow. Last, three flags are set by comparing the active user's id and roles in
 * the active domain with the task. The constructor creates the three lists so that
 * LoadMetadataTask can append to PossibleNextTaskStatesViewModel. Each date comes as a raw value
 * paired with a string formatted by DateTimeTools.FormatToLightDisplay.
 */
using Kendo.Mvc;
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Task;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.Front.UI.Areas.Common.Models;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;


namespace CalreVik.Front.UI.Areas.Common.Models.Tasks
{

    public class MetadataTaskActionViewModel
    {
        public MetadataTaskActionViewModel()
        {
            PossibleNextTaskStates = new List<TaskState>();
            TaskStateHistories = new List<StateHistoryViewModel>();
            PossibleNextTaskStatesViewModel = new List<TaskStateViewModel>();
        }


        public long? Id { get; set; }

        [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string Name { get; set; }

        public string Description { get; set; }

        public string CurrentTaskState { get; set; }

        /// <summary>
        /// LoadMetadataTask leaves this null when the task has no current assignment, or when the
        /// assignment has neither a role nor a user.
        /// </summary>
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string RoleOrUserLabelAssignment { get; set; }


        /// <summary>
        /// Prefixed with "R" for a role or "U" for a user, then the id: role 12 gives "R12" and
        /// user 7 gives "U7". AssignmentType holds the matching word "Role" or "User".
        /// </summary>
        public string StringAssignmentId { get; set; }

        public Assignment AssignmentEntity { get; set; }


        public DateTime CreationDateTime { get; set; }

        public string StringCreationDateTime { get; set; }


        public DateTime? UpdateDateTime { get; set; }

        public string StringUpdateDateTime { get; set; }

        public string CreationUser { get; set; }

        public string UpdateUser { get; set; }


        public DateTime DeadLine { get; set; }

        public string StringDeadLine { get; set; }

        public List<TaskState> PossibleNextTaskStates { get; set; }

        public List<TaskStateViewModel> PossibleNextTaskStatesViewModel { get; set; }

        public List<StateHistoryViewModel> TaskStateHistories { get; set; }

        public long CurrentTaskStateId { get; set; }

        public StatesHistory CurrentTaskStateHistory { get; set; }

        /// <summary>
        /// The three user flags default to false; LoadMetadataTask only ever sets them to true.
        /// </summary>
        public bool UserIsAssigned { get; set; }

        public bool UserIsCreator { get; set; }

        public bool UserCanDeleteTasks { get; set; }

        public string UserCreatorAvatar { get; set; }

        public User TaskCreator { get; set; }

        public string AssignmentType { get; set; }

        public long MetadataId { get; set; }

        /// <summary>
        /// The task must have an id, a creation time, a creation user id and a deadline, or
        /// GetValueOrThrow throws with the given message. Call it once per instance, because the
        /// next-state view models are appended, not replaced.
        /// </summary>
        public void LoadMetadataTask(
            Task                                task,
            IAssignmentService                  assignmentService,
            IRoleService                        roleService,
            IStatesHistoryService               statesHistoryService,
            IUserService                        userService,
            ITaskStateService                   taskStateService,
            CalreVik.BLL.Core.Authentication.INavigationContextManager navigationContextManager,
            CalreVik.Front.BLL.Authentication.NavigationContext.IActiveUserRightsProvider activeUserRightsProvider,
            IUserPictureService                 userPictureService,
            List<long> roleIdsForApplicationFeatureDeleteTask)
        {
            Id                     = task.Id;
            Name                   = task.GetLabel();
            Description            = task.GetDescription();

            CreationDateTime       = task.CreationTime.GetValueOrThrow($"Creation time of the task with id {task.Id} is null");
            StringCreationDateTime = DateTimeTools.FormatToLightDisplay(CreationDateTime);
            CreationUser           = userService.GetById(task.CreationUserId.GetValueOrThrow($"Creation user Id of the task with id {task.Id} is null")).GetFullName();

            UpdateDateTime         = task.UpdateTime;
            StringUpdateDateTime   = DateTimeTools.FormatToLightDisplay(UpdateDateTime);
            // The update user is looked up only when an update user id is set; otherwise
            // UpdateUser stays null.
            UpdateUser             = task.UpdateUserId != null ? userService.GetById(task.UpdateUserId.GetValueOrThrow($"Creation user Id of the task with id {task.Id} is null")).GetFullName() : null;

            DeadLine               = task.DeadLine.GetValueOrThrow($"Unable to retrieve the deadline entity for the task having the {task.Id}");
            StringDeadLine         = DateTimeTools.FormatToLightDisplay(DeadLine);

            AssignmentEntity = assignmentService.GetCurrentByTaskId(task.Id.GetValueOrThrow($"Unable to retrieve the assignment entity for the task having the {task.Id}"));


            // With no current assignment, every assignment field stays null and UserIsAssigned
            // stays false.
            if(AssignmentEntity != null )
            {
                // The role wins: when both RoleId and UserId are set, only the role is shown. The
                // ?. means a role that cannot be found gives a null label, while the "R" id and
                // the type are still set.
                if (AssignmentEntity.RoleId != null)
                {
                    RoleOrUserLabelAssignment = roleService.GetById(AssignmentEntity.RoleId.GetValueOrThrow($"Unable to retrieve the role (assignment) for the task having the {task.Id}"))?.GetLabel();
                    StringAssignmentId = "R" + AssignmentEntity.RoleId;
                    AssignmentType = "Role";

                }
                else if (AssignmentEntity.UserId != null)
                {
                    RoleOrUserLabelAssignment = userService.GetById(AssignmentEntity.UserId.GetValueOrThrow($"Creation user Id of the task with id {task.Id} is null")).GetFullName();
                    StringAssignmentId = "U" + AssignmentEntity.UserId;
                    AssignmentType = "User";
                }
            }

            // The creator is read again here to get the entity for the avatar and TaskCreator. The
            // cast would throw on a null id, but the earlier creation-user lookup already requires
            // one.
            var CreatorUser = userService.GetById((long)task.CreationUserId);
            string photoPath;

            photoPath =
                userPictureService.GetForUser(
                    CreatorUser,
                    UserPicturePredefinedFormats.Medium);

            

            UserCreatorAvatar = photoPath;
            TaskCreator = CreatorUser;

            List<StatesHistory> statesHistories = statesHistoryService.GetStatesHistoriesForTask(task.Id.GetValueOrThrow($"Unable to retrieve the state histories for the task having the {task.Id}"));

            // The "Created" state is looked up by name only so that its history entries can be
            // left out of the displayed history.
            var createState = taskStateService.GetByName("Created");

            // Keeps every history entry except those in the Created state, in the order the
            // service returns them, and builds a view model for each.
            TaskStateHistories = statesHistories.Where(d => d.TaskStateId != createState.Id).Select(d => 
            {
                var viewModel = new StateHistoryViewModel();
                viewModel.Load(d,taskStateService, userPictureService, userService);
                return viewModel;
            }).ToList();



            // The current state is the history entry that was never updated, meaning it has no
            // update time and no update user. First throws when no entry matches, and
            // GetValueOrThrow throws when that entry has no state id.
            CurrentTaskStateId = statesHistories.First(tsh => (tsh.UpdateTime == null && tsh.UpdateUserId == null)).TaskStateId.GetValueOrThrow($"Unable to retrieve the current task state for the task having the {task.Id}");

            // Same test as the line above, which has already proved a match exists, so this
            // returns that same entry.
            CurrentTaskStateHistory = statesHistories.FirstOrDefault(tsh => (tsh.UpdateTime == null && tsh.UpdateUserId == null));


            var taskState = taskStateService.GetById(CurrentTaskStateId, true);

            CurrentTaskState = taskState.GetLabel();

            // The next states are chosen by the current state's InternalName, not by its localized
            // label.
            PossibleNextTaskStates = GetNextTaskStates(taskState.InternalName, taskStateService);

            // added only to viewmodel
            foreach(var possibleNextTaskState in PossibleNextTaskStates)
            {
                var taskStateViewModel = new TaskStateViewModel();
                taskStateViewModel.Load(possibleNextTaskState);
                PossibleNextTaskStatesViewModel.Add(taskStateViewModel);
            }



            // Keeps only the roles the active user holds in the active domain. roleIDs is a LINQ
            // Where/Select query, so it is evaluated again each time it is used below.
            var roleAndDomains = activeUserRightsProvider.GetNavigationRights(false).AllUserRoleAndDomains;
            var roleIDs = roleAndDomains.Where(r => r.DomainId == navigationContextManager.ActiveDomain.Id).Select(r => r.RoleId);


            // && binds tighter than ||: the user is assigned if the assignment's role is one of
            // their roles in the active domain, or if the assignment names them directly. For
            // example, RoleId 5 with domain roles {3, 5} gives true.
            if (AssignmentEntity != null &&
                (AssignmentEntity.RoleId != null && roleIDs.Contains(AssignmentEntity.RoleId.Value) || 
                navigationContextManager.UserId == AssignmentEntity.UserId))
            {
                UserIsAssigned = true;
            }

            // Compares the active user's id with the task's creation user id.
            if (navigationContextManager.UserId == task.CreationUserId)
            {
                UserIsCreator = true;
            }

            // The user may delete tasks when any of their roles in the active domain is in the
            // list passed in. Each role id is unwrapped with Value before the check.
            if (roleIDs.Any(r => roleIdsForApplicationFeatureDeleteTask.Contains(r.Value)))
            {
                UserCanDeleteTasks = true;
            }
        }


        /// <summary>
        /// Fixed workflow keyed by internal name: Created goes to In Progress, In Progress goes to
        /// Finished, Finished goes to Closed or Refused, and Refused goes back to In Progress. Any
        /// other name, including Closed, gives an empty list, so no transition is offered. Each
        /// GetByName result is added as returned.
        /// </summary>
        private List<TaskState> GetNextTaskStates(string currentTaskState, ITaskStateService taskStateService)
        {
            List<TaskState> taskStates = new List<TaskState>();

            switch (currentTaskState)
            {
                case "Created":
                    taskStates.Add(taskStateService.GetByName("In Progress"));
                    break;
                case "In Progress":
                    taskStates.Add(taskStateService.GetByName("Finished"));
                    break;
                case "Finished":
                    taskStates.Add(taskStateService.GetByName("Closed"));
                    taskStates.Add(taskStateService.GetByName("Refused"));
                    break;
                case "Refused":
                    taskStates.Add(taskStateService.GetByName("In Progress"));
                    break;
            }

            return taskStates;
        }


    }
}
