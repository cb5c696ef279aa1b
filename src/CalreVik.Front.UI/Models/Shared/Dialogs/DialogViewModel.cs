/*
 * Carries everything a dialog needs: header, message, action buttons, size and a pop-in name. The
 * name identifies this dialog instance.
 */
using System.Collections.Generic;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Models.Shared.Dialogs
{
	public class DialogViewModel
	{
		public DialogViewModel(string headerDialog, string messageDialog, List<DialogActionViewModel> actions, string htmlTag,
			bool showDefaultCancelAction = true, int width = 550, int height=300, string overridePopInName = null)
		{
			// Without overridePopInName, the name is htmlTag, an underscore and 10 random
			// characters, for example "confirm_" followed by ten characters.
			PopInName = overridePopInName ?? htmlTag +"_"+ StringGenerationTools.GenerateRandomString(10);
			Actions = actions;
			ShowDefaultCancelButton = showDefaultCancelAction;
			HeaderDialog = headerDialog;
			MessageDialog = messageDialog;
			Width = width;
			Height = height;
		}
		/// <summary>
		/// ShowDefaultCancelButton, PopInName and Actions have no setter, so they keep the values
		/// given at construction.
		/// </summary>
		public bool ShowDefaultCancelButton { get; }
		public string HeaderDialog { get; set; }
		public string MessageDialog { get; set; }
		public string PopInName { get; }
		public int Width { get; set; }
		public int Height { get; set; }
		public List<DialogActionViewModel> Actions { get; }
	}
}
