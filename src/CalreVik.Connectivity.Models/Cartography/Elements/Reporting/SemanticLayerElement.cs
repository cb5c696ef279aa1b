/*
 * Models a semantic layer with its location and type; it holds objects and datasets as children
 * and tests its type string against two fixed kinds.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.ExtendedInformations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Reporting
{
    public class SemanticLayerElement : SemanticLayerBaseElement, IHasChildElements
    {
        [DataMember]
        public string Path { get; set; }
        [DataMember]
        public string ServerName { get; set; }
        [DataMember]
        public string SemanticLayerType { get; set; }
        [DataMember]
        public bool HasExtracts { get; set; }
        [DataMember]
        public string UrlInTools { get; set; }
        [DataMember]
        public string Definition { get; set; }

        /// <summary>
        /// Exact-type filter over the child list; any other children are left out.
        /// </summary>
        public List<ICartographyElement> GetChildElements()
        {
            return GetElements().Where(e => new Type[] { typeof(SemanticLayerObjectElement), typeof(DatasetElement) }.Contains(e.GetType())).ToList();
        }

        /// <summary>
        /// Compares case-insensitively under the current culture, so "unv" returns true.
        /// SemanticLayerType must be non-null, since Equals is called on it.
        /// </summary>
        public bool IsUnv()
        {
            return this.SemanticLayerType.Equals("UNV", StringComparison.CurrentCultureIgnoreCase);
        }

        public bool IsUnx()
        {
            return this.SemanticLayerType.Equals("UNX", StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
