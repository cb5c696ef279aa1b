/*
 * Seeding contract for metadata operation records: a lookup by internal name, and a variant that
 * also takes a description.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;

public interface IWorkflowMetadataOperationsSeedingOperations
{
    public MetadataOperationsRecord GetOrCreateMetadataOperaton(string internalName,
        string internalDescription);

    public MetadataOperationsRecord GetMetadataOperation(string internalName);
}
