/*
 * Outcome of a connection attempt: a success flag plus the messages returned with it.
 */
using CalreVik.Connectivity.Models.Cartography.Elements;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Models.Connection;

public interface IConnectionResult
{
    List<GlobalConnectivityMessage> ReturnMessages { get; set; }
    bool IsConnectionOk { get; set; }
}
