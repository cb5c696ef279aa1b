/*
 * Supplies the legend of the security graph; its method takes no input at all.
 */
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.Security
{
    public interface ISecurityLegendMapping
    {
        /// <summary>
        /// Return legend model
        /// </summary>
        GraphLegendModel GetSecurityLegend();
    }
}
