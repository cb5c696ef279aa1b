using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Common.Structure;

namespace CalreVik.BLL.Services.Associations.Structure
{
    /// <summary>
    /// Represents a AssociationDefinition with a collection of FieldCategory and a collection of FieldDefinition
    /// </summary>
    public class AssociationDefinitionStructure : MetadataStructureBase<AssociationDefinitionFieldCategoryStructure>
    {
		/// <summary>
		/// Must be set before ElementDefinitions is read, or that property throws
		/// NullReferenceException.
		/// </summary>
		public AssociationDefinition AssociationDefinition { get; set; }

        public IReadOnlyCollection<AssociationElementDefinition> ElementDefinitions => AssociationDefinition.ElementDefinitions;

        public AssociationDefinitionStructure(): base()
        {
        }
    }
}
