using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.Front.BLL.Colors.MetadataTypeColor;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    /// <summary>
    /// Metadata type List for home provider
    /// </summary>
    public class MetadataTypeImpactAnalysisViewModel
    {
        /// <summary>
        /// id metadataType
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Label of the metadata type
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// color of the metadata type
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// icon of the metadata type
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// Id of the metadata category
        /// </summary>
        public long? CategoryId { get; set; }

        /// <summary>
        /// Order to use in drop down list
        /// </summary>
        public long? DisplayOrder { get; set; }

        /// <summary>
        /// Load metadata type value fields
        /// </summary>
        /// <param name="metadataType"></param>
        public void Load(MetadataType metadataType)
        {
            Id = metadataType.Id.Value;
            Label = metadataType.GetLabel();                     
            Color = metadataType.Color;
            // An empty PictureKey gives an empty Icon rather than a bare folder path. A null
            // PictureKey is not equal to string.Empty, so it still yields the folder prefix.
            Icon = metadataType.PictureKey != string.Empty ? "/media/MetadataTypePictures/" + metadataType.PictureKey : string.Empty;
            // The order is copied as a nullable value, so types without an order keep a null
            // DisplayOrder.
            DisplayOrder = metadataType.DisplayOrder != null ? (long?)metadataType.DisplayOrder : null;

            CategoryId = metadataType.MetadataCategoryId;          
        }
    }
}
