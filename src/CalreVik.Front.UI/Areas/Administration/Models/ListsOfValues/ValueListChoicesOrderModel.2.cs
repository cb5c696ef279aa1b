/*
 * Model for reordering a value list's choices. It holds the list's id and label plus one grid row
 * per choice, and the row list starts empty.
 */
using System.Collections.Generic;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues
{
	public class ValueListChoicesOrderModel : CalreVikViewModelBase
	{
		public ValueListChoicesOrderModel()
		{
			ValueListChoicesModel = new List<ValueListChoicesGridViewModel>();
		}
		
		public List<ValueListChoicesGridViewModel> ValueListChoicesModel { get; set; }

		public long ValueListId { get; set; }

		public string ValueListLabel { get; set; }
	}
}
