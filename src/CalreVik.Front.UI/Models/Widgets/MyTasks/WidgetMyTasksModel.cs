/*
 * Holds the entries of the user's tasks widget, starting from an empty list.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.Widgets.MyTasks
{
	public class WidgetMyTasksModel
	{
		public WidgetMyTasksModel()
		{
			MyTasks = new List<WidgetMyTasksItemModel>();
		}

		public List<WidgetMyTasksItemModel> MyTasks { get; set; }

	}
}
