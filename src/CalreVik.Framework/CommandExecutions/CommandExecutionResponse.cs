/*
 * Holds a command's outcome: an exit code that may be absent, plus output and error lines starting
 * empty.
 */
using System.Collections.Generic;

namespace CalreVik.Framework.CommandExecutions
{
    public class CommandExecutionResponse
    {
        public int? ExitCode { get; set; }

        public List<string> OutputLines { get; set; } = new List<string>();

        public List<string> ErrorLines { get; set; } = new List<string>();
    }
}
