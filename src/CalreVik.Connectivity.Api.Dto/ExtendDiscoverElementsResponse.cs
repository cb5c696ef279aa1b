/*
 * Extended discovery response, identical in shape to the discovery response.
 */
namespace CalreVik.Connectivity.Api.Dto
{
    public class ExtendDiscoverElementsResponse : DiscoverElementsResponse
    {
    }
}
