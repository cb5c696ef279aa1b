/*
 * Declares get-or-create of a schedule execution result message from an internal name and
 * description.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IScheduleExecutionResultMessageSeedingOperation {

        ScheduleExecutionResultMessagesRecord GetOrCreateScheduleExecutionResultMessage(string internalName, string internalDescription);

    }

}
