/*
 * Collects two lists of metadata types, one for a drop-down and one for a grid, plus a flag and an
 * optional link id; the constructor starts both lists empty and Load fills them.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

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
        /// Appends rather than replaces, so a second call adds the same types again; a null
        /// argument just leaves its list as it is.
        /// </summary>
        public void Load(List<MetadataType> metadataTypesForDrowDown, List<MetadataType> metadataTypesForGrid)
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
