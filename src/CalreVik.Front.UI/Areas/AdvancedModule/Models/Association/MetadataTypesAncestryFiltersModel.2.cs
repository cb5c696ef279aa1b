/*
 * Carries two lists of metadata types for an ancestry filter view, one for a drop-down and one for
 * a grid, plus a creation-context flag and an optional ID. The constructor starts both lists empty
 * so Load can append to them.
 */
using CalreVik.BLL.Core.Entities.Meta;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Models.Association
{
    public class MetadataTypesAncestryFiltersModel
    {
        public MetadataTypesAncestryFiltersModel()
        {
            MetadataTypesForDrowDown = new List<MetadataType>();
            MetadataTypesForGrid = new List<MetadataType>();
        }

        public List<MetadataType> MetadataTypesForDrowDown { get; set; }
        public List<MetadataType> MetadataTypesForGrid { get; set; }
        public bool FromCreationOfMetadata { get; set; }
        public long? AssociatedMetadataLinkTerminaisonId { get; set; }

        /// <summary>
        /// Appends rather than replaces, so calling Load twice doubles the entries; a null argument
        /// leaves that list as it was.
        /// </summary>
        public void Load(List<MetadataType>? metadataTypesForDrowDown,
            List<MetadataType>? metadataTypesForGrid)
        {
            if (metadataTypesForDrowDown != null)
            {
                MetadataTypesForDrowDown.AddRange(metadataTypesForDrowDown);
            }

            if (metadataTypesForGrid != null)
            {
                MetadataTypesForGrid.AddRange(metadataTypesForGrid);
            }
        }
    }
}
