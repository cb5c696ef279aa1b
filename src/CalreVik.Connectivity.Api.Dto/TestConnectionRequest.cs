/*
 * Connection test request that uses only the base parameters and filters.
 */
namespace CalreVik.Connectivity.Api.Dto
{
    public class TestConnectionRequest: ConnectivityBaseRequest
    {
    }
}
