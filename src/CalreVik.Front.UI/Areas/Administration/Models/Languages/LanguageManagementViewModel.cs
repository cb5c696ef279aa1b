/*
 * Page model for language management that bundles a translation export model and an import model.
 * Both are created in the constructor and have no setter, so they are never null and cannot be
 * replaced.
 */
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Areas.Administration.Models.Translations;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Administration.Models.Languages
{
	public class LanguageManagementViewModel : CalreVikViewModelBase
	{
		public LanguageManagementViewModel(
			IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
		{
			ExportModel = new TranslationExportModel();
			ImportModel = new TranslationImportModel();
		}
				
		public TranslationExportModel ExportModel { get; }
		public TranslationImportModel ImportModel { get; }
	}
}
