/*
 * Two string-only response shapes for schedule calls, both marked Serializable. One reports an
 * execution's processing status and date, and the other reports a schedule's status.
 */
using System;

namespace CalreVik.Front.UI.Areas.Api.Models.Schedule
{
    [Serializable]
    public class ScheduleExecutionResponseModel
    {
        public string ScheduleId { get; set; }
        public string ProcessingStatus { get; set; }
        public string ExecutionDate { get; set; }
    }

    [Serializable]
    public class ScheduleStatusResponseModel
    {
        public string ScheduleId { get; set; }
        public string Status { get; set; }
    }
}
