/*
 * Holds the rows of the user's exports widget, starting from an empty list.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.Widgets.MyExports
{
	public class WidgetMyExportsModel
	{
		public WidgetMyExportsModel()
		{
			MyExports = new List<WidgetMyExportPerformedModel>();
		}

		public List<WidgetMyExportPerformedModel> MyExports { get; set; }
	}
}
