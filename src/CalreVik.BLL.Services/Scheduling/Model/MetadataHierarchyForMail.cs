/*
 * A tree node that pairs one metadata instance with its child nodes; the constructor gives every
 * node an empty child list, so leaves never hold null.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Scheduling.Model
{
    public class MetadataHierarchyForMail
    {
        public MetadataInstance MetadataInstance { get; set; }
        public List<MetadataHierarchyForMail> UnderlyingMetadata { get; set; }

        public MetadataHierarchyForMail()
        {
            UnderlyingMetadata = new List<MetadataHierarchyForMail>();
        }
    }
}
