using System.Threading;

namespace CalreVik.Framework.CommandExecutions
{
    /// <summary>
    /// Runs an external process and reports its outputs or an error in the response.
    /// </summary>
    public interface ICommandExecution
    {
        /// <summary>
        /// Executes an unix/os command
        /// </summary>
        /// <param name="commandPath">The path to the file which should be executed</param>
        /// <param name="arguments">The arguments to be given in the command line</param>
        /// <param name="timeout">The maximum time allowed for command execution</param>
        /// <param name="cancellationToken">A cancellation token, which can be obtained by a CancellationTokenSource.Token call, this enabling a external call to stop the command execution</param>
        /// <returns>Returns a response containing the execution outputs, or an error message.</returns>
        CommandExecutionResponse ExecuteCommand(string commandPath, string arguments, int? timeout = null, CancellationToken? cancellationToken = null);
    }
}
