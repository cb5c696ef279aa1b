/*
 * Discovery request extended with one extra string named Identiant.
 */
namespace CalreVik.Connectivity.Api.Dto
{
    public class ExtendDiscoverElementsRequest : DiscoverElementsRequest
    {
        public string Identiant { get; set; }
    }
}
