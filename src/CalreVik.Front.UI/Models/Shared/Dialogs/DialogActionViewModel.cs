/*
 * Describes one dialog button: its text, the JavaScript it runs and whether it is the primary
 * action.
 */
namespace CalreVik.Front.UI.Models.Shared.Dialogs
{
	public class DialogActionViewModel
	{
		public DialogActionViewModel()
		{
		}

		/// <summary>
		/// Only the text is required; by default there is no script and the button is not primary.
		/// </summary>
		public DialogActionViewModel(string actionText, string actionCallJs = null, bool primary= false )
		{
			Primary = primary;
			ActionText = actionText;
			ActionCallJs = actionCallJs;
		}

		public bool Primary { get; set; }
		public string ActionText { get; set; }
		public string ActionCallJs { get; set; }
	}
}
