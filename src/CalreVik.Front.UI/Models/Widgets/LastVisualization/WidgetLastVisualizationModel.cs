/*
 * Holds the entries of the last visualized metadata widget, starting from an empty list.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.Widgets.LastVisualization
{
	public class WidgetLastVisualizationModel
	{
		public WidgetLastVisualizationModel()
		{
			WidgetLastMetadataInstanceVisualizedModels = new List<WidgetLastMetadataInstanceVisualizedModel>();
		}

		public List<WidgetLastMetadataInstanceVisualizedModel> WidgetLastMetadataInstanceVisualizedModels { get; set; }
	}
}
