/*
 * Finds a metadata visibility option by internal name and creates it when absent, so a repeated
 * seeding run keeps one row per name. The new row's EntityId is logged after Save.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using JetBrains.Annotations;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared;
public class WorkflowMetadataVisibilityOptionsSeedingOperations : IWorkflowMetadataVisibilityOptionsSeedingOperations
{
  private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

  private readonly IMetadataVisibilityOptionsRecordRepository _metadataVisibilityOptionsRecordRepository;
  public WorkflowMetadataVisibilityOptionsSeedingOperations(IMetadataVisibilityOptionsRecordRepository metadataVisibilityOptionsRecordRepository)
  {
    _metadataVisibilityOptionsRecordRepository = metadataVisibilityOptionsRecordRepository;
  }
  public MetadataVisibilityOptionsRecord GetOrCreateMetadataVisibilityOption(string internalName, string internalDescription)
  {
    var result = GetEventMetadataVisibilityOption(internalName);
    // Only a missing option is created; an existing one keeps its stored description even when the
    // caller passes a different one.
    if(result == null)
    {
      result = new MetadataVisibilityOptionsRecord{ InternalName = internalName, InternalDescription = internalDescription};
      _metadataVisibilityOptionsRecordRepository.Save(result);
      Logger.Info($"Created MetadataVisibilityOptionsRecord with id {result.EntityId}"); 
    }
    return result;
  }
  [CanBeNull]
  public MetadataVisibilityOptionsRecord GetEventMetadataVisibilityOption(string internalName)
  {
    // Returns the first visibility option with this internal name, or null when there is none.
    return _metadataVisibilityOptionsRecordRepository.GetFirst(e => e.InternalName == internalName);
  }
}
