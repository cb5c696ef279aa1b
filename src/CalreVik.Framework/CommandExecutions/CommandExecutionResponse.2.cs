/*
 * Holds the output lines, error lines and exit code collected from running a command.
 */
using System.Collections.Generic;

namespace CalreVik.Framework.CommandExecutions
{
    public class CommandExecutionResponse
    {
        public List<string> OutputLines { get; set; } = new List<string>();
        public List<string> ErrorLines { get; set; } = new List<string>();
        public int? ExitCode { get; set; }
    }
}
