/*
 * Declares get-or-create of a schedule execution status; displayOrder is nullable and must be
 * passed.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IScheduleExecutionStatusSeedingOperation {

        ScheduleExecutionStatusesRecord GetOrCreateScheduleExecutionStatus(string internalName, string internalDescription, int? displayOrder);

    }

}
