/*
 * Result contract exposing the collected elements, a text summary of them, and a settable list of
 * global messages.
 */
using System.Collections.Generic;
using CalreVik.Connectivity.Models.Cartography.Elements;

namespace CalreVik.Connectivity.Models.Cartography.Result
{
    public interface ICartographyResult
    {
        #region Properties

        IList<ICartographyElement?> CartographyElements { get; }

        #endregion

        string BuildTextSummary();

        List<GlobalConnectivityMessage> GlobalConnectivityMessages { get; set; }
    }
}
