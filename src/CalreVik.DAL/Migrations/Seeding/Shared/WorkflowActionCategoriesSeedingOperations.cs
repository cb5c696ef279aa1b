/*
 * Finds a workflow action category by internal name and creates it when absent, so repeated
 * seeding keeps one row per name. The new row's EntityId is logged after Save.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using JetBrains.Annotations;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared;
public class WorkflowActionCategoriesSeedingOperations : IWorkflowActionCategoriesSeedingOperations
{
  private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

  private readonly IActionCategoriesRecordRepository _actionCategoriesRecordRepository;
  public WorkflowActionCategoriesSeedingOperations(IActionCategoriesRecordRepository actionCategoriesRecordRepository)
  {
    _actionCategoriesRecordRepository = actionCategoriesRecordRepository;
  }
  public ActionCategoriesRecord GetOrCreateActionCategories(string internalName, string internalDescription)
  {
    var result = GetActionCategories(internalName);
    // Only a missing category is created; an existing one keeps its stored description even when a
    // different one is passed.
    if(result == null)
    {
      result = new ActionCategoriesRecord{ InternalName = internalName, InternalDescription = internalDescription};
      _actionCategoriesRecordRepository.Save(result);
      Logger.Info($"Created ActionsRecord with id {result.EntityId}"); 
    }
    return result;
  }
  [CanBeNull]
  public ActionCategoriesRecord GetActionCategories(string internalName)
  {
    // Returns the first category with this internal name, or null when there is none.
    return _actionCategoriesRecordRepository.GetFirst(e => e.InternalName == internalName);
  }
}
