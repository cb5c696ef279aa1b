/*
 * Finds an event trigger by internal name and creates it when absent, linking it to a metadata
 * creation origin and a metadata operation by their ids. Repeated seeding keeps one row per name.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using JetBrains.Annotations;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared;
public class WorkflowEventTriggersSeedingOperations : IWorkflowEventTriggersSeedingOperations
{
  private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

  private readonly IEventTriggersRecordRepository _eventTriggersRecordRepository;
  public WorkflowEventTriggersSeedingOperations(IEventTriggersRecordRepository eventTriggersRecordRepository)
  {
    _eventTriggersRecordRepository = eventTriggersRecordRepository;
  }
  /// <summary>
  /// Both records are read only when a trigger is created; if it already exists they are ignored,
  /// so a null record passes then but throws on creation.
  /// </summary>
  public EventTriggersRecord GetOrCreateAction(string internalName, string internalDescription, MetadataCreationOriginsRecord metadataCreationOrigins, MetadataOperationsRecord metadataOperationsRecord)
  {
    var result = GetEventTrigger(internalName);
    if(result == null)
    {
      // Only the two ids are copied from the passed records, so they must already carry the ids of
      // stored rows.
      result = new EventTriggersRecord{ InternalName = internalName, InternalDescription = internalDescription, MetadataCreationOriginId = metadataCreationOrigins.MetadataCreationOriginId, MetadataOperationId = metadataOperationsRecord.MetadataOperationId};
      _eventTriggersRecordRepository.Save(result);
      Logger.Info($"Created EventTriggersRecord with id {result.EntityId}"); 
    }
    return result;
  }
  [CanBeNull]
  public EventTriggersRecord GetEventTrigger(string internalName)
  {
    // Returns the first trigger with this internal name, or null when there is none.
    return _eventTriggersRecordRepository.GetFirst(e => e.InternalName == internalName);
  }
}
