/*
 * Declares creating a schedule for a user and a technology with alias, priority, frequency id,
 * weekdays and time of day.
 */
using CalreVik.DAL.Model;
using System;
using System.Collections.Generic;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IScheduleSeedingOperations {

        SchedulesRecord CreateSchedule(long userId, Int64 scheduleTechnolgyId, string alias, int priority, long scheduleFrequencyId, IEnumerable<DayOfWeek> selectedDays, TimeSpan scheduleTime);

    }

}
