/*
 * Pairs an alert message with the name of the grid it belongs to.
 */
namespace CalreVik.Front.UI.Models.Shared
{
	public class AlertMessageViewModel
	{
		public string GridName { get; set; }
		public string AlertMessage { get; set;}
	}
}
