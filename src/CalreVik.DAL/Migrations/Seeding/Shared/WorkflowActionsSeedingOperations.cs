/*
 * Finds a workflow action by internal name and creates it under the given category when absent, so
 * repeated seeding keeps one row per name.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using JetBrains.Annotations;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared;
public class WorkflowActionsSeedingOperations : IWorkflowActionsSeedingOperations
{
  private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

  private readonly IActionsRecordRepository _actionsRecordRepository;
  public WorkflowActionsSeedingOperations(IActionsRecordRepository actionsRecordRepository)
  {
    _actionsRecordRepository = actionsRecordRepository;
  }
  /// <summary>
  /// actionCategoryId is used only on creation, so an existing action keeps its stored category and
  /// description whatever is passed.
  /// </summary>
  public ActionsRecord GetOrCreateAction(string internalName, string internalDescription, long actionCategoryId)
  {
    var result = GetAction(internalName);
    if(result == null)
    {
      result = new ActionsRecord{ InternalName = internalName, InternalDescription = internalDescription, ActionCategoryId = actionCategoryId};
      _actionsRecordRepository.Save(result);
      Logger.Info($"Created ActionsRecord with id {result.EntityId}"); 
    }
    return result;
  }
  [CanBeNull]
  public ActionsRecord GetAction(string internalName)
  {
    // Returns the first action with this internal name, or null when there is none.
    return _actionsRecordRepository.GetFirst(e => e.InternalName == internalName);
  }
}
