/*
 * Signals that sheets could not be recovered for the named scheduleTechnology. Both constructors
 * pass the ConnectivitySheetsRecoveryError code and the message on to ConnectivityException.
 */
namespace CalreVik.Framework.Exceptions.Technical.Connectivity;

[Serializable]
public class SheetsRecoveryErrorException : ConnectivityException
{
    public SheetsRecoveryErrorException(string scheduleTechnology, string message) : base(
        scheduleTechnology,
        TechnicalExceptionCodesEnum.ConnectivitySheetsRecoveryError, message, null)
    {
    }

    public SheetsRecoveryErrorException(
        string scheduleTechnology,
        string message,
        Exception innerException) : base(
        scheduleTechnology,
        TechnicalExceptionCodesEnum.ConnectivitySheetsRecoveryError, message, innerException)
    {
    }
}
