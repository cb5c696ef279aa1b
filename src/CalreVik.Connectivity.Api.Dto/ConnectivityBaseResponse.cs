/*
 * Base response whose message list starts empty, so subclasses and callers can append messages
 * without null checks.
 */
using CalreVik.Connectivity.Models.Cartography.Elements;

namespace CalreVik.Connectivity.Api.Dto
{
    public class ConnectivityBaseResponse
    {
        public ConnectivityBaseResponse()
        {
            ReturnMessages = new List<GlobalConnectivityMessage>();
        }

        public List<GlobalConnectivityMessage> ReturnMessages { get; set; } 
    }
}
