/*
 * Contract that reads a CSV path, with an optional line limit, into one cartography element.
 */
using CalreVik.Connectivity.Models.Cartography.Elements;

namespace CalreVik.Connectivity.Core.Cartography.Csv
{
    public interface ICsvDiscoveryService
    {
        ICartographyElement ReadLine(string path, int? limitLineRead);
    }
}
