/*
 * Models a dashboard that groups worksheets; they are held in the inherited child list and
 * reported as its source elements.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Reporting
{
    [DataContract]
    public class DashboardElement : ReportingElementBase, IHasSourceElements
    {
        [DataMember]
        public bool Published { get; set; }

        [DataMember]
        public string Url { get; set; }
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

        /// <summary>
        /// Builds a new list on each call; exact type matching leaves out subclasses of
        /// WorksheetElement and any other children.
        /// </summary>
        public List<ICartographyElement> GetSourceElements()
        {
            return GetElements().Where(e => new Type[] { typeof(WorksheetElement) }.Contains(e.GetType())).ToList();
        }
    }
}
