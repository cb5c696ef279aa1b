using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Common.Structure;

namespace CalreVik.BLL.Services.Associations.Structure
{
    /// <summary>
    /// Represents a FieldCategory in an AssociationDefinitionDetailsParameters with the FieldCategory and a collection of the corresponding Fields
    /// </summary>
    public class AssociationDefinitionFieldCategoryStructure: FieldCategoryStructureBase
    {
        /// <summary>
        /// Adds nothing to the base category structure; it exists to give association definitions
        /// their own category type.
        /// </summary>
        public AssociationDefinitionFieldCategoryStructure(): base()
        {

        }
    }
}
