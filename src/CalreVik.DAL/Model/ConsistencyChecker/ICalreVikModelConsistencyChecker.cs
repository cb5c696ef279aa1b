using CalreVik.Framework.ExecutionMessages;

namespace CalreVik.DAL.Model.ConsistencyChecker;

/// <summary>
/// Checks the data consistency of the calrevik model
/// </summary>
public interface ICalreVikModelConsistencyChecker
{
    /// <summary>
    /// Checks the data consistency of the CalreVik model
    /// </summary>
    /// <returns>The list of the inconsistency </returns>
    public MessageList CheckModelIntegrity();
}
