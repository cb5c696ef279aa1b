/*
 * Declares get-or-create and lookup by internal name for workflow action categories.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IWorkflowActionCategoriesSeedingOperations {

        ActionCategoriesRecord GetOrCreateActionCategories(string internalName, string internalDescription);

        ActionCategoriesRecord GetActionCategories(string internalName);
    }

}
