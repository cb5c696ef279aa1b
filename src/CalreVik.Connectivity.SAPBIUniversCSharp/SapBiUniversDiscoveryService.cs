/*
 * Wraps an infostore provider for the connector, changing its authentication value secEnterprise
 * to Enterprise on the provider object itself before storing it.
 */
using CalreVik.Connectivity.SAPBI;

namespace CalreVik.Connectivity.SAPBIUniversCSharp;

public class SAPBIUniversDiscoveryService
{
    public InfostoreProvider InfostoreProvider { get; private set; }

    public SAPBIUniversDiscoveryService(InfostoreProvider infostoreProvider)
    {
        if (infostoreProvider.Authentication == "secEnterprise")
        {
            infostoreProvider.Authentication = "Enterprise"; 
        }
        InfostoreProvider = infostoreProvider;
    }
}
