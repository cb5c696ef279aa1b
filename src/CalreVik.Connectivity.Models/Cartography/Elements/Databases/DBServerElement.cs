/*
 * Represents a database server whose databases and files live in the base element collection. Both
 * properties read a new filtered list, and their setters add through AddElements.
 */
using System.Runtime.Serialization;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases
{
    [DataContract]
    public class DBServerElement : CartographyElementBase, IHasChildElements
    {
        [DataMember]
        public IList<DatabaseElement> Databases
        {
            get => GetElements<DatabaseElement>().ToList();
            set => AddElements(value);
        }

        [DataMember]
        public IList<FileElement> Files
        {
            get => GetElements<FileElement>().ToList();
            set => AddElements(value);
        }

        /// <summary>
        /// Exact type match: subclasses of DatabaseElement or FileElement are left out of the child
        /// list.
        /// </summary>
        public List<ICartographyElement> GetChildElements()
        {
            return GetElements()
                .Where(e => new[] { typeof(DatabaseElement), typeof(FileElement) }.Contains(e.GetType()))
                .ToList();
        }
    }
}
