/*
 * Signals that queries could not be recovered for the named scheduleTechnology. Both constructors
 * pass the ConnectivityQueriesRecoveryError code and the message on to ConnectivityException.
 */
namespace CalreVik.Framework.Exceptions.Technical.Connectivity;

[Serializable]
public class QueriesRecoveryErrorException : ConnectivityException
{
    public QueriesRecoveryErrorException(string scheduleTechnology, string message) : base(
        scheduleTechnology,
        TechnicalExceptionCodesEnum.ConnectivityQueriesRecoveryError, message, null)
    {
    }

    public QueriesRecoveryErrorException(
        string scheduleTechnology,
        string message,
        Exception innerException) : base(
        scheduleTechnology,
        TechnicalExceptionCodesEnum.ConnectivityQueriesRecoveryError, message, innerException)
    {
    }
}
