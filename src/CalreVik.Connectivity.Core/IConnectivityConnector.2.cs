/*
 * Declares the four entry points a connector offers: discovery, extended discovery by identifier,
 * and traversal and extended traversal of a target, each returning a cartography result.
 */
using System;
using CalreVik.Connectivity.Models.Cartography.Result;

namespace CalreVik.Connectivity.Core
{
    public interface IConnectivityConnector
    {
        ICartographyResult Discover();

        ICartographyResult ExtendDiscover(string identifiant);
        ICartographyResult Traverse(string targetName, Guid? stepsHistoryId = null, System.Threading.CancellationToken? cancellationToken = null);
        ICartographyResult ExtendTraverse(
            ICartographyResult traverseResult,
            Guid? stepsHistoryId = null,
            System.Threading.CancellationToken? cancellationToken = null
            );
    }
}
