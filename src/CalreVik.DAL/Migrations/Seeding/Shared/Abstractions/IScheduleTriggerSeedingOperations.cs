/*
 * Declares creating a schedule trigger from a frequency id, selected weekdays and a time of day.
 */
using CalreVik.DAL.Model;
using System;
using System.Collections.Generic;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IScheduleTriggerSeedingOperations {

        ScheduleTriggersRecord CreateScheduleTrigger(long scheduleFrequencyId, IEnumerable<DayOfWeek> selectedDays, TimeSpan scheduleTime);

    }

}
