/*
 * A database schema element that keeps its views, tables, synonyms, functions, procedures, streams
 * and semantic layers in the single element collection of its base class. Each typed list property
 * reads a filtered copy from that collection, and its setter passes the given items on to
 * AddElements. GetChildElements selects children by exact runtime type, and GetParent returns the
 * owning database, so tree walkers can move down and up through the IHasChildElements and
 * IHasParent contracts.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases
{
    [DataContract]
    public class SchemaElement : CartographyElementBase, IHasChildElements, IHasParent
    {
        [DataMember]
        public DatabaseElement? Database { get; set; }


        /// <summary>
        /// Each of these list properties returns a fresh list built by ToList, so mutating the
        /// result does not change the schema.
        /// </summary>
        [DataMember]
        public List<ViewElement> Views
        {
            get { return GetElements<ViewElement>().ToList(); }
            set { AddElements(value); }
        }

        [DataMember]
        public List<TableElement> Tables
        {
            get { return GetElements<TableElement>().ToList(); }
            set { AddElements(value); }
        }

        [DataMember]
        public List<SynonymElement> Synonyms
        {
            get { return GetElements<SynonymElement>().ToList(); }
            set { AddElements(value); }
        }

        [DataMember]
        public List<FunctionElement> Functions
        {
            get { return GetElements<FunctionElement>().ToList(); }
            set { AddElements(value); }
        }

        [DataMember]
        public List<StoredProcedureElement> StoredProcedures
        {
            get { return GetElements<StoredProcedureElement>().ToList(); }
            set { AddElements(value); }
        }

        [DataMember]
        public List<StreamElement> Streams
        {
            get { return GetElements<StreamElement>().ToList(); }
            set { AddElements(value); }
        }

        [DataMember]
        public List<SemanticLayerElement> SemanticLayers
        {
            get { return GetElements<SemanticLayerElement>().ToList(); }
            set { AddElements(value); }
        }

        /// <summary>
        /// The filter compares each element's exact runtime type against the array. A subclass
        /// counts only when it appears in the array itself: TasksElement derives from ViewElement
        /// and is kept only because it is listed. Elements of other types, such as columns, are
        /// dropped. Where always holds the order of GetElements, so the result follows the stored
        /// order.
        /// </summary>
        public List<ICartographyElement> GetChildElements()
        {
            return GetElements()
                .Where(e => new Type[]
                    {
                        typeof(FunctionElement),
                        typeof(TableElement),
                        typeof(ViewElement),
                        typeof(SynonymElement),
                        typeof(StoredProcedureElement),
                        typeof(StreamElement),
                        typeof(TasksElement),
                        typeof(SemanticLayerElement)
                    }.OrderBy(c => (c.GetType() == typeof(TableElement) ? 0 : 1)).Contains(e.GetType()))
                .ToList();
        }

        /// <summary>
        /// Returns null when no database has been set, which marks the top of the upward walk from
        /// this schema.
        /// </summary>
        public ICartographyElement? GetParent()
        {
            return Database;
        }
    }
}
