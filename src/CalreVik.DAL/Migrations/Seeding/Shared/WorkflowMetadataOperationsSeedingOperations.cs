/*
 * Finds a metadata operation by internal name and creates it when absent, so repeated seeding
 * keeps one row per name. The new row's EntityId is logged after Save.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using JetBrains.Annotations;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared;
public class WorkflowMetadataOperationsSeedingOperations : IWorkflowMetadataOperationsSeedingOperations
{
  private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

  private readonly IMetadataOperationsRecordRepository _metadataOperationsRecordRepository;
  public WorkflowMetadataOperationsSeedingOperations(IMetadataOperationsRecordRepository metadataOperationsRecordRepository)
  {
    _metadataOperationsRecordRepository = metadataOperationsRecordRepository;
  }
  public MetadataOperationsRecord GetOrCreateMetadataOperaton(string internalName, string internalDescription)
  {
    var result = GetMetadataOperation(internalName);
    // Only a missing operation is created; an existing one keeps its stored description even when
    // a different one is passed.
    if(result == null)
    {
      result = new MetadataOperationsRecord{ InternalName = internalName, InternalDescription = internalDescription};
      _metadataOperationsRecordRepository.Save(result);
      Logger.Info($"Created MetadataOperationsRecord with id {result.EntityId}"); 
    }
    return result;
  }
  [CanBeNull]
  public MetadataOperationsRecord GetMetadataOperation(string internalName)
  {
    // Returns the first operation with this internal name, or null when there is none.
    return _metadataOperationsRecordRepository.GetFirst(e => e.InternalName == internalName);
  }
}
