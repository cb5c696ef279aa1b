using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.ExtendedInformations;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Reporting
{
    /// <summary>
    /// Holds free SQL run against a semantic layer, optionally tied to a default schema.
    /// </summary>
    [DataContract]
    public class SQLalacarteElement : SemanticLayerBaseElement
    {
        [DataMember]
        public string SqlQuery { get; set; }
        /// <summary>
        /// Schéma dans lequel la requête SQL est lancée par défaut
        /// </summary>
        [DataMember]
        public SchemaElement Schema { get; set; }
    }
}
