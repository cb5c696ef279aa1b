/*
 * Holds one language row for a grid. Load copies the Id, default flag and label, and uses the
 * language's StyleKey as the Icon.
 */
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.Front.UI.Areas.Administration.Models.Languages
{
	public class LanguageGridViewModel
	{
		public string Icon { get; set; }

		public string Label { get; set; }
		public bool DefaultLanguage { get; set; }		
		public long? Id { get; set; }

		public void Load(Language language)
        {
			Id = language.Id;
            DefaultLanguage = language.IsDefault;
            Label = language.GetLabel();
            Icon = language.StyleKey;
        }
	}
}
