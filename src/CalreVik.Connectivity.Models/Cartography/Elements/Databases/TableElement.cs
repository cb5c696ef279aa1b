/*
 * Concrete table type matched by the exact-type filters elsewhere.
 */
namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases;

public class TableElement : TableElementBase
{
}
