/*
 * Turns one task state-history entry into display data. Load copies the ids, comment and audit
 * fields, resolves the state label through the task state service, and looks up the entry's
 * creating user for a full name and a medium avatar. MetadataTaskActionViewModel builds one of
 * these for each history entry except those in the Created state.
 */
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Task;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using System;

namespace CalreVik.Front.UI.Areas.Common.Models.Tasks
{
    public class StateHistoryViewModel
    {
        public StateHistoryViewModel()
        {

        }

        public long? Id { get; set; }

        public long? TaskId { get; set; }

        public long? TaskStateId { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// The audit setters are internal, so only code in the same assembly can assign them;
        /// elsewhere they are read-only.
        /// </summary>
        public DateTime? CreationTime { get; internal set; }

        public long? CreationUserId { get; internal set; }

        public DateTime? UpdateTime { get; internal set; }

        public long? UpdateUserId { get; internal set; }

        public string TaskStateLabel { get; set; }

        /// <summary>
        /// Filled from CreationTime, the moment the entry was recorded, not from UpdateTime.
        /// </summary>
        public string StringUpdateDate { get; set; }

        public string UpdateCreatorPicture { get; set; }

        public string UpdateCreatorName { get; set; }

        public void Load(
            StatesHistory                   stateHistory,
            ITaskStateService               taskStateService,
            IUserPictureService             userPictureService,
            IUserService                    userService)
        {
            Id = stateHistory.Id;
            TaskId = stateHistory.TaskId;
            TaskStateId = stateHistory.TaskStateId;
            Comment = stateHistory.Comment;
            CreationTime = stateHistory.CreationTime;
            CreationUserId = stateHistory.CreationUserId;
            UpdateTime = stateHistory.UpdateTime;
            UpdateUserId = stateHistory.UpdateUserId;
            // TaskStateId.Value throws when the entry has no state id, so every loaded entry needs
            // one.
            TaskStateLabel  = taskStateService.GetById(TaskStateId.Value, true).GetLabel();
            StringUpdateDate = DateTimeTools.FormatToLightDisplay(CreationTime);

            // The cast throws when CreationUserId is null, so every entry must record a creating
            // user for its picture and name.
            User CreatorUser = userService.GetById((long)stateHistory.CreationUserId);

            string photoPath =
                userPictureService.GetForUser(
                    CreatorUser,
                    UserPicturePredefinedFormats.Medium);
            UpdateCreatorPicture = photoPath;

            // The same user is fetched a second time, here to read the full name.
            UpdateCreatorName = userService.GetById((long)stateHistory.CreationUserId).GetFullName();
        }
    }
}
