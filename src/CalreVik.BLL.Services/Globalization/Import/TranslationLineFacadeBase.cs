/*
 * Base facade over a parsed translation CSV line. It exposes the line's position data, its trimmed
 * key and label-type values, and a label that is trimmed and stripped of HTML tags. It also
 * carries the TranslationType given at construction and an IsDuplicate flag that this class only
 * stores.
 */
using System;
using JetBrains.Annotations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Services.Globalization.Formats;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Services.Globalization.Import
{
	public abstract class TranslationLineFacadeBase<TCsvLine> : ITranslationLineFacade, IFlatFileLine where TCsvLine : FlatFileLine, ITranslationCsvLine
	{
		public ITranslationCsvLine TranslationFileLine { get; }

		public TranslationLineFacadeBase(TranslationType translationType, [NotNull] TCsvLine translationFileLine)
		{
			TranslationType = translationType;
			// A null line throws here, so the properties below read TranslationFileLine without
			// null checks.
			TranslationFileLine = translationFileLine ?? throw new ArgumentNullException(nameof(translationFileLine));
		}

		public bool IsFirstLine => TranslationFileLine.IsFirstLine;

		public virtual bool IsDataLine => TranslationFileLine.IsDataLine;
		public string RawLine => TranslationFileLine.RawLine;
		public int? LineNumber => TranslationFileLine.LineNumber;

		public string TranslationGroupKey => StringTools.SafeTrim(TranslationFileLine.TranslationGroupKey);
		/// <summary>
		/// The label is trimmed first, then HTML tags are removed from it.
		/// </summary>
		public string TranslationLabel => StringHtmlTools.CleanHTMLTags(StringTools.SafeTrim(TranslationFileLine.TranslatedString));
		public string LabelType => StringTools.SafeTrim(TranslationFileLine.LabelType);

		public TranslationLabelTypes? ParsedLabelType
		{
			get
			{
				try
				{
					// Parses the untrimmed LabelType of the CSV line, not the trimmed LabelType
					// property. Any parse exception gives null instead of throwing.
					return EnumTools.Parse<TranslationLabelTypes>(TranslationFileLine.LabelType);
				}
				catch (Exception)
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Nothing in this class sets this flag, so it stays false until a caller marks the line.
		/// </summary>
		public bool IsDuplicate { get; set; }

		public TranslationType TranslationType { get; }

	}
}
