/*
 * Copies a metadata type's id, label, colour, category, display order and icon path for the impact
 * analysis type list.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    public class MetadataTypeImpactAnalysisViewModel
    {
        public long? Id { get; set; }
        public string Label { get; set; }
        public string Color { get; set; }
        public string Icon { get; set; }
        public long? CategoryId { get; set; }
        public long? DisplayOrder { get; set; }

        public void Load(MetadataType metadataType)
        {
            Id = metadataType.Id.Value;
            Label = metadataType.GetLabel();
            Color = metadataType.Color;
            // A picture key that differs from the empty string is appended to
            // /media/MetadataTypePictures/, so key db.svg gives
            // /media/MetadataTypePictures/db.svg. An empty key gives an empty icon.
            Icon = metadataType.PictureKey != String.Empty ? "/media/MetadataTypePictures/" + metadataType.PictureKey : String.Empty;
            DisplayOrder = metadataType.DisplayOrder != null ? metadataType.DisplayOrder : null;
            CategoryId = metadataType.MetadataCategoryId;
        }
    }
}
