/*
 * Table-like element type with no members beyond TableElementBase.
 */
namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases
{
    public class StreamElement : TableElementBase
    {
    }
}
