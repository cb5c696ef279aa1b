/*
 * Carries the outcome of a task operation back to the caller: a result code, the task and
 * assignment involved, feedback labels, and the role assignment and current state labels.
 */
using CalreVik.BLL.Core.Entities.Tasks;

namespace CalreVik.BLL.Services.Tasks
{
    using Task = CalreVik.BLL.Core.Entities.Tasks.Task;

    public class TaskManagementResult
    {
        /// <summary>
        /// Generic message just for user feedback
        /// </summary>
        public string LabelName { get; set; }

        /// <summary>
        /// Generic message just for user feedback
        /// </summary>
        public string LabelDescription { get; set; }

        public TaskManagementResultEnum TaskManagementResultEnum { get; set; }

        public Task Task { get; set; }

        public Assignment Assignment { get; set; }

        public string RoleAssignmentLabel { get; set; }
        public string CurrentTaskStateLabel { get; set; }

        /// <summary>
        /// True only for AddSuccess, DeleteSuccess and UpdateSuccess; every other result code reads
        /// as not successful.
        /// </summary>
        public bool IsSuccess
        {
            get
            {
                return this.TaskManagementResultEnum == TaskManagementResultEnum.AddSuccess
                    || this.TaskManagementResultEnum == TaskManagementResultEnum.DeleteSuccess
                    || this.TaskManagementResultEnum == TaskManagementResultEnum.UpdateSuccess;
            }
        }
    }
}
