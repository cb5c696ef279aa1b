/*
 * Adds ownership and timestamp metadata shared by reporting elements; it declares no child views
 * of its own and leaves those to subclasses.
 */
using System;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Reporting
{
    [DataContract]
    public class ReportingElementBase : CartographyElementBase
    {
        [DataMember]
        public UserElement User { get; set; }
        [DataMember]
        public string Author { get; set; }
        [DataMember]
        public DateTime? CreatedAt { get; set; }
        [DataMember]
        public DateTime? UpdatedAt { get; set; }

        [DataMember]
        public string Technology { get; set; }


    }
}
