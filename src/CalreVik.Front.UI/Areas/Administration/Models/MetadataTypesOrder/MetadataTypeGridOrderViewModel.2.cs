/*
 * Grid row for ordering metadata types, holding the labels, visibility, display order, and the
 * owning category's id and label.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.Administration.Models.MetadataTypesOrder
{
	public class MetadataTypeGridOrderViewModel
	{
		
		public long? Id { get; set; }

		public string LabelName { get; set; }

		public string LabelDescription { get; set; }
		

		public bool IsVisible { get; set; }

		private long MetadataCategoryId { get; set; }
		
		public int? Order { get; set; }
		
		public long? CategoryID { get; set; }
		
		public string CategoryLabelName { get; set; }

		public void Load(MetadataType metadataType)
		{
			Id                   = metadataType.Id.Value;
			LabelName            = metadataType.GetLabel();
			LabelDescription     = metadataType.GetDescription();
			MetadataCategoryId   = metadataType.MetadataCategoryId.Value;
			IsVisible            = metadataType.IsVisible;
			Order                = metadataType.DisplayOrder;
			// `CategoryID` and `CategoryLabelName` are set only when the category navigation
			// property is loaded, so a row can have an order but no category.
			if (metadataType.MetadataCategory != null)
			{
				CategoryID           = metadataType.MetadataCategoryId.Value;
				CategoryLabelName    = metadataType.MetadataCategory.GetLabel();
			}
		}
	}
}
