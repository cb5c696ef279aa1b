/*
 * Tooltip text, the id of the target element, and the position as a Kendo TooltipPosition.
 */
using Kendo.Mvc.UI;

namespace CalreVik.Front.UI.Models.Shared.Tooltip
{

	public class TooltipViewModel
	{
		public string Text { get; set; }
		public string Id { get; set; }
		public TooltipPosition Position { get; set; }
	}
}
