/*
 * Grid row for a metadata type. It holds the type's labels, its visibility, an icon path from
 * `IMetadataTypePictureService` and, when loaded, its category as a `MetadataCategoryViewModel`.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Contracts.Constants;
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

		public bool IsVisible { get; set; }

		private long MetadataCategoryId { get; set; }
		
		public MetadataCategoryViewModel MetadataCategory { get; set; }

		public void Load(MetadataType metadataType)
		{
			Id                   = metadataType.Id.Value;
			LabelName            = metadataType.GetLabel();
			LabelDescription     = metadataType.GetDescription();
			// `Id` and `MetadataCategoryId` are read with `Value`, so the type must be stored and
			// assigned to a category.
			MetadataCategoryId   = metadataType.MetadataCategoryId.Value;
			IsVisible            = metadataType.IsVisible;
			IconPath             =  _metadataTypePictureService.GetPictureFor(metadataType);
			var metadataCategory = metadataType.MetadataCategory;
			// The category view model is built only when the navigation property is loaded.
			// Otherwise `MetadataCategory` stays null even though the category id is known.
			if (metadataCategory != null)
			{
				MetadataCategory = new MetadataCategoryViewModel();
				MetadataCategory.Load(metadataCategory);
			}
		}
	}
}
