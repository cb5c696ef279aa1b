/*
 * Exposes a semantic layer's objects and datasets as list properties that are type-filtered views
 * over the one inherited child list.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Reporting
{
    /// <summary>
    /// Semantic layer objects and datasets share the inherited child list; each setter appends
    /// rather than replaces.
    /// </summary>
    [DataContract]
    public class SemanticLayerBaseElement : ReportingElementBase
    {
        [DataMember]
        public List<SemanticLayerObjectElement> SemanticLayerObjects
        {
            get
            {
                // Builds a fresh list on each read, so adding to the returned list leaves this
                // element unchanged.
                return GetElements<SemanticLayerObjectElement>().ToList();
            }
            set
            {
                AddElements(value);
            }
        }

        [DataMember]
        public List<DatasetElement> Dataset
        {
            get
            {
                return GetElements<DatasetElement>().ToList();
            }
            set
            {
                // A null value is ignored, so deserializing a missing list adds nothing.
                AddElements(value);
            }
        }
    }
}
