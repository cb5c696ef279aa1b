/*
 * Builds one metadata type row for a grid. Load copies the label, description, visibility and
 * color and asks the picture service for the icon path. When the type's category is loaded, Load
 * also wraps it in a category view model.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Models.Shared.Metadata;

namespace CalreVik.Front.UI.Areas.Administration.Models.MetadataStructure
{
	public class MetadataTypeGridViewModel
    {
        private readonly IMetadataTypePictureService _metadataTypePictureService;

        public MetadataTypeGridViewModel(IMetadataTypePictureService metadataTypePictureService)
        {
            _metadataTypePictureService = metadataTypePictureService;
        }
				
        public long? Id { get; set; }

        public string LabelName { get; set; }
				
        public string LabelDescription { get; set; }
				
        public string IconPath { get; set; }
				
        public string IconColor { get; set; }
				
        public bool IsVisible { get; set; }

        /// <summary>
        /// Private, so only Load writes this value and views cannot read it. Load throws
        /// InvalidOperationException when the type has no category id.
        /// </summary>
        private long MetadataCategoryId { get; set; }
        public MetadataCategoryViewModel MetadataCategory { get; set; }

        public void Load(MetadataType metadataType)
        {
            Id = metadataType.Id!.Value;
            LabelName = metadataType.GetLabel();
            LabelDescription = metadataType.GetDescription();
            MetadataCategoryId = metadataType.MetadataCategoryId!.Value;
            IsVisible = metadataType.IsVisible;
            // The picture service must be passed to the only constructor, since Load calls it
            // here.
            IconPath = _metadataTypePictureService.GetPictureFor(metadataType, true);
            IconColor = metadataType.Color;

            var metadataCategory = metadataType.MetadataCategory;

            // When the category is not loaded on the entity, MetadataCategory stays null even
            // though its id has been set.
            if(metadataCategory != null)
            {
                var metadataCategoryModel = new MetadataCategoryViewModel();
                metadataCategoryModel.Load(metadataCategory);

                MetadataCategory = metadataCategoryModel;
            }
        }
    }
}
