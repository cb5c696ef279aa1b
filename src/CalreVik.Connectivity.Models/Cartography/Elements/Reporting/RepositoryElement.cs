/*
 * Models a repository folder that can nest other repositories and hold documents, dashboards and
 * semantic layers. All of them sit in the inherited child list behind typed views that copy on
 * read and append on write.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Reporting
{
    [DataContract]
    public class RepositoryElement : ReportingElementBase, IHasChildElements
    {
        /// <summary>
        /// Back reference to the containing element, kept apart from the child list.
        /// </summary>
        [DataMember]
        public ReportingElementBase ParentElement { get; set; }
        [DataMember]
        public string Url { get; set; }

        /// <summary>
        /// Nested repositories are stored here but are not among the results of GetChildElements.
        /// </summary>
        [DataMember]
        public List<RepositoryElement> Repositories
        {
            get
            {
                return GetElements<RepositoryElement>().ToList();
            }
            set
            {
                AddElements(value);
            }
        }

        [DataMember]
        public List<DocumentElement> Documents
        {
            get
            {
                return GetElements<DocumentElement>().ToList();
            }
            set
            {
                AddElements(value);
            }
        }

        [DataMember]
        public List<DashboardElement> Dashboard
        {
            get
            {
                return GetElements<DashboardElement>().ToList();
            }
            set
            {
                AddElements(value);
            }
        }
        [DataMember]
        public List<SemanticLayerElement> SemanticLayers
        {
            get
            {
                return GetElements<SemanticLayerElement>().ToList();
            }
            set
            {
                AddElements(value);
            }
        }
        /// <summary>
        /// Example: two documents, one dashboard and one nested repository give three results;
        /// matching is by exact runtime type.
        /// </summary>
        public List<ICartographyElement> GetChildElements()
        {
            return GetElements().Where(e => new Type[] { typeof(SemanticLayerElement), typeof(DocumentElement), typeof(DashboardElement) }.Contains(e.GetType())).ToList();
        }
    }
}
