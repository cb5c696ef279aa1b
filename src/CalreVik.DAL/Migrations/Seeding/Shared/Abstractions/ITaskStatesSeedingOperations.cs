/*
 * Declares get-or-create of a task state, by default neither start nor final, and lookup by name.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface ITaskStatesSeedingOperations {

        TaskStatesRecord GetOrCreateTaskState(string internalName, string internalDescription, bool isStart = false, bool isFinal = false);

        TaskStatesRecord GetTaskStates(string internalName);
    }

}
