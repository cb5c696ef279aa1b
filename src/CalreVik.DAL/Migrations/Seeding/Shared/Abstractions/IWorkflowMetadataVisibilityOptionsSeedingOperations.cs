/*
 * Seeding contract for metadata visibility option records: one member takes a name and a
 * description, and the other looks a record up by internal name alone.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;

public interface IWorkflowMetadataVisibilityOptionsSeedingOperations
{
    public MetadataVisibilityOptionsRecord GetOrCreateMetadataVisibilityOption(string internalName,
        string internalDescription);

    public MetadataVisibilityOptionsRecord GetEventMetadataVisibilityOption(string internalName);
}
