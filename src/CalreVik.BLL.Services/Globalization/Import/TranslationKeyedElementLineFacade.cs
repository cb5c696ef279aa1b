/*
 * Wraps a keyed-element CSV line and adds its trimmed item key to the group key, label and label
 * type that the base facade exposes. The debugger display shows the line number, both keys and the
 * label.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Services.Globalization.Formats;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Services.Globalization.Import
{
	[DebuggerDisplay("{" + nameof(LineNumber) + "} : {" + nameof(TranslationGroupKey) + "}/{" + nameof(TranslationItemKey) + "} - {" + nameof(TranslationLabel) + "}")]
	public class TranslationKeyedElementLineFacade : TranslationLineFacadeBase<TranslationKeyedElementItemCsvLine>
	{
		/// <inheritdoc />
		public TranslationKeyedElementLineFacade(TranslationType translationType, [NotNull] TranslationKeyedElementItemCsvLine translationFileLine)
			: base(translationType, translationFileLine)
		{
		}

		/// <summary>
		/// The cast back to the concrete line type holds because the constructor accepts only a
		/// TranslationKeyedElementItemCsvLine.
		/// </summary>
		public string TranslationItemKey => StringTools.SafeTrim(((TranslationKeyedElementItemCsvLine)TranslationFileLine).TranslationItemKey);
	}
}
