/*
 * Represents a file in ETL lineage. It inherits source and target lists from EtlElementBase and
 * holds its columns in the base element collection. Child reads those columns as a new list, and
 * its setter appends. GetChildElements returns only exact ColumnElement items, so derived column
 * types are left out.
 */
using System.Runtime.Serialization;

using CalreVik.Connectivity.Models.Cartography.Constants;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;

namespace CalreVik.Connectivity.Models.Cartography.Elements.ETL
{
    [DataContract]
    public class FileElement : EtlElementBase, IHasChildElements
    {
        [DataMember]
        public ConnectionElement Connection { get; set; }
        [DataMember]
        public string Alias { get; set; }
        [DataMember]
        public string Path { get; set; }
        [DataMember]
        public string Container { get; set; }
        [DataMember]
        public string? Type { get; set; }
        [DataMember]
        public string? PhysicalName { get; set; }
        [DataMember]
        public TechnologyEnum ToolTechnologyOrigin { get; set; }
        [DataMember]
        public List<ColumnElement> Child
        {
            get => GetElements<ColumnElement>().ToList();
            set => AddElements(value);
        }

        public List<ICartographyElement> GetChildElements()
        {
            return GetElements()
                .Where(e => new[] { typeof(ColumnElement) }.Contains(e.GetType()))
                .ToList();
        }
    }
}
