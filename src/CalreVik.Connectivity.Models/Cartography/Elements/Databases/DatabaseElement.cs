/*
 * Represents a database under a DbServer. Schemata, data products and tables share the base
 * element collection, and each property filters it by type into a new list. Setters add through
 * AddElements rather than replacing, so assigning a list never removes earlier items.
 */
using System.Runtime.Serialization;
using CalreVik.Connectivity.Models.Cartography.Constants;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases
{
    [DataContract]
    public class DatabaseElement : CartographyElementBase, IHasChildElements, IHasParent
    {
        [DataMember]
        public DBServerElement DbServer { get; set; }
        [DataMember]
        public string User { get; set; }
        [DataMember]
        public string Technology { get; set; }
        [DataMember]
        public TechnologyEnum ToolTechnologyOrigin { get; set; }
        [DataMember]
        public IList<SchemaElement> Schemata
        {
            get => GetElements<SchemaElement>().ToList();
            set => AddElements(value);
        }

        [DataMember]
        public IList<DataProductElement> DataProducts
        {
            get => GetElements<DataProductElement>().ToList();
            set => AddElements(value);
        }

        [DataMember]
        public IList<TableElementBase> Tables
        {
            get => GetElements<TableElementBase>().ToList();
            set => AddElements(value);
        }

        /// <summary>
        /// Tables are not included. Only elements whose exact type is SchemaElement or
        /// DataProductElement count as children.
        /// </summary>
        public List<ICartographyElement> GetChildElements()
        {
            return GetElements()
                .Where(e => new[] { typeof(SchemaElement), typeof(DataProductElement) }.Contains(e.GetType()))
                .ToList();
        }
        /// <summary>
        /// Null when no DbServer is set.
        /// </summary>
        public ICartographyElement GetParent() => DbServer;
    }
}
