/*
 * Represents a parameter value tied to semantic layer objects, which it keeps in the base element
 * collection.
 */
using System.Runtime.Serialization;

using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;

namespace CalreVik.Connectivity.Models.Cartography.Elements.ETL
{
    [DataContract]
    public class ParameterElement : EtlElementBase
    {
        /// <summary>
        /// Not a DataMember, so the link back to the treatment is not serialized.
        /// </summary>
        public TreatmentElement Treatment { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public string Technology { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string DataType { get; set; }

        [DataMember]
        public List<SemanticLayerObjectElement> SemanticLayerObjects
        {
            get => GetElements<SemanticLayerObjectElement>().ToList();
            set => AddElements(value);
        }

        /// <summary>
        /// Ignores the inherited source list. Elements added through AddSourceElement or
        /// SourceTables still exist and still answer ContainsSourceElement, but they are not
        /// returned here. Only exact SemanticLayerObjectElement items count.
        /// </summary>
        public override List<ICartographyElement> GetSourceElements()
        {
            return GetElements()
                .Where(e => new[] { typeof(SemanticLayerObjectElement) }.Contains(e.GetType()))
                .ToList();
        }
    }
}
