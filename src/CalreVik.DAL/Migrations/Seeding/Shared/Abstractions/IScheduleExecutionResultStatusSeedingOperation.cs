/*
 * Declares get-or-create of a schedule execution result status; displayOrder is nullable but has
 * no default.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IScheduleExecutionResultStatusSeedingOperation {
        ScheduleExecutionResultStatusesRecord GetOrCreateScheduleExecutionResultStatus(string internalName, string internalDescription, int? displayOrder);
    }

}
