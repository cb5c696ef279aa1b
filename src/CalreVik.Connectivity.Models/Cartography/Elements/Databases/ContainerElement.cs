/*
 * Groups file elements. Files reads them from the base element collection as a fresh list, and its
 * setter hands new ones to AddElements. GetChildElements returns only items whose exact type is
 * FileElement.
 */
using System.Runtime.Serialization;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases
{
    [DataContract]
    public class ContainerElement : CartographyElementBase, IHasChildElements
    {
        [DataMember]
        public IList<FileElement> Files
        {
            get => GetElements<FileElement>().ToList();
            set => AddElements(value);
        }

        public List<ICartographyElement> GetChildElements()
        {
            return GetElements()
                .Where(e => new[] { typeof(FileElement) }.Contains(e.GetType()))
                .ToList();
        }
    }
}
