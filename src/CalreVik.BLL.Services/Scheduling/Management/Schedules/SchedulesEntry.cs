/*
 * Input for adding or updating a schedule: an Id means update, and no Id means add. It carries the
 * trigger parts (days, time, frequency), the technology, agent or connection to run on, and
 * descriptive fields. Priority starts at 5 when the caller does not set it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.BLL.Services.Scheduling.Management.Schedules
{
    public class SchedulesEntry
    {
        [Required]
        public Nullable<long> UserId { get; set; }
        public Nullable<long> ScheduleTechnologyId { get; set; }
        public Nullable<long> ScheduleFrequencyId { get; set; }

        public IEnumerable<DayOfWeek> SelectedDays { get; set; }
        public TimeSpan ScheduleTime { get; set; }

        [Required]
        public string Alias { get; set; }

        public Nullable<long> ScheduleAgentId { get; set; }
        public Nullable<long> ScheduleConnectionId { get; set; }
        public Nullable<long> DomainId { get; set; }
        public Nullable<long> Id { get; set; }
        public string Description { get; set; }
        public int Priority { get; set; } = 5;
    }
}
