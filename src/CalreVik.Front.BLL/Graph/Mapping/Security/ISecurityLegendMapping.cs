/*
 * Contract returning a security graph legend; it takes no input.
 */
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.Security;

public interface ISecurityLegendMapping
{
    GraphLegendModel GetSecurityLegend();
}
