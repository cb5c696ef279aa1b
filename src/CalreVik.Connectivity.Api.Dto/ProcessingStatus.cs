namespace CalreVik.Connectivity.Api.Dto
{
    /// <summary>
    /// Numbering starts at 1, so a default (0) value matches no named status.
    /// </summary>
    public enum ProcessingStatus
    {
        OnGoing = 1,
        Success = 2,
        Error = 3,
        Unknown = 4,
        Aborted = 5,
        Initialized = 6,
        // The same statuses under the names the web application's client reads.
        Ongoing = OnGoing,
        Ok = Success,
        InError = Error
    }
}
