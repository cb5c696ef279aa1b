using System;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Reporting
{
    /// <summary>
    /// Lacks DataContract, so the DataMember attributes here are not applied by the data contract
    /// serializer.
    /// </summary>
    public class DatasourceElement : CartographyElementBase
    {
        /// <summary>
        /// Date de création de la source de données
        /// </summary>
        [DataMember]
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// Date de dernière modification de la source de données
        /// </summary>
        [DataMember]
        public DateTime? UpdatedAt { get; set; }

        [DataMember]
        public string? Extension { get; set; }

        [DataMember]
        public string ConnectionString { get; set; }

        [DataMember]
        public string ? Serveur { get; set; }

        [DataMember]
        public string CredentialRetrieval { get; set; }
    }
}
