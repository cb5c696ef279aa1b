/*
 * Flattens an observed metadata MetadataInstance into its id, main label and the label of its
 * metadata type for a grid row; MapToDataQualityEntry reloads the instance from MetadataId when
 * saving.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Organization.Models.DataQualityManagement
{
    public class DataQualityMetadataViewModel
    {
        public long MetadataId { get; set; }

        public string MetadataName { get; set; }

        public string MetadataType { get; set; }


        public void Load(MetadataInstance metadata)
        {
            MetadataId = metadata.Id.GetValueOrThrow();
            MetadataName = metadata.GetMainLabel();
            MetadataType = metadata.MetadataType.GetLabel();
        }
    }
}
