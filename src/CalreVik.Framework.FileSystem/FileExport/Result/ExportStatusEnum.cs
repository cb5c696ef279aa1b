namespace CalreVik.Framework.FileSystem.FileExport.Result
{
    /// <summary>
    /// Outcome of a file generation
    /// </summary>
    public enum ExportStatusEnum
    {
        Success,
        Warning,
        Failed,

        // Other names used by the callers
        Ok = Success,
        SuccessfulExport = Success
    }
}
