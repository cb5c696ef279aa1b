using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.Models;
using CalreVik.Connectivity.SSIS;
using NLog;

namespace CalreVik.Connectivity.SSISApp
{
    /// <summary>
    /// Declares no members; the imported namespaces are not referenced here.
    /// </summary>
    class Program
    {
    }
}
