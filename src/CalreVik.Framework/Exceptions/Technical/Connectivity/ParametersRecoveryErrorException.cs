/*
 * Signals that parameters could not be recovered for the named scheduleTechnology. Both
 * constructors use the ConnectivityParametersRecoveryError code, and the optional inner exception
 * is passed on unchanged.
 */
namespace CalreVik.Framework.Exceptions.Technical.Connectivity;

[Serializable]
public class ParametersRecoveryErrorException : ConnectivityException
{
    public ParametersRecoveryErrorException(string scheduleTechnology, string message) : base(
        scheduleTechnology,
        TechnicalExceptionCodesEnum.ConnectivityParametersRecoveryError, message, null)
    {
    }

    public ParametersRecoveryErrorException(
        string scheduleTechnology,
        string message,
        Exception innerException) : base(
        scheduleTechnology,
        TechnicalExceptionCodesEnum.ConnectivityParametersRecoveryError, message, innerException)
    {
    }
}
