using System;

namespace CalreVik.BLL.Services.Scheduling.Management.Schedules
{
    /// <summary>
    /// Outcome of schedule operations; Id and Alias are filled only on paths that succeed far
    /// enough to set them.
    /// </summary>
    public class ScheduleManagementResult
    {
        /// <summary>
        /// Id of the schedule
        /// </summary>
        public Nullable<long> Id { get; set; }

        /// <summary>
        /// Status of the result
        /// </summary>
        public ScheduleManagementResultEnum ScheduleManagementResultEnum { get; set; }


        /// <summary>
        /// Alias
        /// </summary>
        public string Alias { get; set; }
    }
}
