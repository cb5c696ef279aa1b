/*
 * Pairs a text value with the variable it belongs to.
 */
namespace CalreVik.Connectivity.Models.Cartography.Elements.ETL
{
    public class VariableValueElement : EtlElementBase
    {
        public string Value { get; set; }
        public VariableElement Variable { get; set; }
    }
}
