/*
 * Models a data product that groups table-like elements and exposes tables and views as its
 * lineage sources.
 */
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases
{
    [DataContract]
    public class DataProductElement : CartographyElementBase, IHasSourceElements
    {
        [DataMember]
        public string TargetAccount { get; set; }
        /// <summary>
        /// Not a DataMember, so this value is not serialized.
        /// </summary>
        public string DataBaseName { get; set; }
        [DataMember]
        public List<TableElementBase> TableElementBase
        {
            get => GetElements<TableElementBase>().ToList();
            set => AddElements(value);
        }

        /// <summary>
        /// Exact type match: a FunctionElement held in TableElementBase is not treated as a source
        /// here.
        /// </summary>
        public List<ICartographyElement> GetSourceElements()
        {
            return GetElements()
                .Where(e => new[] { typeof(TableElement), typeof(ViewElement) }.Contains(e.GetType()))
                .ToList();
        }
    }
}
