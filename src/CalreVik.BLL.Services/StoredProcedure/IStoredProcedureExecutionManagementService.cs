
namespace CalreVik.BLL.Services.StoredProcedure;

/// <summary>
/// Service to manage the execution and deletion of stored procedure executions.
/// </summary>
public interface IStoredProcedureExecutionManagementService
{
    /// <summary>
    /// Runs stored procedure executions by id for the given user.
    /// </summary>
    void Execute(List<long> storedProcedureExecutionIds, long userId);

  /// <summary>
  /// Deletes stored procedure executions by id, recording the user.
  /// </summary>
  void Delete(List<long> storedProcedureExecutionIds, long userId);
}
