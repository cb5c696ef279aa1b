/*
 * Describes one column in the lineage model, with links up to whichever owner reference is set,
 * down to child elements, and back to source columns. Only members marked DataMember go through
 * the data contract serializer, so IsStar and IsConstant are not serialized.
 */
using System.Runtime.Serialization;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases
{
    [DataContract]
    public class ColumnElement : CartographyElementBase, IHasParent, IHasSourceElements, IHasChildElements
    {
        [DataMember]
        public SqlDataType DataType { get; set; }
        [DataMember]
        public string TableName { get; set; }
        [DataMember]
        public int PositionNumber { get; set; }
        [DataMember]
        public string Alias { get; set; }
        [DataMember]
        public TableElementBase TableOrView { get; set; }
        [DataMember]
        public FileElement File { get; set; }
        [DataMember]
        public ColumnElement ColumnParent { get; set; }
        [DataMember]
        public SQLalacarteElement SQLalacarte { get; set; }
        [DataMember]
        public bool PrimaryKey { get; set; }
        [DataMember]
        public bool ForceCreation { get; set; }
        [DataMember]
        public string SheetName { get; set; }
        [DataMember]
        public bool ForceTransformationCreation { get; set; }

        /// <summary>
        /// Checks the parent references in a fixed order: table or view, then file, then parent
        /// column, then SQLalacarte. If both TableOrView and File are set, the file is ignored. If
        /// all four are null, the result is null.
        /// </summary>
        public ICartographyElement GetParent()
        {
            if (TableOrView != null) return TableOrView;
            if (File != null) return File;
            if (ColumnParent != null) return ColumnParent;
            return SQLalacarte;
        }

        /// <summary>
        /// The name must be exactly "*". A null or empty name gives false rather than throwing.
        /// </summary>
        public bool IsStar => !string.IsNullOrEmpty(Name) && Name.Equals("*", StringComparison.CurrentCultureIgnoreCase);
        public bool IsConstant { get; set; }

        /// <summary>
        /// Matches on exact runtime type, so an element whose type derives from ColumnElement is
        /// not returned.
        /// </summary>
        public List<ICartographyElement> GetSourceElements()
        {
            return GetElements()
                .Where(e => new[] { typeof(ColumnElement) }.Contains(e.GetType()))
                .ToList();
        }

        [DataMember]
        public List<ICartographyElement> ColumnChild { get; set; } = new();

        /// <summary>
        /// Returns the ColumnChild list itself, not a copy, so changes made through either one are
        /// shared.
        /// </summary>
        public List<ICartographyElement> GetChildElements()
        {
            return ColumnChild;
        }
    }
}
