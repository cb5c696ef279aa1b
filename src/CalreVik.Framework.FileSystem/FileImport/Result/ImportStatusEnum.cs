namespace CalreVik.Framework.FileSystem.FileImport.Result
{
    /// <summary>
    /// Outcome of a file import
    /// </summary>
    public enum ImportStatusEnum
    {
        Success,
        Warning,
        Failed,
        FileRejected,
        Aborted,
        Incorrect,

        // Other names used by the callers
        Ok = Success,
        Sucess = Success,
        Error = Failed,
        Fail = Failed,
        Failing = Failed,
        Failure = Failed
    }
}
