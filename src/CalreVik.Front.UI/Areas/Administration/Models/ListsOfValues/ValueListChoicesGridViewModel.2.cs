/*
 * Grid row for one value list choice. It copies the id, internal name, localized label and
 * description, default flag and display order.
 */
using CalreVik.BLL.Core.Entities.ValueLists;

namespace CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues
{
	public class ValueListChoicesGridViewModel
	{
		public ValueListChoicesGridViewModel()
		{
			
		}

		public long Id { get; set; }
		
		public string InternalName { get; set; }

		public string LabelName { get; set; }

		public string LabelDescription { get; set; }

		public bool IsDefault { get; set; }
		
		public int? DisplayOrder { get; set; }

		public void Load(ValueListChoice valueListChoice)
		{
			// `Id.Value` expects a stored choice; a null `Id` throws here.
			Id               = valueListChoice.Id.Value;
			InternalName     = valueListChoice.InternalName;
			LabelName        = valueListChoice.GetLabel();
			LabelDescription = valueListChoice.GetDescription();
			IsDefault        = valueListChoice.IsDefault;
			DisplayOrder     = valueListChoice.DisplayOrder;
		}
	}
}
