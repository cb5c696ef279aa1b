/*
 * Seeding contract for workflow action records, keyed by internal name; both members return an
 * ActionsRecord, and only one takes a description and category id.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;

public interface IWorkflowActionsSeedingOperations
{
    public ActionsRecord GetOrCreateAction(string internalName,
        string internalDescription,
        long actionCategoryId);

    public ActionsRecord GetAction(string internalName);
}
