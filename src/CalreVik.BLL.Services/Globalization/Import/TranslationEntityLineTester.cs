/*
 * Checks entity translation lines in two steps, the header and each line's element id, on top of
 * the shared checks in TranslationLineTesterBase. Each check returns an import message when it
 * finds a problem and null when the line passes. The shared base is built with the model helper,
 * UI translation provider and group service, and the domain service is kept in a field here.
 */
using System;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model.ModelHelper;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.FileImport.Message;

namespace CalreVik.BLL.Services.Globalization.Import
{
	internal class TranslationEntityLineTester : TranslationLineTesterBase<TranslationEntityLineFacade>
	{
		private readonly IDomainService _domainService;

		public TranslationEntityLineTester(TranslationModelHelper modelHelper, IUITranslationProvider uiTranslationProvider,
			IDomainService domainService, ITranslationGroupService groupService) : base(modelHelper, uiTranslationProvider, groupService)
		{
			_domainService = domainService;
		}

		/// <inheritdoc />
		protected override IFileImportMessage VerifyHeader(TranslationEntityLineFacade translationLine)
		{
			// Header validation is meaningful only for the first line, so calling it on any other
			// line is treated as a programming error rather than as a file problem.
			if (!translationLine.IsFirstLine)
			{
				throw new InvalidOperationException("Unable to perform header check on a line that is not the header !");
			}

			var expectedHeader = "TranslationGroupKey;ElementId;Label type;Translation in reference language;Translation to create or update";

			// The raw line must match this exact text, including case, separators and spacing; any
			// difference gives an Error message that shows the expected header.
			if (translationLine.RawLine != expectedHeader)
			{
				return new FileImportMessage(MessageLevelEnum.Error,
					UITranslationProvider.GetLabelFormat("Translations.Import.Errors", "InvalidHeader", expectedHeader),
					translationLine.TranslationFileLine);
			}

			return null;
		}

		/// <inheritdoc />
		protected override IFileImportMessage ValidateTranslationItem(TranslationEntityLineFacade translationLine)
		{
			long? elementId = null;

			// Any exception from ParseElementId, including the FunctionalException for text that
			// is not a number, is turned into a Warning message tied to the line. LoadLines then
			// skips that line when IsWarningOrError is true, so the file is not rejected.
			try
			{
				elementId = translationLine.ParseElementId();

				if (!elementId.HasValue)
				{
					return new FileImportMessage(MessageLevelEnum.Warning, "Null or empty value for TranslationItemElementId. The value must be non null/empty.",
						translationLine.TranslationFileLine);
				}
			}
			catch (Exception)
			{
				return new FileImportMessage(MessageLevelEnum.Warning, "Invalid value for TranslationItemElementId. The value must be a numeric integer.",
					translationLine.TranslationFileLine);
			}

			return null;
		}
	}
}
