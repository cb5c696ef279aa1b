/*
 * Models a report document whose queries, dashboards, datasources, worksheets, parameters and
 * semantic layer items all share the inherited child list. Each typed property filters that list
 * on read and appends on write, so the lists coexist rather than overwrite one another. The two
 * getter methods split the same children into sources and children by exact runtime type.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.ExtendedInformations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Reporting
{
    [DataContract]
    public class DocumentElement : ReportingElementBase, IHasSourceElements, IHasChildElements
    {

        [DataMember]
        public string Path { get; set; }
        [DataMember]
        public string Type { get; set; }
        /// <summary>
        /// Reference to an enclosing element; it is kept apart from the child list and is returned
        /// by neither getter method.
        /// </summary>
        [DataMember]
        public ReportingElementBase ParentElement { get; set; }
        /// <summary>
        /// Returns a fresh copy, so adding to the returned list does not change the document;
        /// assigning appends, so setting the same queries twice stores them twice.
        /// </summary>
        [DataMember]
        public List<QueryElement> Queries 
        {
            get
            {
                return GetElements<QueryElement>().ToList();
            }
            set
            {
                AddElements(value);
            }
        }

        [DataMember]
        public List<DashboardElement> Dashboards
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

        /// <summary>
        /// Datasources are read and written here, but they fall in neither GetSourceElements nor
        /// GetChildElements.
        /// </summary>
        [DataMember]
        public List<DatasourceElement> Datasources
        {
            get
            {
                return GetElements<DatasourceElement>().ToList();
            }
            set
            {
                AddElements(value);
            }
        }

        [DataMember]
        public List<WorksheetElement> Worksheets
        {
            get
            {
                return GetElements<WorksheetElement>().ToList();
            }
            set
            {
                AddElements(value);
            }
        }
        [DataMember]
        public string Url { get; set; }
        [DataMember]
        public int? VisualizationNumber { get; set; }
        [DataMember]
        public DateTime? LastDateTimeUpdateInTheTool { get; set; }

        [DataMember]
        public List<ParameterElement> Parameters
        {
            get
            {
                return GetElements<ParameterElement>().ToList();
            }
            set
            {
                AddElements(value);
            }
        }
        [DataMember]
        public List<SemanticLayerObjectElement> SemanticLayerObjectElement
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

        [DataMember]
        public List<SemanticLayerElement> SemanticLayer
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
        /// Example: with two queries, one dashboard, one parameter and one datasource as children,
        /// this returns the two queries and the dashboard; the parameter goes to GetChildElements
        /// and the datasource to neither.
        /// </summary>
        public List<ICartographyElement> GetSourceElements()
        {
             return GetElements().Where(e => new Type[] { typeof(DashboardElement), typeof(WorksheetElement), typeof(QueryElement),
                typeof(SemanticLayerElement), typeof(SemanticLayerObjectElement)}.Contains(e.GetType())).ToList();
        }

        public List<ICartographyElement> GetChildElements()
        {
            return GetElements().Where(e => new Type[] { typeof(ParameterElement)}.Contains(e.GetType())).ToList();
        }
    }
}
