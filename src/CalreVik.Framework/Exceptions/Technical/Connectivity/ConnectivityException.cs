namespace CalreVik.Framework.Exceptions.Technical.Connectivity;

/// <summary>
/// Base class for all connectivity-related exceptions
/// </summary>
[Serializable]
public abstract class ConnectivityException : TechnicalException
{
    /// <summary>
    /// Name of the scheduleTechnology alias for which the connection is failed
    /// </summary>
    public string ScheduleTechnology { get; }

    /// <summary>
    /// Chains to the three-argument overload with a null inner exception, so the scheduleTechnology
    /// assignment happens in one place.
    /// </summary>
    protected ConnectivityException(string scheduleTechnology, string message): this(scheduleTechnology, message, null)
    {
        
    }
    
    /// <summary>
    /// The uncoded path leaves Code null, unlike the coded overload below.
    /// </summary>
    protected ConnectivityException(string scheduleTechnology, string message, Exception? innerException) : base(message, innerException)
    {
        ScheduleTechnology = scheduleTechnology;
    }

    protected ConnectivityException(string scheduleTechnology,
        TechnicalExceptionCodesEnum exceptionCode, string message, Exception? innerException) : base(exceptionCode, message,
        innerException)
    {
        ScheduleTechnology = scheduleTechnology;
    }
}
