/*
 * Pairs an association instance with a metadata instance so the two can be passed around together.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Associations.Security
{
    public class AssociatedMetadata
    {
        public AssociationInstance Association { get; set; }

        public MetadataInstance MetadataInstance { get; set; }
    }
}
