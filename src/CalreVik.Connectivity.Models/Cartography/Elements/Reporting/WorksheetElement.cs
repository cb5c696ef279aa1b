/*
 * Models a worksheet with visibility and publication flags; its columns and semantic layer objects
 * sit in the inherited child list.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.ExtendedInformations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Reporting
{
    [DataContract]
    public class WorksheetElement : SemanticLayerBaseElement, IHasSourceElements
    {
        [DataMember]
        public ReportingElementBase ParentElement { get; set; }
        [DataMember]
        public bool Visible { get; set; }

        [DataMember]
        public bool Published { get; set; }

        /// <summary>
        /// Not a DataMember, so it is left out of the data-contract form.
        /// </summary>
        public bool UsedInDashboard { get; set; }

        [DataMember]
        public List<ColumnElement> Columns
        {
            get
            {
                return GetElements<ColumnElement>().ToList();
            }
            set
            {
                AddElements(value);
            }
        }

        /// <summary>
        /// Columns are not among the results; only exact SemanticLayerObjectElement children are
        /// returned.
        /// </summary>
        public List<ICartographyElement> GetSourceElements()
        {
            return GetElements().Where(e => new Type[] { typeof(SemanticLayerObjectElement) }.Contains(e.GetType())).ToList();
        }
    }
}
