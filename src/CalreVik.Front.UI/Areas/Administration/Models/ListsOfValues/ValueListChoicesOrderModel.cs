/*
 * Page model for ordering a value list's choices: the list's id and label plus one grid row per
 * choice. The constructor starts the rows as an empty list, so a view can iterate it before any
 * rows are added.
 */
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues
{
	public class ValueListChoicesOrderModel : CalreVikViewModelBase
	{
		public ValueListChoicesOrderModel(
			IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
		{
			ValueListChoicesModel = new List<ValueListChoicesGridViewModel>();
		}
				
		public List<ValueListChoicesGridViewModel> ValueListChoicesModel { get; set; }
		public long ValueListId { get; set; }
		public string ValueListLabel { get; set; }
	}
}
