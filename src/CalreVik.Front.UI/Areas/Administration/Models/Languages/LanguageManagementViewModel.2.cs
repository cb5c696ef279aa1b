/*
 * Page model for language management, holding the translation export and import sub-models. Both
 * are created in the constructor and exposed get-only, so they are never null and cannot be
 * replaced.
 */
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Areas.Administration.Models.Translations;

namespace CalreVik.Front.UI.Areas.Administration.Models.Languages
{
	public class LanguageManagementViewModel : CalreVikViewModelBase
	{
		public LanguageManagementViewModel()
		{
			ExportModel              = new TranslationExportModel();
			ImportModel              = new TranslationImportModel();
		
		}
		
		public TranslationExportModel ExportModel { get; }

		public TranslationImportModel ImportModel { get; }
	}
}
