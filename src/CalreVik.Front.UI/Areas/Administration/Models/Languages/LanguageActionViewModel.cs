/*
 * Holds a language's values for the create or edit form. Both constructors set
 * DisplayingUserProfileButton to true, so the flag is set however the model is built.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Administration.Models.Languages
{
	public class LanguageActionViewModel : CalreVikViewModelBase
	{
		public LanguageActionViewModel(
			IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
		{
		    DisplayingUserProfileButton = true;
        }

		public LanguageActionViewModel()
		{
		    DisplayingUserProfileButton = true;
        }
				
		/// <summary>
		/// True while Id is null, as it is before Load copies in a language that has an Id.
		/// </summary>
		public bool IsNew { get { return Id.HasValue == false; } }
		public string Label { get; set; }
		public string Description { get; set; }
		public long? Id { get; set; }
		public bool DefaultLanguage { get; set; }

        public void Load(Language language)
        {
            Label = language.GetLabel();
            Id = language.Id;
            DefaultLanguage = language.IsDefault;
        }
    }
}
