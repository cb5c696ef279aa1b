/*
 * Discovery request that adds nothing to the base parameters and filters.
 */
namespace CalreVik.Connectivity.Api.Dto
{
    public class DiscoverElementsRequest: ConnectivityBaseRequest
    {
    }
}
