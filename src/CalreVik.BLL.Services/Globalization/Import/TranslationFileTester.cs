/*
 * Gives the shared ImportFileTester checks the ITranslationFileTester interface, adding no
 * behaviour of its own.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.ImportExportCommon;

namespace CalreVik.BLL.Services.Globalization.Import
{
	public class TranslationFileTester : ImportFileTester, ITranslationFileTester
	{
		public TranslationFileTester(IUITranslationProvider translationContext) : base(translationContext)
		{
		}
	}
}
