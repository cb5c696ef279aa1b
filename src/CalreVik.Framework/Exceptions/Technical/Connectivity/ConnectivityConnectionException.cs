/*
 * Signals that a connection failed for the named scheduleTechnology. Each constructor uses the
 * ConnectivityConnectionFailed code, so Message carries that code in hex.
 */
namespace CalreVik.Framework.Exceptions.Technical.Connectivity;

[Serializable]
public class ConnectivityConnectionException : ConnectivityException
{
    /// <summary>
    /// Passes a null inner exception explicitly, which selects the ConnectivityException
    /// constructor that takes a code.
    /// </summary>
    public ConnectivityConnectionException(string scheduleTechnology, string message) : base(
        scheduleTechnology,
        TechnicalExceptionCodesEnum.ConnectivityConnectionFailed, message, null)
    {
    }

    public ConnectivityConnectionException(
        string scheduleTechnology, 
        string message, 
        Exception innerException) : base(
        scheduleTechnology,
        TechnicalExceptionCodesEnum.ConnectivityConnectionFailed, message, innerException)
    {
    }
}
