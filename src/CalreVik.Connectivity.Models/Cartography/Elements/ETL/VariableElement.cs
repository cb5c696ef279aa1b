/*
 * An ETL element that holds a reference to a treatment.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;

namespace CalreVik.Connectivity.Models.Cartography.Elements.ETL
{
    public class VariableElement : EtlElementBase
    {
        public TreatmentElement Treatment { get; set; }
    }
}
