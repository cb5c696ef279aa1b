/*
 * Text labels for plain and materialized views; the second label contains a space.
 */
namespace CalreVik.Connectivity.Models.Cartography.Constants;

public class ViewElementType
{
    public const string View = "View";
    public const string MaterializedView = "Materialized View";
}
