/*
 * Seeding contract for event trigger records keyed by internal name; the creating member also
 * needs an already obtained creation-origin record and metadata operation record.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;

public interface IWorkflowEventTriggersSeedingOperations
{
    public EventTriggersRecord GetOrCreateAction(string internalName,
        string internalDescription,
        MetadataCreationOriginsRecord metadataCreationOrigins,
        MetadataOperationsRecord metadataOperationsRecord);

    public EventTriggersRecord GetEventTrigger(string internalName);
}
