/*
 * Signals that dashboards could not be recovered for the named scheduleTechnology. Both
 * constructors pass the ConnectivityDashboardsRecoveryError code to ConnectivityException, so
 * Message gains the code prefix.
 */
namespace CalreVik.Framework.Exceptions.Technical.Connectivity;

[Serializable]
public class DashboardsRecoveryErrorException : ConnectivityException
{
    public DashboardsRecoveryErrorException(string scheduleTechnology, string message) : base(
        scheduleTechnology,
        TechnicalExceptionCodesEnum.ConnectivityDashboardsRecoveryError, message, null)
    {
    }

    public DashboardsRecoveryErrorException(
        string scheduleTechnology,
        string message,
        Exception innerException) : base(
        scheduleTechnology,
        TechnicalExceptionCodesEnum.ConnectivityDashboardsRecoveryError, message, innerException)
    {
    }
}
