using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.BLL.Services.ImportExportCommon.Mapping.AssociationMapping
{
    /// <summary>
    /// Helper class for determine column name for association metadata import depending on association field used to import
    /// </summary>
    internal class AssociationImportColumnNameHelper
    {
        /// <summary>
        /// Separator between the parts of an association column name.
        /// </summary>
        private const string IndicatorSeparator = "->";

        /// <summary>
        /// Determine the column name used to import a field for a specific metadata belonging to the specified element.
        /// </summary>
        /// <param name="elementDefinition">AssociationElementDefinition object</param>
        /// <param name="fieldName">Field name</param>
        /// <returns>String with column name</returns>
        public string GetColumnName(AssociationElementDefinition elementDefinition, string fieldName)
        {
            return GetAssociationElementPrefix(elementDefinition) + fieldName;
        }

        /// <summary>
        /// Produces "MetadataType-&gt;LinkTermination-&gt;", so a field "Name" on an element of
        /// type "Table" ending at "Source" reads "Table-&gt;Source-&gt;Name".
        /// </summary>
        public string GetAssociationElementPrefix(AssociationElementDefinition elementDefinition)
        {
            return elementDefinition.MetadataType.InternalName + IndicatorSeparator + elementDefinition.AssociationLinkTermination.InternalName + IndicatorSeparator;
        }


        /// <summary>
        /// Determine the column name used to import a field for a specific association.
        /// </summary>
        /// <param name="associationDefinition">AssociationDefinition object</param>
        /// <param name="fieldName">Field name</param>
        /// <returns>String with column name</returns>
        public string GetColumnName(AssociationDefinition associationDefinition, string fieldName)
        {
            return GetAssociationPrefix(associationDefinition) + fieldName;
        }

        /// <summary>
        /// The prefix does not depend on the definition passed in: every association field column
        /// is "Association-&gt;" plus the field name.
        /// </summary>
        public string GetAssociationPrefix(AssociationDefinition associationDefinition)
        {
            return "Association" + IndicatorSeparator;
        }
    }
}
