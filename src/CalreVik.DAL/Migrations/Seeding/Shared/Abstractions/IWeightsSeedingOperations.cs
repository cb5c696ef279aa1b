/*
 * Declares weight lookup by name and get-or-create; a new weight defaults to isDefault false and
 * visible.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IWeightsSeedingOperations {

        WeightsRecord GetWeight(string name);

        WeightsRecord GetOrCreateWeight(string name, string internalDescription, bool isDefault = false, bool isVisible = true);
    }

}
