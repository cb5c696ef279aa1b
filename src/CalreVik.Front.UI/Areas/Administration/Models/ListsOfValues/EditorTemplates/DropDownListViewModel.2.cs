/*
 * Drop-down item pairing a display label with a numeric entity id and an element type string. The
 * empty constructor leaves all three at their defaults.
 */
namespace CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues.EditorTemplates
{
	public class DropDownListViewModel
	{
		public DropDownListViewModel()
		{
			
		}

		public DropDownListViewModel(string text, long value, string elementType)
		{
			EntityLabelName = text;
			EntityId        = value;
			ElementType     = elementType;
		}

		public string EntityLabelName { get; set; }
		
		public long EntityId { get; set; }

		public string ElementType { get; set; }
	}
}
