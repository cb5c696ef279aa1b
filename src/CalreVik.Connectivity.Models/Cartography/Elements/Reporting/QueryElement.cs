/*
 * Models a query with its SQL text and a link to its parent reporting element; the semantic layer
 * objects stored among its children are its sources.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Reporting
{
    [DataContract]
    public class QueryElement : SemanticLayerBaseElement, IHasSourceElements
    {
        [DataMember]
        public ReportingElementBase ParentElement { get; set; }

        /// <summary>
        /// Only exact SemanticLayerObjectElement children are returned.
        /// </summary>
        public List<ICartographyElement> GetSourceElements()
        {
            return GetElements().Where(e => new Type[] { typeof(SemanticLayerObjectElement) }.Contains(e.GetType())).ToList();
        }

        [DataMember]
        public string Sql { get; set; }
    }
}
