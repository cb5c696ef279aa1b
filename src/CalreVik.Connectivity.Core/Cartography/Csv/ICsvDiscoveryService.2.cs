/*
 * Declares a CSV reader that returns one cartography element from a path, with an optional cap on
 * lines read.
 */
using CalreVik.Connectivity.Models.Cartography.Elements;

namespace CalreVik.Connectivity.Core.Cartography.Csv
{
    public interface ICsvDiscoveryService
    {
        ICartographyElement ReadLine(string path,
            int? limitLineRead);
    }
}
