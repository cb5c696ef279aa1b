/*
 * Declares get-or-create of a schedule agent by internal name.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IScheduleAgentSeedingOperations {

        ScheduleAgentsRecord GetOrCreateAgent(string internalName);

    }

}
