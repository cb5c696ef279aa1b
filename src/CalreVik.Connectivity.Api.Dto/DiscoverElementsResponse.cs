/*
 * Discovery response listing cartography elements; the constructor starts the list empty,
 * alongside the base class's empty message list.
 */
using CalreVik.Connectivity.Models.Cartography.Elements;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Api.Dto
{
    public class DiscoverElementsResponse : ConnectivityBaseResponse
    {
        public DiscoverElementsResponse()
        {
            Elements = new List<ICartographyElement>();
        }
        public List<ICartographyElement> Elements { get; set; }
    }
}
