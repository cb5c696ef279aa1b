/*
 * Models one object of a semantic layer, with its formulas, list of values and folder details. Its
 * columns, stored procedures and nested objects sit in the inherited child list and are reported
 * as its sources.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Reporting
{
    public class SemanticLayerObjectElement : SemanticLayerBaseElement, IHasSourceElements
    {
        /// <summary>
        /// Link to the owning layer; it is kept apart from the child list and is not returned by
        /// GetSourceElements.
        /// </summary>
        [DataMember]
        public SemanticLayerElement SemanticLayer { get; set; }
        [DataMember]
        public string TypeObject { get; set; }
        [DataMember]
        public bool Visible { get; set; }
        [DataMember]
        public string Aggregate { get; set; }
        [DataMember]
        public string Qualification { get; set; }
        [DataMember]
        public string FormuleSelect { get; set; }
        [DataMember]
        public string FormuleWhere { get; set; }
        [DataMember]
        public string ListOfValueName { get; set; }
        [DataMember]
        public string ListOfValueValues { get; set; }
        [DataMember]
        public string Directory { get; set; }
        [DataMember]
        public string LastDirectory { get; set; }
        [DataMember]
        public string DirectoryDescription { get; set; }
        [DataMember]
        public bool DirectoryVisible { get; set; }

        /// <summary>
        /// Copies on read and appends on write, so setting the same columns twice stores them
        /// twice.
        /// </summary>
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

        [DataMember]
        public List<StoredProcedureElement> StoredProcedure
        {
            get
            {
                return GetElements<StoredProcedureElement>().ToList();
            }
            set
            {
                AddElements(value);
            }
        }

        /// <summary>
        /// Nested SemanticLayerObjectElement children have no typed property here, so they get in
        /// only through AddElement or AddElements, yet they are returned together with columns and
        /// stored procedures. Matching is by exact type.
        /// </summary>
        public List<ICartographyElement> GetSourceElements()
        {
            return GetElements().Where(e => new Type[] { typeof(ColumnElement), typeof(StoredProcedureElement),typeof(SemanticLayerObjectElement)}.Contains(e.GetType())).ToList();
        }
    }
}
