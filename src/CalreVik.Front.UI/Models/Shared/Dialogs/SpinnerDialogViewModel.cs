/*
 * Data for a spinner dialog with a header and custom content. Its pop-in name is "SpinnerDialog"
 * directly followed by 10 random characters, and it can be reassigned later.
 */
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Models.Shared.Dialogs
{
	public class SpinnerDialogViewModel
	{
		public SpinnerDialogViewModel(string headerDialog, string customContent)
		{
			HeaderDialog = headerDialog;
			CustomContent = customContent;
			PopInName = "SpinnerDialog" + StringGenerationTools.GenerateRandomString(10);
        }

		public string PopInName { get; set; }

        public string HeaderDialog { get; set; }
		public string CustomContent { get; set; }
    }
}
