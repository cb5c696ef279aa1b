/*
 * Checks lines of a keyed-item translation file. The header must match one fixed column layout,
 * and each item key must pass character and length rules. Each check returns a FileImportMessage
 * describing the problem, or null when the line is acceptable.
 */
using System;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model.ModelHelper;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.FileImport.Message;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Services.Globalization.Import
{
	internal class TranslationKeyedItemLineTester : TranslationLineTesterBase<TranslationKeyedElementLineFacade>
	{
		/// <inheritdoc />
		public TranslationKeyedItemLineTester(TranslationModelHelper modelHelper, IUITranslationProvider uiTranslationProvider, ITranslationGroupService groupService)
			: base(modelHelper, uiTranslationProvider, groupService)
		{
		}

		/// <summary>
		/// Precondition: call this only for the first line, otherwise it throws.
		/// </summary>
		protected override IFileImportMessage VerifyHeader(TranslationKeyedElementLineFacade translationLine)
		{
			if (!translationLine.IsFirstLine)
				throw new InvalidOperationException("Unable to perform header check on a line that is not the header !");

			const string expectedHeader = "TranslationGroupKey;TranslationItemKey;Label type;Translation in reference language;Translation to create or update";
			// The raw line is compared as exact text, so any difference in case, spacing or
			// separator fails the header check.
			if (translationLine.RawLine != expectedHeader)
			{
				return new FileImportMessage(MessageLevelEnum.Error, UITranslationProvider.GetLabelFormat("Translations.Import.Errors", "InvalidHeader", expectedHeader), translationLine.TranslationFileLine);
			}
			return null;
		}

		protected override IFileImportMessage ValidateTranslationItem(TranslationKeyedElementLineFacade translationLine)
		{
			// The key is rejected when StringTools.IsValid fails, when it has 2 characters or
			// fewer, or when its length reaches ModelHelper.GetMaxItemLength(). For example, "ab"
			// is rejected and "abc" passes the length test. The message is a Warning, not an
			// Error.
			if (!StringTools.IsValid(translationLine.TranslationItemKey, true, false, true, false, false) || translationLine.TranslationItemKey.Length <= 2 || !(translationLine.TranslationItemKey.Length < ModelHelper.GetMaxItemLength()))
			{
				return new FileImportMessage(MessageLevelEnum.Warning, "Translation item key \"" + translationLine.TranslationItemKey + "\" does not meet requirements (must be alphanumeric with dots, at least 4 characters long)", translationLine.TranslationFileLine);
			}
			return null;
		}
	}
}
