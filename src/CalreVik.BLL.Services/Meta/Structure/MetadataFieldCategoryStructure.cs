/*
 * Pairs a field category's structure with the metadata rights that govern access to its fields.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Services.Common.Structure;

namespace CalreVik.BLL.Services.Meta.Structure
{
    public class MetadataFieldCategoryStructure : FieldCategoryStructureBase
    {
        public IMetadataRight MetadataRights { get; set; }
    }
}
