/*
 * Form model for creating or editing a language, where a null `Id` marks a new one. `Load` copies
 * the label, id and default flag from a `Language` but leaves `Description` untouched.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Administration.Models.Languages
{
	public class LanguageActionViewModel : CalreVikViewModelBase
	{
		public bool IsNew => !Id.HasValue;

		public string Label { get; set; }

		public string Description { get; set; }

		public long? Id { get; set; }
		
		public bool DefaultLanguage { get; set; }

		public void Load(Language language)
		{
			Label = language.GetLabel();
			Id          = language.Id;
			DefaultLanguage = language.IsDefault;
		
		}
		
		
	}
}
