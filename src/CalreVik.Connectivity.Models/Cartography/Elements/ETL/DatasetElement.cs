/*
 * Describes an ETL dataset and the connection it reads through; the dataset keeps its semantic
 * layer objects in the inherited child list and reports them as its children.
 */
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Cartography.ExtendedInformations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.ETL
{
    [DataContract]
    public class ConnectionElement : EtlElementBase
    {
        /// <summary>
        /// Kept parallel to TypeConText by position: (int)TypeConnection.Sybase is 5, which selects
        /// "Sybase IQ". Adding or reordering a value needs the same change in both.
        /// </summary>
        public enum TypeConnection { Undef, File, TagFile, sqlServer, Oracle, Sybase, DB2, MySQL };
        public static string[] TypeConText = { "Undef", "File", "TagFile", "sql server", "Oracle", "Sybase IQ", "DB2", "MySql" };
        [DataMember]
        public TypeConnection ConnectionType { get; set; }
        [DataMember]
        public string User { get; set; }
        [DataMember]
        public string Path { get; set; }
    }
    [DataContract]
    public class DatasetElement : EtlElementBase, IHasChildElements
    {
        /// <summary>
        /// Not a DataMember, so it is left out of the data-contract form.
        /// </summary>
        public ConnectionElement Connection { get; set; }
        [DataMember]
        public string FormuleSelect { get; set; }
        [DataMember]
        public string Directory { get; set; }
        [DataMember]
        public SemanticLayerElement SemanticLayer { get; set; }
        [DataMember]
        public List<SemanticLayerObjectElement> SemanticLayerObjects
        {
            get
            {
                return GetElements<SemanticLayerObjectElement>().ToList();
            }
            set
            {
                AddElements(value);
            }
        }

        /// <summary>
        /// Matches the exact runtime type, so only direct SemanticLayerObjectElement instances are
        /// returned.
        /// </summary>
        public List<ICartographyElement> GetChildElements()
        {
            return GetElements().Where(e => new Type[] { typeof(SemanticLayerObjectElement) }.Contains(e.GetType())).ToList();
        }
    }
}
