/*
 * Contract for locating logging output on disk: the files written in the current run, and the
 * folders that hold them.
 */
using CalreVik.Framework.FileSystem.Types;
using System.Collections.Generic;

namespace CalreVik.Framework.Logging
{
    public interface ILoggingConfigurationManager
    {
        IEnumerable<IDiskFile> GetFileTargetsCurrentExecution();
        IEnumerable<IDiskDirectory> GetFileTargetsFolders();
    }
}
