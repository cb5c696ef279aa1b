/*
 * Holds a shared string constant for the connectivity results path.
 */
namespace CalreVik.Connectivity.Api.Constants
{
    public class Paths
    {
        public const string ConnectivityResultPath = "ConnectivityResults";
    }
}
