/*
 * Connection test response that adds a flag for whether the connection succeeded.
 */
namespace CalreVik.Connectivity.Api.Dto
{
    public class TestConnectionResponse : ConnectivityBaseResponse
    {
        public bool IsConnectionOk { get; set; }
    }
}
