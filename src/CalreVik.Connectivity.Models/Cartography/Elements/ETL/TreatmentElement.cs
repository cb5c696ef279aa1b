/*
 * Represents an ETL treatment whose variables sit in the base element collection. Its parent is
 * the Project reference from EtlElementBase. Script and RelationName have no DataMember and are
 * not serialized.
 */
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.ETL
{
    [DataContract]
    public class TreatmentElement : EtlElementBase, IHasParent
    {
        public string Script { get; set; }
        [DataMember]
        public string ProjectName { get; set; }
        [DataMember]
        public string PathFile { get; set; }
        public string RelationName { get; set; }

        [DataMember]
        public List<VariableElement> Variables
        {
            get => GetElements<VariableElement>().ToList();
            set => AddElements(value);
        }
        public ICartographyElement GetParent() => Project;
    }
}
